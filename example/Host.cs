/*
 * Builds one of two scenes in the Engine's object list, then passes each line of standard input to
 * Run as one event. Build clears the Engine first, so it must come before any Run. The truck
 * templates go to Resources, which takes them out of the scene, so only their Instantiate copies
 * ever get frames. Run either steps frames or changes static state that the scripts read, sends a
 * message, or prints the active objects.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds a scene's objects on the engine stand-in, as Unity would load the scene, then
/// plays the input events read from standard input, one a line.
/// </summary>
public static class Host
{
	public static void Main(string[] args)
	{
		Build(args.Length > 0 ? args[0] : "gameScene");
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Build(string scene)
	{
		// Drops the objects, coroutines and repeating calls of the scene built before, so building
		// twice does not leave two scenes running; PlayerPrefs are kept.
		Engine.Clear();
		if (scene == "loadingPage")
			LoadingPage();
		else
			GameScene();
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var obj = new GameObject(name);
		if (parent != null)
			obj.transform.parent = parent.transform;
		obj.SetActive(active);
		return obj;
	}

	static void LoadingPage()
	{
		var loading = Make("loading").AddComponent<loadingScript1>();
		loading.per = Make("per", loading.gameObject).AddComponent<UITexture>();
		loading.perLabel = Make("perLabel", loading.gameObject).AddComponent<UILabel>();
		loading.perText = Enumerable.Range(0, 10).Select(i => new Texture2D()).ToArray();
	}

	static void GameScene()
	{
		for (int i = 0; i < 3; i++)
		{
			var truck = Make("truck" + i);
			truck.AddComponent<Rigidbody>();
			truck.AddComponent<VehicleController>();
			Make("com", truck).transform.localPosition = new Vector3(0, 2, 0);
			// Resources.Add removes the truck and its "com" child from the scene, so these
			// templates never get Start or Update; the clip names count from 1, so truck0 pairs
			// with "vichel_1 sound".
			Resources.Add("truck" + i, truck);
			Resources.Add("vichel_" + (i + 1) + " sound", new AudioClip { name = "vichel_" + (i + 1) + " sound" });
		}

		var hud = Make("HUD");
		var ui = hud.AddComponent<VehicleUI>();
		foreach (var sound in new[] { "music", "soundAcc", "breaksnd", "engineSnd", "crashSnd", "timeOutSnd", "levelUpSnd", "gameFinishSnd", "containerloss" })
		{
			var obj = Make(sound, hud);
			obj.AddComponent<AudioSource>();
			// Each name must be a public field of VehicleUI; for a missing one GetField returns
			// null and SetValue throws.
			typeof(VehicleUI).GetField(sound).SetValue(ui, obj);
		}
		// The panel and everything under it start hidden, so Find returns null for its buttons
		// until scrPanel is turned on.
		ui.scrPanel = Make("scrPanel", hud, false);
		ui.crashScr = Make("crashScr", ui.scrPanel, false);
		ui.winnerScr = Make("winnerScr", ui.scrPanel, false);
		ui.timeOutScr = Make("timeOutScr", ui.scrPanel, false);
		ui.tryAgainBtn = Make("tryAgain", ui.scrPanel);
		ui.NextLvlBtn = Make("nextBtn", ui.scrPanel, false);
		ui.homeBtn = Make("mainMenu", ui.scrPanel);
		ui.moreGameBtn = Make("moregame", ui.scrPanel);
		// Find takes the first active object of a name in creation order, so this HUD copy answers
		// while scrPanel is hidden and the panel's copy answers once it shows.
		ui.MOREGAMEbTN = Make("moregame", hud);
		ui.lvlTxt = Make("lvlTxt", hud).AddComponent<UILabel>();
		ui.popUpLvlTxt = Make("popUpLvlTxt", ui.scrPanel).AddComponent<UILabel>();
		ui.penalty = Make("penalty", hud).AddComponent<UILabel>();
		ui.timerTxt = Make("timerTxt", hud).AddComponent<UILabel>();
		ui.progressObj = Make("progress", hud).AddComponent<UIProgressBar>();
		ui.obsArr = Enumerable.Range(1, 9).Select(i => Make("level" + i, null, false)).ToArray();
		ui.acci = Make("acci", hud);
		ui.acci.AddComponent<ButtonOnPress>();
		ui.brk = Make("brk", hud);
		ui.brk.AddComponent<ButtonOnPress>();

		var park = Make("park");
		park.transform.position = new Vector3(10, 0, 80);
		ui.arrowObj = Make("arrow").AddComponent<ArrowDirection>();
		ui.arrowObj.transform.position = new Vector3(0, 6, 0);
		ui.arrowObj.park = park;
		ui.smObj = Make("camera").AddComponent<SmoothFollow>();
		ui.steer = Make("steer", hud);
		// The stub UI camera gives world positions back unchanged as screen pixels, so the wheel
		// sits at pixel (200, 200) for touch events.
		ui.steer.transform.position = new Vector3(200, 200, 0);
		ui.steer.AddComponent<rotateSteer>().camera = Make("uiCamera", hud).AddComponent<Camera>();

		var exit = Make("exit").AddComponent<ExitApp>();
		exit.isIngame = true;
		exit.exitPop = Make("exitPop", exit.gameObject, false);
		exit.yesBtn = Make("yesBtn", exit.exitPop);
		exit.noBtn = Make("noBtn", exit.exitPop);
		exit.exitMainMenuBtn = Make("exitMainMenuBtn", exit.exitPop);

		var icon = Make("img1", hud);
		icon.AddComponent<UITexture>();
		icon.AddComponent<AppIconCode>().img = icon;
	}

	public static void Run(string line)
	{
		// Words are split on spaces with empty ones dropped; an empty line or an unknown first
		// word does nothing, and a missing argument throws.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w[0])
		{
			case "wait":
				// Seconds become whole frames, rounded: wait 1 is 50 Steps and wait 0.1 is 5.
				for (int i = (int)Math.Round(float.Parse(w[1]) / Engine.frameTime); i > 0; i--)
					Engine.Step();
				break;
			case "touch":
				UICamera.lastTouchPosition = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
				break;
			case "key":
				Input.heldKey = w.Length > 1 ? Enum.Parse<KeyCode>(w[1]) : KeyCode.None;
				break;
			case "send":
				object arg = null;
				if (w.Length > 3)
					arg = w[3] == "true" || w[3] == "false" ? bool.Parse(w[3]) : GameObject.Find(w[3]);
				GameObject.Find(w[1]).SendMessage(w[2], arg);
				break;
			case "set":
				var field = typeof(GameConstant).GetField(w[1]);
				// Converts the text to the field's type, so set levelNo 3 stores an int and set
				// winner true stores a bool.
				field.SetValue(null, Convert.ChangeType(w[2], field.FieldType));
				break;
			case "pref":
				if (w.Length > 2)
					PlayerPrefs.SetString(w[1], w[2]);
				else
					Console.WriteLine(w[1] + " = " + PlayerPrefs.GetString(w[1]));
				break;
			case "look":
				Look();
				break;
		}
	}

	static void Look()
	{
		foreach (var obj in Engine.objects.Where(o => o.activeInHierarchy))
		{
			var text = obj.name + " at " + obj.transform.position + " turned " + obj.transform.rotation.eulerAngles;
			var label = obj.GetComponent<UILabel>();
			var bar = obj.GetComponent<UIProgressBar>();
			var texture = obj.GetComponent<UITexture>();
			var sound = obj.GetComponent<AudioSource>();
			if (label != null) text += " label \"" + label.text + "\"";
			if (bar != null) text += " bar " + bar.value;
			if (texture != null) text += texture.mainTexture != null ? " texture set" : " no texture";
			if (sound != null) text += sound.isPlaying ? " sound playing" : sound.enabled ? " sound stopped" : " sound off";
			Console.WriteLine(text);
		}
		Console.WriteLine("GameConstant " + string.Join(" ", typeof(GameConstant).GetFields().Select(f => f.Name + "=" + f.GetValue(null))));
	}
}
