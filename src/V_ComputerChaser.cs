/*
 * Drives an AI car toward the player with a NavMeshAgent and, each frame, makes the four visible
 * wheel meshes follow their WheelColliders. For each wheel, a ray cast down from the collider
 * centre sets the mesh height. On a hit, the mesh rests one radius above the ground; otherwise it
 * hangs at full suspension drop. The spin angle builds up from rpm, and the front wheels also take
 * the steer angle. Scene-view debug lines show tyre load and slip at each contact.
 */
using UnityEngine;

#pragma warning disable 618, 649
public class V_ComputerChaser : MonoBehaviour
{
	/// <summary>
	/// Its position is sent to the agent as the destination again every frame.
	/// </summary>
	public GameObject m_goPlayer;

	public NavMeshAgent agent;

	public Rigidbody rigid;
	public Transform FrontLeftWheelTransform;
	public Transform FrontRightWheelTransform;
	public Transform RearLeftWheelTransform;
	public Transform RearRightWheelTransform;
	public WheelCollider FrontLeftWheelCollider;
	public WheelCollider FrontRightWheelCollider;
	public WheelCollider RearLeftWheelCollider;
	public WheelCollider RearRightWheelCollider;
	/// <summary>
	/// Running spin angles in degrees, one per wheel, carried from frame to frame.
	/// </summary>
	private float rotationValueFL=0f;
	private float rotationValueFR=0f;
	private float rotationValueRL=0f;
	private float rotationValueRR=0f;

	// Update is called once per frame
	void Update()
	{
		// Follow player position
		agent.SetDestination(m_goPlayer.transform.position);
		
		RaycastHit hit;
		WheelHit lWheelHit;
		Vector3 wheelPosition;
		
		// The collider centre is in the collider's local space; TransformPoint turns it into the
		// world-space start of the ray.
		wheelPosition =	FrontLeftWheelCollider.transform.TransformPoint(FrontLeftWheelCollider.center);
		// The physics wheel's ground hit feeds only the debug lines; the mesh position comes from
		// the raycast.
		FrontLeftWheelCollider.GetGroundHit(out lWheelHit);
		// Ray length is suspension travel plus radius, scaled by the car's Y scale, e.g. (0.3 +
		// 0.4) × 1 = 0.7. Triggers and colliders under this car's own root are ignored, so the car
		// body can't stop the ray.
		if ( Physics.Raycast( wheelPosition, -FrontLeftWheelCollider.transform.up, out hit, (FrontLeftWheelCollider.suspensionDistance + FrontLeftWheelCollider.radius) * transform.localScale.y )
			&& !hit.collider.isTrigger && hit.transform.root!=this.transform )
		{
			// The wheel centre sits one scaled radius above the contact point, along the
			// collider's up axis.
			FrontLeftWheelTransform.transform.position = hit.point + FrontLeftWheelCollider.transform.up * FrontLeftWheelCollider.radius*transform.localScale.y;
			
			// dist is how far the contact lies past one radius, as a fraction of suspension
			// travel; zero or less, drawn magenta, means the contact is within one radius of the
			// collider centre.
			var dist = (-FrontLeftWheelCollider.transform.InverseTransformPoint(lWheelHit.point).y - FrontLeftWheelCollider.radius) / FrontLeftWheelCollider.suspensionDistance;
			// The vertical line's length is tyre force divided by body mass; the green and red
			// lines show forward and sideways slip.
			Debug.DrawLine(lWheelHit.point, lWheelHit.point + FrontLeftWheelCollider.transform.up * (lWheelHit.force / rigid.mass), dist <= 0.0 ? Color.magenta : Color.white);
			Debug.DrawLine(lWheelHit.point, lWheelHit.point - FrontLeftWheelCollider.transform.forward * lWheelHit.forwardSlip, Color.green);
			Debug.DrawLine(lWheelHit.point, lWheelHit.point - FrontLeftWheelCollider.transform.right * lWheelHit.sidewaysSlip, Color.red);
		}
		else
		{
			// With no ground in reach, the mesh drops the full scaled suspension distance below
			// the collider centre.
			FrontLeftWheelTransform.transform.position = wheelPosition - (FrontLeftWheelCollider.transform.up * FrontLeftWheelCollider.suspensionDistance *transform.localScale.y);
		}
		
		// rpm × 360 / 60 gives rpm × 6 degrees per second, so 100 rpm over a 0.02 s frame adds 12
		// degrees.
		rotationValueFL += FrontLeftWheelCollider.rpm * 6 * Time.deltaTime;
		// Spin about local X and steer about Y are applied on top of the collider's rotation,
		// keeping its Z roll.
		FrontLeftWheelTransform.transform.rotation = FrontLeftWheelCollider.transform.rotation * 
			Quaternion.Euler( rotationValueFL, FrontLeftWheelCollider.steerAngle, FrontLeftWheelCollider.transform.rotation.eulerAngles.z );



		// Same steps as the front-left wheel, using the front-right collider and mesh.
		wheelPosition =	FrontRightWheelCollider.transform.TransformPoint(FrontRightWheelCollider.center);
		FrontRightWheelCollider.GetGroundHit(out lWheelHit);
		if ( Physics.Raycast( wheelPosition, -FrontRightWheelCollider.transform.up, out hit, (FrontRightWheelCollider.suspensionDistance + FrontRightWheelCollider.radius) *transform.localScale.y )
			&& !hit.collider.isTrigger && hit.transform.root!=this.transform )
		{
			FrontRightWheelTransform.transform.position = hit.point + FrontRightWheelCollider.transform.up * FrontRightWheelCollider.radius*transform.localScale.y;
			
			var dist = (-FrontRightWheelCollider.transform.InverseTransformPoint(lWheelHit.point).y - FrontRightWheelCollider.radius) / FrontRightWheelCollider.suspensionDistance;
			Debug.DrawLine(lWheelHit.point, lWheelHit.point + FrontRightWheelCollider.transform.up * (lWheelHit.force / rigid.mass), dist <= 0.0 ? Color.magenta : Color.white);
			Debug.DrawLine(lWheelHit.point, lWheelHit.point - FrontRightWheelCollider.transform.forward * lWheelHit.forwardSlip, Color.green);
			Debug.DrawLine(lWheelHit.point, lWheelHit.point - FrontRightWheelCollider.transform.right * lWheelHit.sidewaysSlip, Color.red);
		}
		else
		{
			FrontRightWheelTransform.transform.position = wheelPosition - (FrontRightWheelCollider.transform.up * FrontRightWheelCollider.suspensionDistance *transform.localScale.y);
		}
		
		rotationValueFR += FrontRightWheelCollider.rpm * 6 * Time.deltaTime;
		FrontRightWheelTransform.transform.rotation = FrontRightWheelCollider.transform.rotation * 
			Quaternion.Euler( rotationValueFR, FrontRightWheelCollider.steerAngle, FrontRightWheelCollider.transform.rotation.eulerAngles.z );

//==========================================================================================================
		//Rear

		wheelPosition =	RearLeftWheelCollider.transform.TransformPoint(RearLeftWheelCollider.center);
		// The rear wheels repeat the same placement with a steer angle of zero.
		RearLeftWheelCollider.GetGroundHit(out lWheelHit);
		if ( Physics.Raycast( wheelPosition, -RearLeftWheelCollider.transform.up, out hit, (RearLeftWheelCollider.suspensionDistance + RearLeftWheelCollider.radius) *transform.localScale.y )
			&& !hit.collider.isTrigger && hit.transform.root!=this.transform )
		{
			RearLeftWheelTransform.transform.position = hit.point + RearLeftWheelCollider.transform.up * RearLeftWheelCollider.radius*transform.localScale.y;
			
			var dist = (-RearLeftWheelCollider.transform.InverseTransformPoint(lWheelHit.point).y - RearLeftWheelCollider.radius) / RearLeftWheelCollider.suspensionDistance;
			Debug.DrawLine(lWheelHit.point, lWheelHit.point + RearLeftWheelCollider.transform.up * (lWheelHit.force / rigid.mass), dist <= 0.0 ? Color.magenta : Color.white);
			Debug.DrawLine(lWheelHit.point, lWheelHit.point - RearLeftWheelCollider.transform.forward * lWheelHit.forwardSlip, Color.green);
			Debug.DrawLine(lWheelHit.point, lWheelHit.point - RearLeftWheelCollider.transform.right * lWheelHit.sidewaysSlip, Color.red);
		}
		else
		{
			RearLeftWheelTransform.transform.position = wheelPosition - (RearLeftWheelCollider.transform.up * RearLeftWheelCollider.suspensionDistance *transform.localScale.y);
		}
		
		// Here the rotation is applied before the angle advances, so the rear meshes show the
		// previous frame's spin.
		RearLeftWheelTransform.transform.rotation = RearLeftWheelCollider.transform.rotation * 
			Quaternion.Euler( rotationValueRL, 0, RearLeftWheelCollider.transform.rotation.eulerAngles.z );
		rotationValueRL += RearLeftWheelCollider.rpm * 6 * Time.deltaTime;

		
		// The rear-right wheel follows the same steps as the rear-left.
		wheelPosition =	RearRightWheelCollider.transform.TransformPoint(RearRightWheelCollider.center);
		RearRightWheelCollider.GetGroundHit(out lWheelHit);
		if ( Physics.Raycast( wheelPosition, -RearRightWheelCollider.transform.up, out hit, (RearRightWheelCollider.suspensionDistance + RearRightWheelCollider.radius) *transform.localScale.y )
			&& !hit.collider.isTrigger && hit.transform.root!=this.transform )
		{
			RearRightWheelTransform.transform.position = hit.point + RearRightWheelCollider.transform.up * RearRightWheelCollider.radius*transform.localScale.y;
			
			var dist = (-RearRightWheelCollider.transform.InverseTransformPoint(lWheelHit.point).y - RearRightWheelCollider.radius) / RearRightWheelCollider.suspensionDistance;
			Debug.DrawLine(lWheelHit.point, lWheelHit.point + RearRightWheelCollider.transform.up * (lWheelHit.force / rigid.mass), dist <= 0.0 ? Color.magenta : Color.white);
			Debug.DrawLine(lWheelHit.point, lWheelHit.point - RearRightWheelCollider.transform.forward * lWheelHit.forwardSlip, Color.green);
			Debug.DrawLine(lWheelHit.point, lWheelHit.point - RearRightWheelCollider.transform.right * lWheelHit.sidewaysSlip, Color.red);
		}
		else
		{
			RearRightWheelTransform.transform.position = wheelPosition - (RearRightWheelCollider.transform.up * RearRightWheelCollider.suspensionDistance *transform.localScale.y);
		}
		
		
		RearRightWheelTransform.transform.rotation = RearRightWheelCollider.transform.rotation * 
			Quaternion.Euler( rotationValueRR, 0, RearRightWheelCollider.transform.rotation.eulerAngles.z );
			rotationValueRR += RearRightWheelCollider.rpm * 6 * Time.deltaTime;
	}
}
