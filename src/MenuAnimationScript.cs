/*
 * Slides objects vertically by one screen height over a set duration. Fading in raises them from
 * one screen below into their original place; fading out raises them from there to one screen
 * above. Start records the original heights and drops the objects below the screen.
 */
using UnityEngine;
using System;

public class MenuAnimationScript : MonoBehaviour {

	public enum Mode {
		FADE_IN,
		FADE_OUT,
		NONE
	};
	
	[Range(0.0f, 10.0f)]
	public float durationSeconds = 1.0f;
	public GameObject[] movedObjects;
	
	private float[] origPositions;
	private float start;
	public Mode mode = Mode.FADE_IN;
	
	void Start () {	
		this.origPositions = new float[movedObjects.Length];
		float screenHeight = Screen.height;
		for (int currentObject = 0; currentObject < movedObjects.Length; currentObject++) {
			this.origPositions[currentObject] = movedObjects[currentObject].transform.position.y;
			movedObjects[currentObject].transform.position = new Vector3(movedObjects[currentObject].transform.position.x, movedObjects[currentObject].transform.position.y - screenHeight, movedObjects[currentObject].transform.position.z);
		}

		this.start = Time.time;
	}
	
	public void fadeOut() {
		this.start = Time.time;
		mode = Mode.FADE_OUT;
	}
	
	public void fadeIn() {
		this.start = Time.time;
		mode = Mode.FADE_IN;
	}
	
	void FixedUpdate () {
		if (mode == Mode.NONE) {
			return;
		}
		
		bool elapsed = Time.time >= this.start + this.durationSeconds;
		float currentFade;
		if (elapsed) {
			currentFade = 0.0f;
		} else {
			float since = Time.time - this.start;
			// currentFade goes from 1 to 0 over the duration and then stays at 0. The mode is not
			// cleared, so each step holds the objects at the end position.
			currentFade = 1.0f - since / this.durationSeconds;
		}
		
		// This is the same (1 - x^2)^2 curve with x = currentFade - 1. Halfway through, fade is
		// 0.5625, so an object fading in sits 0.5625 screens below its origin.
		float fade = Mathf.Pow(currentFade - 1.0f, 4.0f) - 2.0f * Mathf.Pow(currentFade - 1.0f, 2.0f) + 1.0f;
		float screenHeight = Screen.height;
		
		for (int currentObject = 0; currentObject < movedObjects.Length; currentObject++) {
			float height;
			if (mode == Mode.FADE_IN) {
				height = this.origPositions[currentObject] - screenHeight * fade;
			} else {
				height = this.origPositions[currentObject] + screenHeight * (1.0f - fade);
			}
			movedObjects[currentObject].transform.position = new Vector3(movedObjects[currentObject].transform.position.x, height, movedObjects[currentObject].transform.position.z);
		}
	}
	
}
