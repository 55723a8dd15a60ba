// Small working replacement for the SmoothFollow camera script (not its code): the camera eases
// toward a point behind and above its target and looks at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10, height = 5, damping = 3;

	void LateUpdate()
	{
		if (!target) return;
		var meta = target.position + new Vector3(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, meta, damping * Time.deltaTime);
		transform.rotation = Quaternion.LookRotation(target.position - transform.position);
	}
}
