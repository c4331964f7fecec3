/*
 * Maps canvas points into a box. X and y are normalized by the canvas range; z is not.
 */
using UnityEngine;

public class DrawArea
{
	public Vector3 min;
	public Vector3 max;
	public Vector2 canvasMin = new Vector2 (0, 0);
	public Vector2 canvasMax = new Vector2 (1, 1);

	public DrawArea (Vector3 min, Vector3 max)
	{
		this.min = min;
		this.max = max;
	}

	public virtual Vector3 Point (Vector3 p)
	{
		return Vector3.Scale (new Vector3 ((p.x - canvasMin.x) / (canvasMax.x - canvasMin.x), (p.y - canvasMin.y) / (canvasMax.y - canvasMin.y), p.z), max - min) + min;
	}

}
