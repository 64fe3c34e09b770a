using UnityEngine;

//RotateObject360 turns the model freely about its up axis as the user drags across the screen
public class RotateObject360 : MonoBehaviour
{
	public float RotationSpeed = 10f; // degrees per unit of drag

	void Update()
	{
		transform.Rotate (Vector3.up, -Input.GetAxis ("Mouse X") * RotationSpeed);
	}
}
