// Stand-in for the vehicle-physics package (CarController, Drivetrain, CarDynamics, CarCameras),
// which can't be had here: a plain car that moves on flat ground from its controller's input.
using System;
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
	public int gear;
}

public class CarDynamics : MonoBehaviour
{
	public enum Controller { axis, mobile }
	public Controller controller;
}

// Follows its target from behind and above.
public class CarCameras : MonoBehaviour
{
	public Transform target, mtarget;

	void LateUpdate()
	{
		if (target)
			transform.position = target.position + target.rotation * new Vector3(0, 3, -8);
	}
}

public abstract class CarController : MonoBehaviour
{
	protected Drivetrain drivetrain;
	public float throttle, brake, steering;

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);

	void Start() => drivetrain = GetComponent<Drivetrain>();

	void Update()
	{
		GetInput(out throttle, out brake, out steering, out _, out _, out _, out var targetGear);
		drivetrain.gear = targetGear;
	}

	// The physics step, after every Update: throttle speeds the car up at 4 m/s², brake slows it to
	// a stop at 8 m/s², and full steering turns it 10 degrees a metre.
	void LateUpdate()
	{
		var body = GetComponent<Rigidbody>();
		var speed = Math.Max(0, body.velocity.magnitude + (throttle * 4 - brake * 8) * Time.deltaTime);
		transform.Rotate(0, steering * 10 * speed * Time.deltaTime, 0, Space.Self);
		body.velocity = transform.rotation * new Vector3(0, 0, speed);
		transform.position = transform.position + body.velocity * Time.deltaTime;
		foreach (var wheel in transform.children)
			if (wheel.GetComponent<WheelCollider>() is WheelCollider c)
				(c.rpm, c.steerAngle) = (speed / (2 * MathF.PI * c.radius) * 60, steering * 30);
	}
}
