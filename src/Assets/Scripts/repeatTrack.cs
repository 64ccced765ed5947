/*
 * Runs the level loop. Start resets the panels and the GameOver/Pause flags, keeps the higher of
 * BestScore and the last Score, and zeroes Score. Each frame it handles Escape for pausing, swaps
 * to the bike camera once GameOver becomes "true", advances track counters every 762 units of bike
 * progress, and spawns a random vehicle every 50 units. Other scripts share state with it through
 * PlayerPrefs strings and the static intD.
 */
using UnityEngine;

public class repeatTrack : MonoBehaviour {
	
	public GameObject Track;
	public GameObject Bike;
	
	public GameObject mainpanel;
	
	public GameObject pausepanel;
	
	public GameObject completepanel;
	
	public GameObject TrackCurrent0;
	public GameObject TrackCurrent1;
	public GameObject TrackCurrent2;
	public GameObject TrackCurrent3;
	public GameObject TrackCurrent4;

	public GameObject vic1;
	public GameObject vic2;
	public GameObject vic3;
	public GameObject vic4;
	public GameObject vic5;
	public GameObject vic6;
	public GameObject vic7;
	public GameObject vic8;
	public GameObject vic9;
	public GameObject vic10;
	public GameObject vic11;
	public GameObject vic12;
	
	public GameObject cube;

	/// <summary>
	/// Static, so the count is shared by every instance and is not reset by Start.
	/// </summary>
	public static int intD;
	public int z;
	public int carDistance;
	public int zAxies;
	public int trackFar;
	
		public GUISkin myGUISkin;
		
		public int trackMovedCurrent;
		
		public GameObject camBike;
		public GameObject child;
		public bool adbol;
		
		public Vector3 TellCamNextLocation;
		
	public void Start () {
		mainpanel.SetActive(true);
		completepanel.SetActive(false);
		pausepanel.SetActive(false);
		
		adbol = false;
		
		PlayerPrefs.SetString("GameOver", "false");
		PlayerPrefs.SetString("Pause", "false");
		
		PlayerPrefs.Save();

		trackMovedCurrent = 0;
		carDistance = (int)(Bike.transform.position.z+50);
		z = (int)Bike.transform.position.z;
		zAxies = (int)Bike.transform.position.z;
		trackFar = 1470;
		
		// BestScore is updated before Score is cleared, so the last run's score is kept.
		if(PlayerPrefs.GetInt("BestScore", 0) < PlayerPrefs.GetInt("Score", 0)){
			PlayerPrefs.SetInt("BestScore", PlayerPrefs.GetInt("Score", 0));
			PlayerPrefs.Save();
		}
		
		PlayerPrefs.SetInt("Score", 0);
		PlayerPrefs.SetInt("Banner", 0);

		PlayerPrefs.Save();
	}
	
	public void Update () {
		// Escape only sets Pause when the game is neither over nor already paused.
		if(PlayerPrefs.GetString("GameOver", "false") == "false" && PlayerPrefs.GetString("Pause", "false") == "false" && (Input.GetKeyDown(KeyCode.Escape))){
			PlayerPrefs.SetString("Pause", "true");
			PlayerPrefs.Save();
		}
		
		if(PlayerPrefs.GetString("GameOver", "false") == "true"){
			// After game over, child is hidden and camBike sits 5 units above and 10 units behind
			// the bike.
			child.SetActiveRecursively(false);
			camBike.SetActiveRecursively(true);
			camBike.transform.position = new Vector3(Bike.transform.position.x, Bike.transform.position.y+5, Bike.transform.position.z-10);
		}else{
			adbol = false;
			camBike.SetActiveRecursively(false);
		}
		
	
		// z is reset to the bike's z after each step, so this fires once per 762 units of bike
		// travel.
		if(z+762 <= Bike.transform.position.z){
			intD += 1;
			
			z = (int) Bike.transform.position.z;
			
			// A negative zAxies is made positive before the step is added. For example, -100
			// becomes 100 + 1470 = 1570. The first step adds 1470 and later steps add 1270.
			if(zAxies < 0){
				zAxies *= -1;
				zAxies = zAxies + trackFar;
			} else {
				zAxies += trackFar;
			}
			trackFar = 1270;
		}




		
		// The next spawn point is reset 50 units ahead of the bike.
		if(carDistance <= Bike.transform.position.z){
			carDistance = (int) (Bike.transform.position.z+50);
			
			// With ints, the upper bound is exclusive, so the result is 1 to 12, one per vic
			// prefab.
			int randomValue = Random.Range(1,13);
			
			// Each vehicle appears 300 units ahead of the bike at a fixed x between 339 and 344.
			// It is destroyed after 20 seconds, or 21 for vic2.
			if(randomValue == 1)
			Destroy(Instantiate (vic1, new Vector3(344, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 2)
			Destroy(Instantiate (vic2, new Vector3(339, 1, (Bike.transform.position.z+300)), Quaternion.identity), 21);
			else if(randomValue == 3)
			Destroy(Instantiate (vic3, new Vector3(344, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 4)
			Destroy(Instantiate (vic4, new Vector3(342, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 5)
			Destroy(Instantiate (vic5, new Vector3(344, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 6)
			Destroy(Instantiate (vic6, new Vector3(339, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 7)
			Destroy(Instantiate (vic7, new Vector3(341, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 8)
			Destroy(Instantiate (vic8, new Vector3(339, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 9)
			Destroy(Instantiate (vic9, new Vector3(344, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 10)
			Destroy(Instantiate (vic10, new Vector3(340, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 11)
			Destroy(Instantiate (vic11, new Vector3(344, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
			else if(randomValue == 12)
			Destroy(Instantiate (vic12, new Vector3(339, 1, (Bike.transform.position.z+300)), Quaternion.identity), 20);
		}
	
	}
}
