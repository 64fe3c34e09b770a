using UnityEngine;

//RotateObject180 turns the model about its up axis as the user drags across the screen, within 90 degrees either way of where it started
public class RotateObject180 : MonoBehaviour
{
	public float RotationSpeed = 10f; // degrees per unit of drag
	private float mAngle = 0f; // turn so far from where it started

	void Update()
	{
		float angle = Mathf.Clamp (mAngle - Input.GetAxis ("Mouse X") * RotationSpeed, -90f, 90f);
		transform.Rotate (Vector3.up, angle - mAngle);
		mAngle = angle;
	}
}
