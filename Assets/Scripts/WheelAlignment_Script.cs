/*
 * Keeps a visible wheel aligned with its WheelCollider each frame: it places the wheel from a
 * downward raycast, turns it by steer angle and accumulated spin, and spawns a slip effect on
 * strong sideways slip.
 */
using UnityEngine;

[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	private float RotationValue;

	public void Update()
	{
		RaycastHit InfoHit;
		Vector3 ColliderCenter = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		// The ray reaches suspension travel plus radius. On a hit the wheel centre sits one radius
		// above the contact point; otherwise it hangs at full suspension extension.
		if (Physics.Raycast(ColliderCenter, - CorrespondingCollider.transform.up, out InfoHit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)) transform.position = InfoHit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius; else transform.position = ColliderCenter - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
		// rpm * 6 converts revolutions per minute to degrees per second (360 / 60), so 100 rpm
		// turns the wheel 600 degrees per second.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		WheelHit CorrespondingGroundHit;
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		// The threshold applies to the absolute slip value, so either direction counts, and one
		// instance spawns per frame while it is exceeded.
		if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 2f && SlipPrefab) Object.Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
	}
}
