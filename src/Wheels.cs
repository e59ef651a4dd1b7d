/*
 * Moves a wheel mesh to match its WheelCollider. It rests on the raycast ground hit, or hangs at
 * full suspension when the ray hits nothing. It turns by the steer angle and spins by accumulated
 * rpm.
 */
using UnityEngine;

public class Wheels : MonoBehaviour {
	public WheelCollider wCollider;
	private float wheelRotation;
	void Awake(){
		wheelRotation = 0f;
	}
	// Update is called once per frame
	void Update () {
		
		
		
		//Rotate wheels
		
		RaycastHit hit;
		Vector3 colliderPos;
		
		if (Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out hit, wCollider.radius + wCollider.suspensionDistance)){
			
			colliderPos = hit.point + (wCollider.transform.up * wCollider.radius);
		}
		else{
			
			colliderPos = wCollider.transform.position - (wCollider.transform.up * wCollider.suspensionDistance);
		}
		transform.position = colliderPos;
		transform.rotation = wCollider.transform.rotation * Quaternion.Euler (wheelRotation, wCollider.steerAngle, 0);
		
		// Multiplying by 6 converts rpm to degrees per second (360/60), so 100 rpm is 600°/s.
		wheelRotation += wCollider.rpm * 6 * Time.deltaTime;
	}
}
