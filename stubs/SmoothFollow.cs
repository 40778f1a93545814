// Stand-in for the engine's camera-follow script: each LateUpdate its camera moves toward a point
// behind and above the target and looks at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public static Transform target;
	public float distance = 10, height = 5, damping = 3;

	void LateUpdate()
	{
		if (!target) return;
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
