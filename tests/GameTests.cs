/*
 * Checks the game's scripts on the stub engine: each test builds its objects by hand, steps
 * MonoBehaviour.Frame, then asserts on positions, scores, PlayerPrefs and the scene list. Each
 * Frame adds 0.02 s to Time.time, so frame counts stand for time, 50 frames to a second. Only the
 * scene list is cleared per test; Time.time, PlayerPrefs, Input.down, pending delayed actions and
 * repeatTrack.intD carry over, so tests set or read such values before asserting on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	public GameTests() { GameObject.scene.Clear(); }

	static T Make<T>(string tag = "") where T : Component, new() { return new GameObject { tag = tag }.AddComponent<T>(); }
	static void Frames(int n) { for (int i = 0; i < n; i++) MonoBehaviour.Frame(); }
	static int Count(string tag) { return GameObject.scene.Count(g => g.active && g.tag == tag); }
	static string Pref(string key) { return PlayerPrefs.GetString(key, ""); }
	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.001f); }

	[Fact]
	public void TrafficCar() {
		var bike = new GameObject { tag = "bike" };
		bike.transform.position = V(1, 0, 0.5f);
		var car = Make<AITtraficSpecial>("car");
		var other = Make<AITtraficSpecial>();
		PlayerPrefs.SetInt("Score", 0);
		Frames(2);
		Near(V(0, 0, 0.2f), car.transform.position);
		// Two frames give the tagged car a score of 2, also saved as Score, while the untagged
		// copy stays at 0.
		Assert.Equal((2, 0, "2"), (car.score, other.score, Pref("Score")));
		car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = bike });
		// After the collision the car holds still through 245 frames (4.9 s) and moves again by
		// 255 (5.1 s).
		Frames(245);
		Near(V(0, 0, 0.2f), car.transform.position);
		Frames(10);
		Assert.True(car.transform.position.z > 0.3f);
	}

	[Fact]
	public void Track() {
		var track = Make<TrackScript>();
		track.bike = new GameObject().transform;
		track.bike.position = V(0, 0, 1274.7549f);
		Frames(1);
		Assert.Equal(0, track.transform.position.z);
		track.bike.position = V(0, 0, 1275);
		Frames(1);
		// At bike z 1275 the track jumps to 2550, twice that; 1274.7549 is still short of the
		// jump.
		Assert.Equal(2550, track.transform.position.z);
	}

	[Fact]
	public void WheelAlignment() {
		var collider = Make<WheelCollider>();
		collider.transform.position = V(0, 1, 0);
		collider.center = V(0, -0.2f, 0);
		collider.radius = 0.5f;
		collider.suspensionDistance = 0.4f;
		collider.rpm = 100;
		collider.steerAngle = 30;
		collider.hit = new WheelHit { point = V(0, 0, 5), sidewaysSlip = 2 };
		var wheel = Make<WheelAlignment_Script>();
		wheel.CorrespondingCollider = collider;
		wheel.SlipPrefab = new GameObject { tag = "skid" };
		wheel.SlipPrefab.SetActive(false);
		Frames(1);
		Near(V(0, 0.5f, 0), wheel.transform.position);
		Assert.Equal(0, Count("skid"));
		collider.transform.position = V(0, 2, 0);
		collider.transform.rotation = Quaternion.Euler(0, 0, 90);
		collider.hit.sidewaysSlip = -2.5f;
		Frames(1);
		// Turned 90 degrees about z, the down axis points along +x and misses the ground, and 0.6
		// is the 0.2 centre offset plus the 0.4 suspension distance.
		Near(V(0.6f, 2, 0), wheel.transform.position);
		// 12 degrees is 100 rpm over one 0.02 s frame (100 × 360 / 60 × 0.02), and 30 is the steer
		// angle.
		var turn = collider.transform.rotation * Quaternion.Euler(12, 30, 0);
		Near(turn * V(1, 2, 3), wheel.transform.rotation * V(1, 2, 3));
		Near(V(0, 0, 5), GameObject.FindGameObjectWithTag("skid").transform.position);
	}

	[Fact]
	public void RaceManager() {
		var race = Make<repeatTrack>();
		var car = new GameObject { tag = "car" };
		car.SetActive(false);
		foreach (var f in typeof(repeatTrack).GetFields())
			if (f.FieldType == typeof(GameObject)) f.SetValue(race, f.Name.StartsWith("vic") ? car : new GameObject());
		race.Bike.transform.position = V(341, 1, 0);
		PlayerPrefs.SetInt("Score", 7);
		PlayerPrefs.SetInt("BestScore", 3);
		Frames(1);
		Assert.Equal((true, false, false), (race.mainpanel.active, race.pausepanel.active, race.completepanel.active));
		// BestScore takes the old Score of 7, above the best of 3, and Score restarts at 0.
		Assert.Equal("7 0 0 false false", string.Join(" ", new[] { "BestScore", "Score", "Banner", "GameOver", "Pause" }.Select(Pref)));
		Input.down = KeyCode.Escape;
		Frames(1);
		Assert.Equal("true", Pref("Pause"));
		PlayerPrefs.SetString("Pause", "false");
		PlayerPrefs.SetString("GameOver", "true");
		Frames(1);
		Assert.Equal((true, false, "false"), (race.camBike.active, race.child.active, Pref("Pause")));
		Near(V(341, 6, -10), race.camBike.transform.position);
		int laps = repeatTrack.intD;
		race.Bike.transform.position = V(341, 1, 761);
		Frames(1);
		Assert.Equal(1061, GameObject.FindGameObjectWithTag("car").transform.position.z);
		Frames(990);
		Assert.Equal(1, Count("car"));
		Frames(70);
		// The clone is gone between 990 and 1060 frames (19.8 and 21.2 s) after it appeared, and
		// the lap count has not moved at z 761.
		Assert.Equal((0, laps), (Count("car"), repeatTrack.intD));
		race.Bike.transform.position = V(341, 1, 762);
		Frames(1);
		Assert.Equal(laps + 1, repeatTrack.intD);
	}

	[Fact]
	public void Trailer() {
		var trailer = Make<trailerscript>();
		var joint = trailer.gameObject.AddComponent<ConfigurableJoint>();
		Frames(1);
		Assert.Same(joint, trailer.myJoint);
	}
}
