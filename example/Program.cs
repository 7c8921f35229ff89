// The start: plays the part of Unity and its editor. It builds the scenes in code, sets the scripts'
// fields as a scene would, runs the frames and takes the player's typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Console.Write(Start());
		// Reads commands until input ends, when ReadLine gives null.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// A failing command prints its message and the loop goes on; commands that reach a
			// script go through reflection, which wraps the script's exception, so the inner one's
			// message is the one printed.
			try { Console.Write(Run(line)); }
			catch (Exception e) { Console.WriteLine((e.InnerException ?? e).Message); }
		}
	}

	/// <summary>Opens the garage, as the game's first scene would, with the ad service set.</summary>
	public static string Start()
	{
		// The order fixes each scene's index: LoadLevel by name looks the name up here, and Screen
		// prints levels[loadedLevel]. startMenu has no builder, so loading it leaves an empty
		// scene.
		Engine.levels = new[] { "garage", "startMenu", "loading" };
		Engine.build = scene => { if (scene == "garage") Garage(); else if (scene == "loading") Level(); };
		Kaizen.Ads = new AdsManager();
		// Drops objects left over from an earlier run before the first scene is built.
		Engine.objects.Clear();
		// The load is only queued; the frame that Do runs after the command performs it, so the
		// garage scripts' Awake and Start have run before the screen is drawn.
		return Run("load garage");
	}

	/// <summary>Carries out one command and returns what it printed, then the screen.</summary>
	public static string Run(string line)
	{
		// Console is redirected so that anything printed during the command, such as Debug.Log
		// lines, comes back as output; the finally restores the console even when the command
		// throws.
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
		finally { Console.SetOut(console); }
		return output + Screen();
	}

	static void Do(string[] word)
	{
		// An empty line gives no words, so word[0] throws and Main prints the error.
		switch (word[0])
		{
			// Find sees only active objects, so an inactive or unknown name throws here; the
			// slider clamps the value to 0..1 and calls its listeners only if the value changes.
			case "set": GameObject.Find(word[1]).GetComponent<Slider>().value = float.Parse(word[2], CultureInfo.InvariantCulture); break;
			case "off": GameObject.Find(word[1]).SetActive(false); break;
			case "load": Application.LoadLevel(word[1]); break;
			case "wait":
				// Seconds become frames of Engine.step: "wait 1" runs 20 frames, "wait 2.8" 56,
				// "wait 0.3" 6. The return skips the extra frame below.
				for (var frames = Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / Engine.step); frames > 0; frames--)
					Engine.Frame();
				return;
			case "prefs":
				foreach (var pref in PlayerPrefs.saved)
					Console.WriteLine($"{pref.Key} = {pref.Value}");
				return;
			default:
				// Picks the first component, in scene order, whose type has a public method of
				// that name and calls it with the remaining words parsed as integers, so
				// "moveRight" reaches the garage script; a non-integer argument throws
				// FormatException.
				var script = Engine.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType().GetMethod(word[0]) != null)
					?? throw new ArgumentException("no script in this scene has " + word[0]);
				script.GetType().GetMethod(word[0]).Invoke(script, word.Skip(1).Select(n => (object)int.Parse(n)).ToArray());
				break;
		}
		// Every other command is followed by one frame, so a queued scene load and Update effects
		// show on the screen returned.
		Engine.Frame();
	}

	static string Screen()
	{
		var screen = new StringWriter();
		screen.WriteLine($"[{Engine.levels[Application.loadedLevel]}] timeScale {Time.timeScale}");
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			// Components whose Show gives null add nothing to the line.
			var state = string.Join(" ", o.components.Select(Show).Where(s => s != null));
			// Objects with no components, such as menus and markers, are listed by name alone; an
			// object whose components all show nothing is left out.
			if (state != "" || o.components.Count == 0)
				screen.WriteLine($"  {o.name} {state}".TrimEnd());
		}
		return screen.ToString();
	}

	/// <summary>
	/// RotationCam's angle is taken modulo 360 because Rotate keeps adding without wrapping.
	/// </summary>
	static string Show(Component c) => c switch
	{
		Text t => $"\"{t.text}\"",
		Slider s => $"{s.value:0.##}",
		Image i => i.color == Color.red ? "red" : "white",
		AudioSource a when a.isPlaying => "playing " + a.clip.name,
		splineMove m => $"on {m.path.gameObject.name} waypoint {m.waypoint} speed {m.speed:0.##} at {m.transform.position}",
		RotationCam r when r.enabled => $"turned {r.transform.eulerAngles.Y % 360:0}",
		TimeManager t => $"{t.levelTime:0} s left" + (TimeManager.isTimerPaused ? ", paused" : ""),
		_ => null,
	};

	static GameObject Obj(string name, GameObject parent = null)
	{
		var o = new GameObject(name);
		// Uses Object's conversion to bool, so a null parent leaves the object at the root.
		if (parent)
			o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// Each component gets its own object named after it, so "set" and "off" can find it by that
	/// name.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	static void Garage()
	{
		var garage = Add<vehicleLockManager>("vehicleLockManager");
		garage.truckHolder = Obj("truckHolder");
		// Stats rise with the index: Freighter (i = 2) costs 5000 with speed 70, power 60 and
		// handeling 70. The tests show Shunter's 40, 80 and 50 on the sliders as 0.4, 0.8 and 0.5.
		garage.cars = new[] { "Shunter", "Hauler", "Freighter", "Express", "Bullet" }.Select((name, i) => new Vehicle
		{
			Name = name, CarObject = Obj(name, garage.truckHolder), price = new[] { 0, 1000, 5000, 12000, 25000 }[i],
			speed = 40 + 15 * i, power = 80 - 10 * i, handeling = 50 + 10 * i,
		}).ToArray();
		garage.speedSlider = Add<Slider>("speed");
		garage.powerSlider = Add<Slider>("power");
		garage.handlingSlider = Add<Slider>("handling");
		garage.outOfCash = Obj("outOfCash");
		garage.plyerCash = Add<Text>("cash");
		garage.priceTextHolder = Obj("priceTag");
		garage.priceText = Add<Text>("price", garage.priceTextHolder);
		garage.buyBTN = Obj("Buy");
		garage.playBTN = Obj("Play");
		// The scene that Play loads.
		garage.levelName = "loading";
	}

	static void Level()
	{
		// Ten levels, numbered 0 to 9.
		var levels = Enumerable.Range(0, 10);
		Add<PlayerPositionManager>("PlayerPositionManager");
		Add<TrackSwitcher>("TrackSwitcher");
		Add<RotationCam>("AnimationCamera").enabled = false;
		var game = Add<GameManager>("GameManager");
		game.mGameSim = Add<ZenviNia>("ZenviNia");
		game.mGameSim.levelObjectives = levels.Select(l => $"Level {l + 1}: reach the station within a minute").ToArray();
		game.mTimeManager = Add<TimeManager>("timer");
		game.mTimeManager.levelTime = 60;
		game.mAudioSource = Add<AudioSource>("music");
		game.bgMusic = new AudioClip { name = "bgMusic" };
		game.levelCompleteSound = new AudioClip { name = "levelComplete" };
		game.pauseMenu = Obj("pauseMenu");
		game.levelFailedMenu = Obj("levelFailedMenu");
		game.timesUp = Obj("timesUp");
		game.levelCompleteMenu = Obj("levelCompleteMenu");
		game.cashEarn = Add<Text>("cashEarned", game.levelCompleteMenu);
		game.objectiveMenu = Obj("objectiveMenu");
		game.objText = Add<Text>("objective", game.objectiveMenu);

		var train = Add<TrainController>("TrainController");
		train.playerSlider = Add<Slider>("throttle");
		train.sliderHandler = Add<Image>("handle", train.playerSlider.gameObject);
		train.turnSlider = Add<Slider>("turn");
		// The turn slider starts centred.
		train.turnSlider.value = 0.5f;
		train.trainCurrSpeed = Add<Text>("speedText");
		train.trainMaxSpeed = Add<Text>("maxSpeedText");
		train.players = new[] { "engine", "wagon1", "wagon2" }.Select(car => Add<splineMove>(car).gameObject).ToArray();
		// Two junctions a level, each level's run of pathSwicther starting at its own offset.
		train.startPath = Paths("start", 10, 0);
		train.pathSwicther = Paths("junction", 20, 10);
		// Level l's first junction is pathSwicther[2l]; in the tests, level 1's right turn lands
		// on junction2.
		train.currLevelTurnsCount = levels.Select(l => 2 * l).ToArray();
		// Trains start on waypoint 1, which sits at x 10.
		train.trainStartingPoint = levels.Select(l => 1).ToArray();
		// Level 2 gets 24, and throttle 0.46 gives the engine speed 11.04 in the tests.
		train.speedMultiplier = levels.Select(l => 20 + 2 * l).ToArray();
		train.trainSpeedLimiter = levels.Select(l => 0.5f).ToArray();

		var trucks = Add<TruckSwitchManager>("TruckSwitchManager");
		trucks.CarCam = Obj("CarCam");
		trucks.CarCam.SetActive(false);
		(trucks.p1, trucks.p2, trucks.p3, trucks.p4, trucks.p5) = (Obj("p1"), Obj("p2"), Obj("p3"), Obj("p4"), Obj("p5"));

		Add<EnableCheckPoints>("EnableCheckPoints").levelsContent = levels.Select(l =>
		{
			var content = Obj("level" + l);
			for (int i = 1; i <= 3; i++)
				Obj("checkpoint" + i, content);
			// Only the current level's checkpoints are active; currentLevel must be set before the
			// scene loads.
			content.SetActive(l == PlayerPositionManager.currentLevel);
			return content;
		}).ToArray();
	}

	/// <summary>
	/// Each path has five waypoints 10 apart along x at depth z, so start paths lie at z 0 and
	/// junction paths at z 10.
	/// </summary>
	static PathManager[] Paths(string name, int count, int z) => Enumerable.Range(0, count).Select(p =>
	{
		var path = Add<PathManager>(name + p);
		path.waypoints = Enumerable.Range(0, 5).Select(w => new Transform { position = new Vector3(10 * w, 0, z) }).ToArray();
		return path;
	}).ToArray();
}
