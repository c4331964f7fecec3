using UnityEngine;

/// <summary>
/// Rotates a game object around its up axis. The angle per second is given by rotatingSpeed.
/// </summary>
public class rotate : MonoBehaviour {
	public float rotatingSpeed = 30;

	void Update() {
		transform.Rotate(Vector3.up, rotatingSpeed * Time.deltaTime, Space.Self);
	}
}
