// Plays the engine's part: builds the race scene from the game's scripts and runs it frame by frame.
using System.Linq;
using UnityEngine;

int frames = args.Length > 0 ? int.Parse(args[0]) : 3000;
float speed = args.Length > 1 ? float.Parse(args[1]) : 1;
// Escape is pressed on this frame index; the default -1 never matches, since frames count from 0.
int escape = args.Length > 2 ? int.Parse(args[2]) : -1;

var bike = new GameObject { tag = "bike" };
bike.transform.position = new Vector3(341, 1, 0);
var wheelCollider = bike.AddComponent<WheelCollider>();
wheelCollider.center = new Vector3(0, -0.4f, 0);
wheelCollider.radius = 0.4f;
wheelCollider.suspensionDistance = 0.3f;
wheelCollider.rpm = 300;
var wheel = new GameObject().AddComponent<WheelAlignment_Script>();
wheel.CorrespondingCollider = wheelCollider;
wheel.SlipPrefab = new GameObject();
wheel.SlipPrefab.SetActive(false);
var track = new GameObject().AddComponent<TrackScript>();
track.bike = bike.transform;
var race = new GameObject().AddComponent<repeatTrack>();
race.Bike = bike;
race.mainpanel = new();
race.pausepanel = new();
race.completepanel = new();
race.camBike = new();
race.child = new();
for (int i = 1; i <= 12; i++) {
	var car = new GameObject { tag = "car" };
	car.AddComponent<AITtraficSpecial>();
	car.SetActive(false);
	// Fills the public fields vic1 to vic12 by name, each with its own inactive car, which Frame
	// and the cars list skip until something activates it.
	typeof(repeatTrack).GetField("vic" + i).SetValue(race, car);
}
new GameObject().AddComponent<trailerscript>().gameObject.AddComponent<ConfigurableJoint>();

// A fresh query on each call, so cars created or removed during the run are counted.
var cars = () => GameObject.scene.Where(g => g.active && g.tag == "car").ToList();
for (int frame = 0; frame < frames; frame++) {
	bike.transform.Translate(0, 0, speed);
	// Set on every frame, so Escape reads as pressed for exactly one frame and is released on the
	// next.
	Input.down = frame == escape ? KeyCode.Escape : KeyCode.None;
	foreach (var car in cars())
		if (Vector3.Distance(car.transform.position, bike.transform.position) < 1) car.SendMessage("OnCollisionEnter", new Collision { gameObject = bike });
	MonoBehaviour.Frame();
}
System.Console.WriteLine($"z {bike.transform.position.z}, Score {PlayerPrefs.GetInt("Score", 0)}, BestScore {PlayerPrefs.GetInt("BestScore", 0)}, Pause {PlayerPrefs.GetString("Pause", "")}, intD {repeatTrack.intD}, track {track.transform.position.z}, cars {cars().Count}, wheel {wheel.transform.position.y}");
