using UnityEngine;

/// <summary>
/// Chase camera: moves, damped, toward a point behind and above its target and looks at it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public float distance = 10;
	public float height = 5;
	public float damping = 3;

	private Transform target;

	public void setTrget(GameObject obj)
	{
		target = obj.transform;
	}

	void LateUpdate()
	{
		if (target == null)
			return;
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
