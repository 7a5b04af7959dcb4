// The start: builds the scenes in code, as the tests do too, and plays each job in the engine stand-in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Places the object at (x, 0, z) in world coordinates; a parent only lists it as a child, so
	/// its position never follows the parent.
	/// </summary>
	static GameObject Obj (string name, Transform parent = null, float x = 0, float z = 0)
	{
		var g = new GameObject (name);
		g.transform.position = new Vector3 (x, 0, z);
		if (parent != null)
			g.transform.SetParent (parent);
		return g;
	}

	/// <summary>
	/// The frame loop reports a contact when two centres come closer than the sum of their radii:
	/// if either side is a trigger the scripts get OnTriggerEnter, otherwise OnCollisionEnter.
	/// </summary>
	public static SphereCollider Ball (GameObject g, float radius, bool trigger = false)
	{
		var c = g.AddComponent<SphereCollider> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	// A square loop of trigger waypoints; the vehicle starts between the last and the first.
	static Transform Loop (string tag)
	{
		var loop = Obj ("waypoints").transform;
		// The corners, in this order, are triggers of radius 2, so a car of radius 1 reaches one
		// when the centres are under 3 apart. Menu tags its loop "waypoints" and Level tags its
		// loop "Traffic 1"; the tests expect Traffic to count only the latter.
		foreach (var (x, z) in new [] { (0, 20), (20, 20), (20, -20), (0, -20) }) {
			var w = Obj ("waypoint", loop, x, z);
			w.tag = tag;
			Ball (w, 2, true);
		}
		return loop;
	}

	/// <summary>
	/// Four children of the car, all created at the world origin, where the car also starts.
	/// </summary>
	static Transform [] Wheels (GameObject car) => Enumerable.Range (0, 4).Select (i => Obj ("wheel", car.transform).transform).ToArray ();

	static GameObject Car ()
	{
		var car = Obj ("car");
		// Radius 1 and not a trigger, so a loop corner (a trigger) gives it OnTriggerEnter and
		// PoliceCar1 (solid) gives it OnCollisionEnter.
		Ball (car, 1);
		return car;
	}

	public static start_animation Menu ()
	{
		var car = Car ();
		var drive = car.AddComponent<start_animation> ();
		drive.waypoints = Loop ("waypoints");
		drive.wheels = Wheels (car);
		drive.speed = 6;
		drive.wheel_rotation_speed = 30;
		drive.camers = Enumerable.Range (0, 5).Select (i => Obj ("camera " + i)).ToArray ();
		drive.gameover = Obj ("gameover");
		// Skip (1) leaves camera 0 as the only active camera; cameras 1 to 4 and gameover start
		// hidden.
		foreach (var g in drive.camers.Skip (1).Append (drive.gameover))
			g.SetActive (false);
		return drive;
	}

	public static (followhorse, Traffic) Level (int targets)
	{
		var horse = Obj ("brief").AddComponent<followhorse> ();
		horse.breff = horse.gameObject.AddComponent<TextMesh> ();
		horse.targetsArray = Enumerable.Range (0, targets).Select (i => Obj ("target" + i)).ToArray ();
		var car = Car ();
		var traffic = car.AddComponent<Traffic> ();
		traffic.waypoints = Loop ("Traffic 1");
		traffic.wheels = Wheels (car);
		traffic.speed = 10;
		traffic.wheel_rotation_speed = 30;
		// PoliceCar1 sits at (20, 0), halfway along the loop's side from (20, 20) to (20, -20). It
		// is solid with radius 2.
		Ball (Obj ("PoliceCar1", null, 20, 0), 2);
		return (horse, traffic);
	}

	// The screen over a finished level; its camera and buttons stand off the level's roads.
	public static (canvas_cover, earnings_time) LevelEnd ()
	{
		var cover = Obj ("canvas").AddComponent<canvas_cover> ();
		var screen = cover.transform;
		cover.time = Obj ("time", screen).AddComponent<TextMesh> ();
		cover.earn = Obj ("earn", screen).AddComponent<TextMesh> ();
		cover.load = Obj ("load", screen);
		var buttons = Obj ("buttons", screen).transform;
		// The canvas's children run time, earn, load, buttons, loading, so loading is child 4; the
		// tests read it through GetChild (4).
		Obj ("loading", screen).SetActive (false);
		cover.load.SetActive (false);
		foreach (var (name, x) in new [] { ("MENU", -3), ("RESTART", 0), ("NEXT", 3) })
			Ball (Obj (name, buttons, x, -90), 1);
		// The camera at (0, 0, -100) looks along +z, so a click at mousePosition (x, 0, 0) casts a
		// ray from (x, 0, -100). That ray meets a button at z -90 only when x lies within 1 of the
		// button's x, so x = 3 hits NEXT.
		var camera = Obj ("camera", null, 0, -100);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		var earnings = Obj ("earnings").AddComponent<earnings_time> ();
		earnings.earn = Obj ("earn", earnings.transform).AddComponent<Text> ();
		earnings.time = Obj ("time", earnings.transform).AddComponent<Text> ();
		return (cover, earnings);
	}

	public static void Main ()
	{
		Console.WriteLine ("== MainMenu: a vehicle drives its loop; the camera switches every 10 s");
		Application.LoadLevel ("MainMenu");
		var drive = Menu ();
		for (int i = 0; i < 3; i++) {
			// Plays 5 s, then 10 s twice, so the active camera is printed at 5, 15 and 25 s.
			Engine.Play (i == 0 ? 5 : 10);
			Console.WriteLine ($"camera {Array.FindIndex (drive.camers, c => c.activeSelf)} active, speed {drive.speed}");
		}
		Input.held.Add (KeyCode.Escape);
		Engine.Play (0.02f);
		Input.held.Clear ();
		Console.WriteLine ($"Escape held: gameover shown {drive.gameover.activeSelf}");

		Console.WriteLine ("\n== Level2: the brief is typed; a car drives its loop until PoliceCar1 halts it");
		PlayerPrefs.SetInt ("Level", 2);
		Application.LoadLevel ("Level2");
		var (horse, car) = Level (1);
		Engine.Play (2);
		Console.WriteLine ($"brief: {horse.breff.text}\nspeed before the hit: {car.speed}");
		// seconds starts at the 2 s already played and grows one frame at a time until the speed
		// reaches 0, so it ends at the time of the hit.
		float seconds = 2;
		for (; car.speed > 0; seconds += 0.02f)
			Engine.Play (0.02f);
		Console.WriteLine ($"speed at the hit, {seconds:F2} s in: {car.speed}");
		Engine.Play (10);
		Console.WriteLine ($"speed 10 s later: {car.speed}");
		Engine.Play (8);

		Console.WriteLine ("\n== Level end: cond 2, the level's seconds, timeScale 0; then NEXT is clicked");
		PlayerPrefs.SetInt ("cond", 2);
		// Adds the 10 s and 8 s played after the hit, so waqt holds the level's whole seconds,
		// truncated.
		PlayerPrefs.SetInt ("waqt", (int) seconds + 18);
		// With timeScale 0, deltaTime is 0, so Time.now stands still and no timed call comes due,
		// but Start and Update still run.
		Time.timeScale = 0;
		var (cover, earnings) = LevelEnd ();
		Engine.Play (0.02f);
		Console.WriteLine ($"canvas_cover: {cover.time.text}, {cover.earn.text}\nearnings_time: {earnings.time.text}, {earnings.earn.text}");
		Input.mousePosition = new Vector3 (3, 0, 0);
		Input.clicked = true;
		Engine.Play (0.02f);
		Console.WriteLine ($"NEXT: Level {PlayerPrefs.GetInt ("Level")}, {Application.loadedLevelName} loaded, timeScale {Time.timeScale}");
		(horse, _) = Level (1);
		Engine.Play (2);
		Console.WriteLine ($"brief: {horse.breff.text}");
	}
}
