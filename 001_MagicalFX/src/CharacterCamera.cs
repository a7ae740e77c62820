using UnityEngine;

/// <summary>
/// The camera of one animal. It follows behind the animal, or while an action plays holds one of
/// the look-at shots: in front (CameraLookAt), from above (CameraLookAtTop, the kids character
/// injecting) or low beside it (CameraLookAtLay, an animal laid down).
/// </summary>
public class CharacterCamera : MonoBehaviour {

	public Transform Target;
	public bool CameraLookAt;
	public bool CameraLookAtTop;
	public bool CameraLookAtLay;
	public Vector3 FollowOffset = new Vector3(0f, 4f, -9f);
	public Vector3 LookAtOffset = new Vector3(0f, 2f, 6f);
	public Vector3 LookAtTopOffset = new Vector3(0f, 12f, 2f);
	public Vector3 LookAtLayOffset = new Vector3(4f, 1f, 4f);
	public float FollowSpeed = 5f;

	void Update () {
		transform.position = Vector3.Lerp(transform.position, Wanted(), Time.deltaTime * FollowSpeed);
		transform.forward = Target.position - transform.position;
	}

	Vector3 Wanted () {
		Vector3 Offset = FollowOffset;
		if(CameraLookAt) {
			Offset = LookAtOffset;
		}
		if(CameraLookAtLay) {
			Offset = LookAtLayOffset;
		}
		if(CameraLookAtTop) {
			Offset = LookAtTopOffset;
		}
		return Target.position + Target.rotation * Offset;
	}

	public void LookAtsReset () {
		CameraLookAt = false;
		CameraLookAtTop = false;
		CameraLookAtLay = false;
	}

	/// <summary>
	/// Control was just handed to this camera's animal: any shot ends and the camera jumps behind it.
	/// </summary>
	public void PlayAsMeSetup () {
		LookAtsReset();
		transform.position = Wanted();
		transform.forward = Target.position - transform.position;
	}
}
