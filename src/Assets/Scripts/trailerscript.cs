/*
 * Looks up the ConfigurableJoint on its own object at Start and stores it in myJoint; Update does
 * nothing.
 */
using UnityEngine;

public class trailerscript : MonoBehaviour {
	
	public AudioClip breaksoud;
	public AudioClip diconnectbodysounds;
	
	public ConfigurableJoint myJoint;
	
	public void Start () {
		myJoint = (ConfigurableJoint) GetComponent("ConfigurableJoint");
	}
	
	public void Update () {
		
	}
}
