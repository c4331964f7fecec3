/*
 * Base for a gameplay state that receives device input and acceleration. Each subclass supplies
 * its game state type, a stack group level, Start and Update. The base keeps an active flag that
 * subclasses may set and a finished flag. Finish raises that flag once, and this class has no way
 * to clear it again.
 */
using spherequest.common.input;
using UnityEngine;

namespace spherequest.common.gameplaystate
{
    public abstract class GamePlayState : IInputDeviceListener, IInputDeviceAccelerationListener
    {
        private bool isActive = false;
        private bool isFinished = false;


        public abstract GameStateType GameStateType
        {
            get;
        }

        /// <summary>
        /// States sharing this number replace each other on GamePlayStateStack.
        /// </summary>
        public abstract int StackGroupLevel
        {
            get;
        }





        public abstract void Update();
        

        public abstract void Start();
       



        public bool IsActive
        {
            get { return isActive; }
            protected set { isActive = value; }
        }


        public bool IsFinished
        {
            get { return isFinished; }
        }

        
        protected void Finish()
        {
            isFinished = true;
        }

        protected void ErrorOccurs(UnityException e)
        {
        }
        
        public abstract void DeviceInputAcc(float value);
    }
}
