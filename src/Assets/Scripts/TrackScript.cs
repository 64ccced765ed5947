using UnityEngine;

public class TrackScript : MonoBehaviour {
	public Transform bike;

	public void Start () {		
	}
	
	// Update is called once per frame
	public void Update () {
		// Once the bike is more than 1274.7549 units past this piece, it jumps 2550 units forward.
		if(transform.position.z+1274.7549f < bike.position.z){
			Vector3 pos = transform.position;
			pos.z += 2550;
			transform.position = pos;
		}
	}
}
