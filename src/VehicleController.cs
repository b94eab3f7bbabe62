using UnityEngine;

/// <summary>
/// Drives the truck it sits on, beside its Rigidbody, from the pedals and the steering wheel;
/// a kinematic rigidbody freezes it.
/// </summary>
public class VehicleController : MonoBehaviour
{
	public float topSpeed = 10;
	// Speed change per second toward the throttle's speed, and at full brake toward 0.
	public float acceleration = 5;
	public float brakeForce = 20;
	// Degrees of heading per metre driven at full steer.
	public float turnRate = 10;

	float vert, brake, steer, speed;
	AudioSource accSound;

	// 1 forward, -1 backward, 0 none; a non-zero throttle releases the brake and, while the
	// level runs, unfreezes the truck.
	public void updateVert(float value)
	{
		vert = value;
		if (value != 0)
		{
			brake = 0;
			if (!GameConstant.gameFinish)
				rigidbody.isKinematic = false;
			if (accSound != null && !accSound.isPlaying)
				accSound.Play();
		}
		else if (accSound != null)
		{
			accSound.Stop();
		}
	}

	// 1 is full brake.
	public void updateBrake(float value)
	{
		brake = value;
	}

	// -1 full left to 1 full right.
	public void updateSteerWheel(float value)
	{
		steer = value;
	}

	public void SetAllSound(GameObject accObj)
	{
		accSound = accObj.GetComponent<AudioSource>();
	}

	void FixedUpdate()
	{
		if (rigidbody.isKinematic)
			return;
		speed = Mathf.MoveTowards(speed, vert * topSpeed, acceleration * Time.deltaTime);
		speed = Mathf.MoveTowards(speed, 0, brake * brakeForce * Time.deltaTime);
		float heading = transform.rotation.eulerAngles.y + steer * turnRate * speed * Time.deltaTime;
		transform.rotation = Quaternion.Euler(0, heading, 0);
		transform.position = transform.position + transform.forward * (speed * Time.deltaTime);
	}
}
