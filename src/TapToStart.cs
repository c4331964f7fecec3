/*
 * Blinks a prompt using |sin(time*factor)|, about 1.57 s per cycle at factor 2. Pressing start
 * fades in the menu panels and deactivates the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapToStart : MonoBehaviour {

	[Range(0.1f, 10.0f)]
	public float factor = 2;
	public Text textToUse;
	public MenuAnimationScript[] animScripts;

	void Update () {
		textToUse.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * this.factor)));
	}

	public void onPressStart() {
		foreach(MenuAnimationScript animScript in animScripts) {
			animScript.fadeIn();
		}

		gameObject.SetActive(false);
	}

}
