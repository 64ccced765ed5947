/*
 * Moves its object forward 0.1 local units each frame and, on a "car"-tagged object, counts frames
 * when the bike is close and level with it. A collision with the bike or a "deathFish" stops it
 * for five seconds.
 */
using UnityEngine;
using System.Collections;

public class AITtraficSpecial : MonoBehaviour {
	public bool bol;
	
	public GameObject bike;
	
	public int score;

	// Use this for initialization
	public void Start () {
		bike = GameObject.FindGameObjectWithTag("bike");
		
		bol = false;
		
	}
	
	// Update is called once per frame
	public void Update () {
		if(!bol)
		transform.Translate(0, 0, 0.1f);
		
		
		if(bike != null){
			if(gameObject.tag == "car") {
				if(Vector3.Distance(bike.transform.position, transform.position) < 3) {
					// The bike must be within 3 units and at most 2 units ahead in world z. Each
					// frame inside that window adds one point to score and to the saved "Score".
					if(bike.transform.position.z >= transform.position.z) {
						if(bike.transform.position.z <= transform.position.z + 2) {
							score += 1;
							
							PlayerPrefs.SetInt("Score", (PlayerPrefs.GetInt("Score", 0) + 1));
							PlayerPrefs.Save();
						}
					}
					
					print("Special : " + score);
				}
			}
		}
	}
	
	/// <summary>
	/// Unity runs this as a coroutine, so bol stays true for five seconds. Update skips the forward
	/// move while bol is true.
	/// </summary>
	public IEnumerator OnCollisionEnter(Collision theCollision){
		if(theCollision.gameObject.tag == "bike" || theCollision.gameObject.tag == "deathFish"){
			bol = true;
			yield return new WaitForSeconds(5);
			bol = false;
		}
	}	
}
