/*
 * Fades each listed image in and out in turn, then loads the GameMenu scene and removes this
 * component. Start hides every image by setting its alpha to zero. Update moves to the next index
 * once an image's time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

namespace spherequest {

	public class Intro : MonoBehaviour {

		[Range(0.5f, 10.0f)]
		public float showTimePerImage = 1.0f;
		public GameObject[] images;

		private int currentImage;
		private float imageShowStart;

		private void Start () {
			foreach (GameObject image in this.images) {
				applyColor(image, new Color(1.0f, 1.0f, 1.0f, 0.0f));
			}

			this.imageShowStart = Time.timeSinceLevelLoad;
		}

		private void applyColor(GameObject obj, Color color) {
			Image objImage = obj.GetComponent<Image>();
			if (objImage != null) {
				objImage.color = color;
			}
			Image[] childImages = obj.GetComponentsInChildren<Image>();
			for (int currentImage = 0; currentImage < childImages.Length; currentImage++) {
				Image image = childImages[currentImage];
				image.color = color;
			}
			Text[] childTexts = obj.GetComponentsInChildren<Text>();
			for (int currentText = 0; currentText < childTexts.Length; currentText++) {
				Text text = childTexts[currentText];
				text.color = color;
			}
		}

		private void Update () {
			if (this.currentImage >= this.images.Length) {
				Application.LoadLevel("GameMenu");
				Destroy(this);
				return;
			}

			float timeTotal = Time.timeSinceLevelLoad - this.imageShowStart;
			if (timeTotal > this.showTimePerImage) {
				this.currentImage++;
				this.imageShowStart = Time.timeSinceLevelLoad;
				return;
			}

			// alpha runs from -1 to 1 over the display time. The curve (1 - alpha^2)^2 is 0 at
			// both ends and 1 in the middle. At a quarter of the time, alpha is -0.5 and fade is
			// 0.5625.
			float alpha = -1.0f + timeTotal / this.showTimePerImage * 2.0f;
			float fade = Mathf.Pow(alpha, 4.0f) - 2.0f * Mathf.Pow(alpha, 2.0f) + 1.0f;
			fade = Mathf.Min(1.0f, Mathf.Max(0.0f, fade));
			applyColor(this.images[this.currentImage], new Color(1.0f, 1.0f, 1.0f, fade));
		}

	}

}
