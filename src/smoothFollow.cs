/*
 * Third-person camera that in LateUpdate eases its yaw and height toward the target's. It then
 * places itself distance units behind the target along the eased yaw and looks at the target.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class smoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;

	void LateUpdate ()
	{
		if (!target)
			return;

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damping times deltaTime is the lerp fraction; with rotationDamping 3 at 60 fps, each
		// frame covers 5% of the remaining angle.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		// Height comes from the eased value, not from the offset.
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		transform.LookAt(target);
	}
}
