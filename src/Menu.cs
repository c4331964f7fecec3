/*
 * Draws a fixed-position immediate-mode button on every GUI pass; clicking it only logs a message.
 */
using UnityEngine;
using spherequest.common.scoreboard;

public class Menu : MonoBehaviour
{

    void OnGUI() {
        if (GUI.Button(new Rect(20,400,200,20), "STARTE TEST LEVEL"))
        {
            Debug.Log("TEST LEVEL");
        }
    }
}
