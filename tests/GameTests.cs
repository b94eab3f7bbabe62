/*
 * Each test builds a scene with Host.Build, plays Host.Run events and checks the result through
 * GameObject.Find, labels, sounds, GameConstant and PlayerPrefs. The Engine's objects,
 * GameConstant, PlayerPrefs, the console and WWW_ROOT are process-wide statics, so the tests run
 * one at a time and each starts with Play. Console output is captured so that printed Application
 * calls and log lines can be asserted. Web must run before Play.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene through the start's own scene code and plays the start's input events.
/// </summary>
public class GameTests
{
	static StringWriter output;

	// A new game on a device with sound and music on, level 1 unlocked and no stars yet.
	static void Play(string scene, params string[] events)
	{
		output = new StringWriter();
		Console.SetOut(output);
		// Only levelNo, truckType and the loaded level name are reset here; PlayerPrefs survive
		// Engine.Clear, so the prefs below are written again each time.
		GameConstant.levelNo = 1;
		GameConstant.truckType = 0;
		Application.loadedLevelName = null;
		Run("pref level 1", "pref snd 1", "pref music 1", "pref starData 0|0|0|0|0|0|0|0|0");
		Host.Build(scene);
		Run(events);
	}

	static void Run(params string[] events)
	{
		foreach (var line in events)
			Host.Run(line);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static string Label(string name) { return Find(name).GetComponent<UILabel>().text; }
	static AudioSource Sound(string name) { return Find(name).GetComponent<AudioSource>(); }
	/// <summary>
	/// The spawned copy of template truck0; the template itself is out of the scene, so the name
	/// with (Clone) is the only match.
	/// </summary>
	static Transform Truck { get { return Find("truck0(Clone)").transform; } }

	static void AssertFaces(Transform looker, Vector3 point)
	{
		// Walks from the looker along its forward by the distance to the point, so the tip lands
		// on the point only when the looker faces it: a looker at the origin facing +z reaches (0,
		// 0, 10) for that point.
		var tip = looker.position + looker.forward * (point - looker.position).magnitude;
		Assert.True((tip - point).magnitude < 0.01f, looker.gameObject.name + " faces " + tip + ", not " + point);
	}

	[Fact]
	public void LoadingPage_LoadsGameSceneAndStepsTenPercentASecond()
	{
		// One frame, enough for Start to run and ask for gameScene at once.
		Play("loadingPage", "wait 0.02");
		Assert.Equal("gameScene", Application.loadedLevelName);
		Assert.Equal("00%", Label("perLabel"));
		var textures = Find("loading").GetComponent<loadingScript1>().perText;
		for (int step = 1; step <= 10; step++)
		{
			// Each wait 1 is 50 frames; the label rises by 10 and the texture advances one slot
			// per second.
			Run("wait 1");
			Assert.Equal(step * 10 + "%", Label("perLabel"));
			Assert.Same(textures[step - 1], Find("per").GetComponent<UITexture>().mainTexture);
		}
	}

	[Fact]
	public void LevelStart_SpawnsTheChosenTruckFrozenWithItsSoundObstaclesAndCamera()
	{
		// The set events come before the first frame, so the level starts with truck 1 on level 3;
		// the clip name counts from 1, so truck1 gets vichel_2.
		Play("gameScene", "set truckType 1", "set levelNo 3", "wait 1");
		var truck = Find("truck1(Clone)");
		Assert.Equal(new Vector3(-2, 0, 35.6751f), truck.transform.position);
		Assert.True(truck.rigidbody.isKinematic);
		Assert.Equal("vichel_2 sound", Sound("soundAcc").clip.name);
		Assert.True(Sound("engineSnd").isPlaying);
		Assert.True(Sound("music").enabled);
		Assert.NotNull(Find("level3"));
		Assert.Null(Find("level1"));
		var camera = Find("camera").transform;
		var com = Find("truck1(Clone)/com").transform;
		Assert.True(camera.position.z < com.position.z && camera.position.y > com.position.y);
		AssertFaces(camera, com.position);
	}

	[Fact]
	public void Sounds_AreOffWhereSndAndMusicAre0()
	{
		Play("gameScene", "pref snd 0", "pref music 0", "wait 0.1");
		foreach (var name in new[] { "music", "soundAcc", "breaksnd", "engineSnd", "crashSnd", "timeOutSnd", "levelUpSnd", "gameFinishSnd", "containerloss" })
			Assert.False(Sound(name).enabled, name);
		Run("send acci OnPress true", "wait 0.1");
		Assert.False(Sound("engineSnd").isPlaying || Sound("soundAcc").isPlaying);
	}

	[Fact]
	public void Timer_CountsSecondsAndStopsWhenTheGameFinishes()
	{
		Play("gameScene", "wait 0.1");
		Assert.Equal("1", Label("timerTxt"));
		Run("wait 1");
		Assert.Equal("2", Label("timerTxt"));
		Run("wait 1");
		Assert.Equal("3", Label("timerTxt"));
		Run("set winner true", "wait 3");
		Assert.Equal("3", Label("timerTxt"));
	}

	[Fact]
	public void Pedals_DriveForwardBrakeToAStopAndBackUp()
	{
		Play("gameScene", "wait 0.1", "send acci OnPress true", "wait 2");
		var ahead = Truck.position.z;
		// Speed grows by acceleration 5 a second and reaches topSpeed 10 after 2 s, about 10 units
		// of travel, so the truck ends more than 5 ahead of the start z 35.6751.
		Assert.True(ahead > 35.6751f + 5);
		Assert.True(Sound("soundAcc").isPlaying);
		Run("send acci OnPress false", "wait 2");
		var stopped = Truck.position;
		Assert.False(Sound("soundAcc").isPlaying);
		Run("wait 1");
		// With vert at 0, speed falls toward 0 at 5 a second, so from 10 it reaches 0 within the
		// two seconds waited, and the third second changes nothing.
		Assert.Equal(stopped, Truck.position);
		Run("send brk OnPress true", "wait 2");
		Assert.True(Truck.position.z < stopped.z - 5);
	}

	[Fact]
	public void SteeringWheel_TurnsTheTruckAndRecentresToStraight()
	{
		// The press at (200, 300) is straight above the wheel at (200, 200), and the drag ends at
		// (300, 200), straight to its right: a quarter turn, which the test expects as z 270.
		Play("gameScene", "wait 0.1", "send acci OnPress true", "touch 200 300", "send steer OnPress true",
			"touch 300 200", "send steer OnDrag", "wait 1");
		Assert.Equal(270, Find("steer").transform.rotation.eulerAngles.z, 2);
		var heading = Truck.rotation.eulerAngles.y;
		// A heading between 1 and 90 degrees means the truck turned toward +x while the wheel was
		// held.
		Assert.True(heading > 1 && heading < 90, "heading " + heading);
		Run("send steer OnPress false", "wait 1");
		Assert.Equal(0, Find("steer").transform.rotation.eulerAngles.z, 2);
		heading = Truck.rotation.eulerAngles.y;
		Run("wait 1");
		// With the wheel back at 0, the heading must hold to three decimals.
		Assert.Equal(heading, Truck.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void Arrow_FollowsTheTruckAtItsOwnHeightAndPointsAtThePark()
	{
		Play("gameScene", "wait 0.1", "send acci OnPress true", "wait 1", "send acci OnPress false", "wait 1");
		var arrow = Find("arrow").transform;
		// The arrow takes the truck's x and z but keeps the height 6 it was built with.
		Assert.Equal(new Vector3(Truck.position.x, 6, Truck.position.z), arrow.position);
		AssertFaces(arrow, Find("park").transform.position);
		var spot = new GameObject("spot2");
		spot.transform.position = new Vector3(-40, 0, 0);
		arrow.GetComponent<ArrowDirection>().currentPark(spot);
		Run("wait 0.1");
		AssertFaces(arrow, spot.transform.position);
	}

	[Fact]
	public void BoxLoss_AddsPenaltyTakesThirtyPercentAndTheFourthFailsTheLevel()
	{
		Play("gameScene", "wait 0.1");
		var bar = Find("progress").GetComponent<UIProgressBar>();
		// Each loss keeps 70% of the bar: 1 × 0.7 = 0.7, 0.7 × 0.7 = 0.49, 0.49 × 0.7 = 0.343; the
		// fourth loss leaves 0.343 and shows timeOutScr instead.
		float[] values = { 0.7f, 0.49f, 0.343f, 0.343f };
		for (int loss = 1; loss <= 4; loss++)
		{
			Assert.Null(Find("timeOutScr"));
			Run("send HUD UpdatePenalty");
			Assert.Equal((30 * loss).ToString(), Label("penalty"));
			Assert.Equal(values[loss - 1], bar.value, 4);
			Assert.Equal(6 - loss, GameConstant.truckObjCount);
		}
		Assert.NotNull(Find("timeOutScr"));
		Assert.True(Truck.GetComponent<Rigidbody>().isKinematic);
		var frozen = Truck.position;
		Run("send acci OnPress true", "wait 1");
		// After the fourth loss, the throttle no longer moves the frozen truck.
		Assert.Equal(frozen, Truck.position);
	}

	[Fact]
	public void BoxLoss_AfterTheWinChangesNothing()
	{
		// The penalty comes after the win, so the label, the box count and the time-out screen
		// stay as they were.
		Play("gameScene", "wait 0.1", "set winner true", "wait 0.1", "send HUD UpdatePenalty");
		Assert.Equal("", Label("penalty"));
		Assert.Equal(6, GameConstant.truckObjCount);
		Assert.Null(Find("timeOutScr"));
	}

	[Fact]
	public void LevelWon_FreezesSavesStarsUnlocksAndOffersTheNextLevelOnce()
	{
		Play("gameScene", "wait 0.1", "send acci OnPress true", "wait 0.5", "set winner true", "wait 0.1");
		Assert.Equal("Level 1 Complete", Label("popUpLvlTxt"));
		Assert.NotNull(Find("winnerScr"));
		Assert.NotNull(Find("nextBtn"));
		Assert.Null(Find("tryAgain"));
		Assert.True(Truck.GetComponent<Rigidbody>().isKinematic);
		// Level 1 with no boxes lost scores 3 in the first starData field and moves the level pref
		// to 2; levelNo itself changes only on the next frame.
		Assert.Equal("3|0|0|0|0|0|0|0|0", PlayerPrefs.GetString("starData"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Run("wait 0.1");
		Assert.Equal(2, GameConstant.levelNo);
	}

	[Fact]
	public void Stars_GoIntoTheLevelsOwnField()
	{
		string[] stars = { "3", "2", "1", "0" };
		for (int lost = 0; lost < 4; lost++)
		{
			Play("gameScene", "set levelNo 2", "wait 0.1");
			for (int i = 0; i < lost; i++)
				Run("send HUD UpdatePenalty");
			Run("set winner true", "wait 0.1");
			// Stars are 3 minus the boxes lost, stored in level 2's second field: 0 lost gives 3,
			// 3 lost gives 0.
			Assert.Equal("0|" + stars[lost] + "|0|0|0|0|0|0|0", PlayerPrefs.GetString("starData"));
		}
	}

	[Fact]
	public void Unlock_OnlyOnAFirstClearOfTheHighestUnlockedLevel()
	{
		Play("gameScene", "pref level 3", "set levelNo 2", "wait 0.1", "set winner true", "wait 0.1");
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal("Level 2 Complete", Label("popUpLvlTxt"));
	}

	[Fact]
	public void LastLevel_ShowsGameFinishAndWrapsToLevel1()
	{
		Play("gameScene", "pref level 9", "set levelNo 9", "wait 0.1", "set winner true", "wait 0.1");
		Assert.Equal("Game Finish", Label("popUpLvlTxt"));
		Assert.Equal(1, GameConstant.levelNo);
		Assert.NotNull(Find("nextBtn"));
	}

	[Fact]
	public void PopupButtons_OpenTheStoreAndLoadTheirScenes()
	{
		// While scrPanel is hidden, this reaches the HUD's moregame object.
		Play("gameScene", "wait 0.1", "send moregame OnClick");
		Assert.Contains("Application.OpenURL market://search?q=pub:Sample+Studio", output.ToString());
		// Four losses fail the level and show the panel, so mainMenu and tryAgain can be found.
		Run("send HUD UpdatePenalty", "send HUD UpdatePenalty", "send HUD UpdatePenalty", "send HUD UpdatePenalty");
		Run("send mainMenu OnClick");
		Assert.Equal("menuPage", Application.loadedLevelName);
		Run("send tryAgain OnClick");
		Assert.Equal("loadingPage", Application.loadedLevelName);
		Play("gameScene", "wait 0.1", "set winner true", "wait 0.1", "send nextBtn OnClick");
		Assert.Equal("loadingPage", Application.loadedLevelName);
	}

	[Fact]
	public void AppPaused_StopsTheTruckAndItsSound()
	{
		Play("gameScene", "wait 0.1", "send acci OnPress true", "wait 1", "send HUD OnApplicationPause true", "wait 1");
		var stopped = Truck.position;
		Assert.False(Sound("soundAcc").isPlaying);
		Run("wait 1");
		Assert.Equal(stopped, Truck.position);
	}

	[Fact]
	public void ExitPopup_BackKeyShowsItAndItsButtonsCloseQuitAndLoadTheMenu()
	{
		// Escape is held for 5 frames, then released by a bare key.
		Play("gameScene", "wait 0.1", "key Escape", "wait 0.1", "key");
		Assert.NotNull(Find("exitPop"));
		Run("send noBtn OnClick");
		Assert.Null(Find("exitPop"));
		Run("key Escape", "wait 0.1", "key", "send exitMainMenuBtn OnClick");
		Assert.Equal("menuPage", Application.loadedLevelName);
		Run("send yesBtn OnClick");
		Assert.Contains("Application.Quit", output.ToString());
	}

	// A folder of its own for the web, holding the ad feed (none where feed is null), an image
	// and a file that is not one.
	static void Web(string feed)
	{
		var root = Path.Combine(Path.GetTempPath(), "web" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(root, "ads.test"));
		// Starts with the bytes that the WWW stub checks for a PNG, so it yields a texture;
		// text.png does not.
		File.WriteAllBytes(Path.Combine(root, "ads.test", "icon.png"), new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
		File.WriteAllText(Path.Combine(root, "ads.test", "text.png"), "not an image");
		if (feed != null)
		{
			Directory.CreateDirectory(Path.Combine(root, "www.promo-ads.example", "ads_xml"));
			File.WriteAllText(Path.Combine(root, "www.promo-ads.example", "ads_xml", "xml.php"), feed);
		}
		Environment.SetEnvironmentVariable("WWW_ROOT", root);
	}

	[Fact]
	public void PromoIcon_ShowsAGoodEntryAndOpensItsStorePage()
	{
		Web("com.good.game###http://ads.test/icon.png");
		Play("gameScene", "wait 0.1");
		Assert.NotNull(Find("img1").GetComponent<UITexture>().mainTexture);
		Run("send img1 OnClick");
		Assert.Contains("Application.OpenURL market://details?id=com.good.game", output.ToString());
	}

	[Fact]
	public void PromoIcon_IsHiddenForABadEntryOrImage()
	{
		// Each bad feed differs from the good one: no image URL, another package name, an ftp URL,
		// or a file with no image bytes.
		foreach (var feed in new[] { "com.good.game", "game###http://ads.test/icon.png", "com.good.game###ftp://ads.test/icon.png",
			"com.good.game###http://ads.test/text.png" })
		{
			Web(feed);
			Play("gameScene", "wait 0.1");
			Assert.Null(Find("img1"));
		}
	}

	[Fact]
	public void PromoIcon_MissingFeedIsLoggedAndHidesTheIcon()
	{
		Web(null);
		Play("gameScene", "wait 0.1");
		// With no feed file, the WWW stub sets error, and the output must show the "WWW Error: "
		// log line.
		Assert.Contains("WWW Error: ", output.ToString());
		Assert.Null(Find("img1"));
	}
}
