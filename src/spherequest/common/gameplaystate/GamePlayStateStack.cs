/*
 * Keeps gameplay states in a list used as a stack, with the last entry on top. Pushing first
 * removes the first state that has the same StackGroupLevel, then appends the new one. For
 * example, [A(0), B(1)] plus C(1) gives [A, C], and a following D(0) gives [C, D].
 */
using System.Collections.Generic;
using spherequest.common.level;

namespace spherequest.common.gameplaystate
{
    public class GamePlayStateStack
    {        
        private List<GamePlayState> stack;

        public GamePlayStateStack()
        {
            stack = new List<GamePlayState>();
        }

        public GamePlayState ActiveState
        {
            get
            {
                if (stack.Count > 0)
                {

                    // The top of the stack is the last list element.
                    return stack[stack.Count - 1];
                }
                return null;                
            }
        }

        public void Push(GamePlayState state)
        {
            ReplaceOnSameStackGroupLevel(state);
        }


        public GamePlayState Pop()
        {
            // On an empty stack ActiveState is null. Nothing is removed and null is returned.
            GamePlayState state = ActiveState;
            stack.Remove(state);

            return state;
        }

        public void ReplaceOnSameStackGroupLevel(GamePlayState state)
        {            
            foreach (var s in stack)
            {
                if (s.StackGroupLevel == state.StackGroupLevel)
                {
                    stack.Remove(s);
                    // Stopping at the first match ends the loop before the list is enumerated
                    // again after the change.
                    break;
                }

            }

            stack.Add(state);
        }
    }
}
