/*
 * Places a visible wheel on the ground under its WheelCollider, spins and steers it to match the
 * collider, and spawns SlipPrefab where the tyre slides sideways too much.
 */
using UnityEngine;

public class WheelAlignment_Script : MonoBehaviour {
	
	public WheelCollider CorrespondingCollider;
	
	public GameObject SlipPrefab;
	
	float RotationValue;

  	public void Update () {
		RaycastHit hit = new RaycastHit();
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		
		// The ray goes down from the collider centre over the suspension travel plus the radius.
		// On a hit, the wheel sits one radius above the contact point; with no hit, it hangs at
		// full suspension extension.
		if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius ) ) {
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else {
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler( RotationValue, CorrespondingCollider.steerAngle, 0 );
		// 360/60 is integer math equal to 6, so rpm becomes degrees per second: 100 rpm adds 600
		// degrees each second.
		RotationValue += CorrespondingCollider.rpm * (360/60) * Time.deltaTime;

		
		WheelHit CorrespondingGroundHit = new WheelHit();
		CorrespondingCollider.GetGroundHit( out CorrespondingGroundHit );
		
		// A spawn happens every frame the slip stays above 2, not once per skid.
		if( Mathf.Abs( CorrespondingGroundHit.sidewaysSlip  ) > 2.0f &&  SlipPrefab)
		{
		        Instantiate(SlipPrefab,CorrespondingGroundHit.point, Quaternion.identity);
		}
		
  }
}
