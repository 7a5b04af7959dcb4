/*
 * Checks each game script by building scenes with Program and playing them frame by frame, then
 * reading script fields, PlayerPrefs and Application.loadedLevelName. The engine state is static,
 * so the tests run one at a time, and the constructor resets prefs, timeScale, held keys and the
 * scene before each test. Most tests play one frame to let Start run, then plant an object or some
 * input and play on.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job through the start's scenes and the engine stand-in's frame loop.
public class Jobs
{
	public Jobs ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Input.held.Clear ();
		Application.LoadLevel ("Level2");
	}

	/// <summary>
	/// Creates an object tagged with its own name, of radius 1, right on the car, so on the next
	/// frame the two overlap. The car then gets OnTriggerEnter when trigger is true, otherwise
	/// OnCollisionEnter.
	/// </summary>
	static void At (Traffic car, string name, bool trigger)
	{
		var g = new GameObject (name) { tag = name };
		g.transform.position = car.transform.position;
		Program.Ball (g, 1, trigger);
	}

	[Theory]
	[InlineData (0, "Traffic 1", 1)]
	[InlineData (3, "Traffic 1", 0)]
	[InlineData (0, "waypoints", 0)]
	public void Traffic_advances_and_wraps_on_its_own_waypoints (int i, string tag, int next)
	{
		var (_, car) = Program.Level (1);
		// Playing one frame first lets Start run before i is set. With four corners, i 3 is
		// expected to wrap to 0.
		Engine.Play (0.02f);
		car.i = i;
		At (car, tag, true);
		Engine.Play (0.02f);
		Assert.Equal (next, car.i);
	}

	[Fact]
	public void Traffic_halts_for_ten_seconds_when_PoliceCar1_hits_it ()
	{
		var (_, car) = Program.Level (1);
		// Six seconds bring the car to PoliceCar1. Its speed must stay 0 for 9.5 s more and be 10
		// again once 10 s have passed.
		Engine.Play (6);
		Assert.Equal (0, car.speed);
		Engine.Play (9.5f);
		Assert.Equal (0, car.speed);
		Engine.Play (0.5f);
		Assert.Equal (10, car.speed);
	}

	[Fact]
	public void Traffic_drives_on_turning_its_wheels_when_another_car_hits_it ()
	{
		var (_, car) = Program.Level (1);
		At (car, "Bus", false);
		Engine.Play (0.02f);
		Assert.Equal (10, car.speed);
		// A wheel turned about its x axis tilts its forward out of the ground plane, so a y
		// component above 0.05 shows the wheels turned.
		Assert.True (System.Math.Abs (car.wheels [3].forward.y) > 0.05f);
	}

	[Fact]
	public void Start_animation_cycles_five_cameras_and_Escape_shows_gameover ()
	{
		var drive = Program.Menu ();
		// 10.1 s is just past the first switch, to camera 1. The 40 s more make five switches in
		// all, so with five cameras the cycle is back at camera 0.
		Engine.Play (10.1f);
		Assert.Equal (new [] { false, true, false, false, false }, System.Array.ConvertAll (drive.camers, c => c.activeSelf));
		Assert.Equal (10, drive.speed);
		Engine.Play (40);
		Assert.True (drive.camers [0].activeSelf);
		Assert.False (drive.gameover.activeSelf);
		Input.held.Add (KeyCode.Escape);
		Engine.Play (0.02f);
		Assert.True (drive.gameover.activeSelf);
	}

	[Theory]
	[InlineData (2, "200")]
	[InlineData (1, "0")]
	[InlineData (3, "0")]
	[InlineData (0, "0")]
	public void Level_end_screens_show_earnings_and_time (int cond, string earn)
	{
		if (cond != 0)
			PlayerPrefs.SetInt ("cond", cond);
		PlayerPrefs.SetInt ("waqt", 45);
		var (cover, earnings) = Program.LevelEnd ();
		Engine.Play (0.02f);
		Assert.Equal ("$ " + earn, cover.earn.text);
		Assert.Equal (earn, earnings.earn.text);
		Assert.Equal ("45 SEC", cover.time.text);
		Assert.Equal ("45 Sec", earnings.time.text);
	}

	[Theory]
	[InlineData (3, "Level3", 3, true)]
	[InlineData (0, "Level2", 2, true)]
	[InlineData (-3, "MainMenu", 2, false)]
	[InlineData (9, "Level2", 2, false)]
	public void Level_end_buttons_load_their_scene (float x, string scene, int level, bool child4)
	{
		PlayerPrefs.SetInt ("Level", 2);
		Time.timeScale = 0;
		var (cover, _) = Program.LevelEnd ();
		Engine.Play (0.02f);
		Input.mousePosition = new Vector3 (x, 0, 0);
		Input.clicked = true;
		Engine.Play (0.02f);
		// The buttons sit at x -3 (MENU), 0 (RESTART) and 3 (NEXT) with radius 1, so x 9 misses
		// them all and nothing may change.
		bool hit = x != 9;
		Assert.Equal (scene, Application.loadedLevelName);
		Assert.Equal (level, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (hit, Camera.main == null);
		Assert.Equal (hit, cover.load.activeSelf);
		Assert.Equal (hit ? 1 : 0, Time.timeScale);
		Assert.Equal (child4, cover.transform.GetChild (4).gameObject.activeSelf);
	}

	[Fact]
	public void Followhorse_types_the_level_brief_a_letter_each_frame_after_a_second ()
	{
		Application.LoadLevel ("Level5");
		var (horse, _) = Program.Level (1);
		Engine.Play (1);
		Assert.Equal ("", horse.breff.text);
		Engine.Play (0.1f);
		Assert.Equal ("Convi", horse.breff.text);
		Engine.Play (1);
		Assert.Equal ("Convit break the speed limit go catch him", horse.breff.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("TargetsRemaining"));
	}

	[Theory]
	[InlineData ("Level99", 1, "", "")]
	[InlineData ("Level1", 3, "Dest", "Destory your enemy named  :  target2")]
	public void Followhorse_types_an_unknown_level_or_the_last_target_once (string scene, int targets, string typed, string brief)
	{
		Application.LoadLevel (scene);
		var (horse, _) = Program.Level (targets);
		Engine.Play (1.1f);
		Assert.Equal (typed, horse.breff.text);
		Engine.Play (1.9f);
		Assert.Equal (brief, horse.breff.text);
		Assert.Equal (targets, PlayerPrefs.GetInt ("TargetsRemaining"));
	}
}
