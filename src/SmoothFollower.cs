/*
 * Eases a position toward a moving target, leading it by the target's estimated velocity. Callers
 * feed one target sample per frame and read back the smoothed position.
 */
using UnityEngine;

public class SmoothFollower
{
	private Vector3 targetPosition;
	private Vector3 position;
	private Vector3 velocity;
	private float smoothingTime;
	private float prediction;
	
	public SmoothFollower (float smoothingTime)
	{
		this.targetPosition = Vector3.zero;
		this.position = Vector3.zero;
		this.velocity = Vector3.zero;
		this.smoothingTime = smoothingTime;
		this.prediction = 1.0F;
	}

	public SmoothFollower (float smoothingTime, float prediction)
	{
		this.targetPosition = Vector3.zero;
		this.position = Vector3.zero;
		this.velocity = Vector3.zero;
		this.smoothingTime = smoothingTime;
		this.prediction = prediction;
	}

	public Vector3 Update (Vector3 targetPositionNew, float deltaTime)
	{
		Vector3 targetVelocity = (targetPositionNew - this.targetPosition) / deltaTime;
		this.targetPosition = targetPositionNew;
		// This is the share of the old velocity replaced in this step. With smoothingTime 0.5 and
		// deltaTime 0.02 it is 0.04, and it caps at 1 once deltaTime reaches smoothingTime.
		float inertia = Mathf.Min (1.0F, deltaTime / this.smoothingTime);
		this.velocity = this.velocity * (1.0F - inertia) 
						+ (this.targetPosition + targetVelocity * this.prediction - this.position) * inertia;
		this.position = this.position + this.velocity * Time.deltaTime;
		return this.position;
	}

	public Vector3 Update (Vector3 targetPositionNew, float deltaTime, bool reset)
	{
		// Snapping avoids the large target velocity that a jump would produce in the next
		// estimate.
		if (reset) {
			this.targetPosition = targetPositionNew;
			this.position = targetPositionNew;
			this.velocity = Vector3.zero;
			return this.position;
		} else {
			return Update (targetPositionNew, deltaTime);
		}
	}

	public Vector3 GetPosition ()
	{
		return this.position;
	}

	public Vector3 GetVelocity ()
	{
		return this.velocity;
	}
	
}
