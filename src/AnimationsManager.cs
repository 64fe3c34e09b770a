using UnityEngine;
using System.Collections;

//AnimationsManager moves the augmentation between its target and a fixed place in front of the AR camera
public class AnimationsManager : MonoBehaviour
{
	public GameObject ARCamera;
	public Vector3 ScreenPosition = new Vector3 (0f, 0f, 1f); // place in front of the AR camera in expanded mode
	public float AnimationTime = 0.5f; // seconds each move takes

	private Transform mTarget; // target the augmentation came from

	// moves the augmentation off its target to the front of the AR camera, turned to face it
	public void PlayAnimationTo2D(GameObject augmentation)
	{
		if (augmentation.transform.parent != ARCamera.transform)
		{
			mTarget = augmentation.transform.parent;
			augmentation.transform.parent = ARCamera.transform;
		}
		augmentation.transform.localRotation = Quaternion.Euler (-90f, 0f, 0f);
		StopAllCoroutines ();
		StartCoroutine (MoveTo (augmentation.transform, ScreenPosition));
	}

	// brings the augmentation back onto the target it came from
	public void PlayAnimationTo3D(GameObject augmentation)
	{
		if (mTarget != null)
		{
			augmentation.transform.parent = mTarget;
		}
		augmentation.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		StopAllCoroutines ();
		StartCoroutine (MoveTo (augmentation.transform, new Vector3 (0f, 0f, 0f)));
	}

	// one step of the move each frame
	private IEnumerator MoveTo(Transform form, Vector3 end)
	{
		Vector3 start = form.localPosition;
		float time = 0f;
		while (time < AnimationTime)
		{
			time += Time.deltaTime;
			form.localPosition = Vector3.Lerp (start, end, time / AnimationTime);
			yield return null;
		}
	}
}
