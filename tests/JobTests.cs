// One test a job of ../shared/jobs.md, played through the example's commands, then the rules the jobs
// rest on. The stand-in engine keeps static state, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		Console.SetOut(output);
		Example.Begin();
	}

	static void Do(params string[] lines) => Array.ForEach(lines, Example.Do);
	static GameObject Find(string name) => GameObject.Find(name);
	static string Label(string name) => Find(name).GetComponent<UILabel>().text;
	static string Active => string.Join(" ", new[] { "SelectCarObject", "LockedCarObject", "BtnVungle", "BtnLogin" }.Where(n => Find(n)));
	static GameObject Car => GameObject.FindGameObjectWithTag("car");
	static MobileCarController Controller => Car.GetComponent<MobileCarController>();
	static float Wheel => Find("SteeringWheel").GetComponent<SteeringWheelController>().GetAngle();
	int Count(string start) => output.ToString().Split('\n').Count(l => l.StartsWith(start));

	// Picks the level on the level select screen, steps to the car and selects it.
	static void Play(string level, int car = 0)
	{
		PlayerPrefs.SetString("facebookcar" + car, "true");
		Do("load " + level, "run 1");
		for (var i = 0; i < car; i++)
			Do("click SelectCar BtnNextCar");
		Do("click SelectCar BtnSelectCar", "run 2");
	}

	// Gas for 2 s, rolls, then brakes to a stop: 20 m ahead with 60 frames of rolling.
	static void Drive(int rollFrames) => Do("press Gas Pad down", "run 120", "press Gas Pad up", $"run {rollFrames}", "press Brake Pad down", "run 60");

	[Fact]
	public void BrowsingCars_WrapsAtBothEndsAndShowsTheLock()
	{
		PlayerPrefs.SetString("facebookcar1", "false");
		PlayerPrefs.SetString("facebookcar2", "true");
		Do("load Level 1", "run 1");
		var car = Find("Car0(Clone)");
		var turn = car.transform.rotation;
		Do("run 10");
		Assert.NotEqual(turn, car.transform.rotation);
		Do("click SelectCar BtnPrevCar");
		Assert.True(Find("Car2(Clone)") && !car);
		Assert.Equal("SelectCarObject BtnVungle BtnLogin", Active);
		Do("click SelectCar BtnNextCar");
		Assert.True(Find("Car0(Clone)"));
		Do("click SelectCar BtnNextCar");
		Assert.True(Find("Car1(Clone)"));
		Assert.Equal("LockedCarObject BtnVungle", Active);
	}

	[Fact]
	public void WatchingTheVideo_UnlocksTheCarShownForGood()
	{
		PlayerPrefs.SetString("facebookcar1", "false");
		Do("load Level 1", "run 1", "click SelectCar BtnNextCar", "click SelectCar BtnWatchAd", "click SelectCar BtnNextCar", "click SelectCar BtnPrevCar");
		Assert.True(Find("Car1(Clone)") && Find("SelectCarObject") && !Find("LockedCarObject"));
	}

	[Fact]
	public void SelectingACar_StoresItAndLoadsTheLevel()
	{
		Play("Level 2", 1);
		Assert.Equal(1, Count("ads: interstitial"));
		Assert.Equal(1, PlayerPrefs.GetInt("selectedCar"));
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void TheChosenCar_SpawnsTurnedAndIsFollowed()
	{
		Play("Level 2", 2);
		Assert.Equal("Car2(Clone)", Car.name);
		Assert.Equal(new Vector3(0, 0, 0), Car.transform.position);
		Assert.Equal(1, (Car.transform.rotation * new Vector3(0, 0, 1)).x, 3);
		Assert.Equal(Car.transform, Camera.main.GetComponent<CarCameras>().target);
		Assert.Equal(CarDynamics.Controller.mobile, Car.GetComponent<CarDynamics>().controller);
	}

	[Fact]
	public void ThePads_GiveFullThrottleOrBrakeWhileHeld()
	{
		Play("Level 1");
		Do("press Gas Pad down", "run 30");
		Assert.Equal((1f, 0f), (Controller.throttle, Controller.brake));
		Assert.True(Car.transform.position.z > 0.4f);
		Do("press Gas Pad up", "press Brake Pad down", "run 30");
		Assert.Equal((0f, 1f), (Controller.throttle, Controller.brake));
		Assert.Equal(0, Car.rigidbody.velocity.magnitude);
	}

	[Fact]
	public void TheWheel_TurnsWithTheFingerAndSteers()
	{
		Play("Level 1");
		Do("touch 0 began 409 600", "run 1", "touch 0 moved 600 409", "run 1");
		Assert.Equal(90, Wheel, 1);
		Assert.Equal(90f / 500, Controller.steering, 3);
		Assert.Equal(90, MathF.Atan2(GUI.drawnMatrix.M12, GUI.drawnMatrix.M11) / Mathf.Deg2Rad, 1);
	}

	[Fact]
	public void TheWheel_StopsAtItsMaximumAndComesBackToCentre()
	{
		Play("Level 1");
		Do("touch 0 began 409 600", "run 1");
		for (var i = 0; i < 3; i++)
			Do("touch 0 moved 602 602", "run 1", "touch 0 moved 602 216", "run 1", "touch 0 moved 216 216", "run 1", "touch 0 moved 216 602", "run 1");
		Assert.Equal(500, Wheel);
		Assert.Equal(1, Controller.steering);
		Do("touch 0 ended 216 602", "run 61");
		Assert.Equal(300, Wheel, 0);
		Do("run 100");
		Assert.Equal(0, Wheel);
	}

	[Fact]
	public void TheWheels_SitOnTheGroundAndRoll()
	{
		Play("Level 1");
		var mesh = Find("Wheel").transform;
		var collider = mesh.GetComponent<Wheels>().wCollider;
		var turn = mesh.rotation;
		Do("press Gas Pad down", "run 30");
		Assert.Equal(0.35f, mesh.position.y, 3);
		Assert.Equal(collider.transform.position.z, mesh.position.z, 0.1f);
		Assert.True(collider.rpm > 0);
		Assert.NotEqual(turn, mesh.rotation);
	}

	[Fact]
	public void ParkingInTheSpot_CompletesTheLevelAndLoadsTheNext()
	{
		MadLevelProfile.SetCompleted("Level 1", false);
		Play("Level 1");
		Drive(60);
		Do("run 3");
		Assert.True(Find("ParkingYes").GetComponent<UISprite>().enabled);
		Assert.Equal("Congratulations!", Label("LblMessage"));
		Assert.Equal(Color.green, Find("LblMessage").GetComponent<UILabel>().color);
		Assert.True(MadLevelProfile.IsCompleted("Level 1"));
		Do("press Brake Pad up", "press Gas Pad down", "run 60");
		Assert.Equal(0, Car.rigidbody.velocity.magnitude);
		Assert.Equal((1, 2), (Count("sound: success"), Count("ads: interstitial")));
		Do("run 70");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void TooFewSensorsInTheSpotOrTooFast_IsNotParked()
	{
		Play("Level 1");
		Drive(30);
		Do("run 3");
		Assert.False(Find("Game").GetComponent<Game>().carParked);
		Do("press Brake Pad up", "press Gas Pad down", "run 85");
		Assert.Equal(20, Car.transform.position.z, 0.5f);
		Assert.False(Find("Game").GetComponent<Game>().carParked);
	}

	[Fact]
	public void HittingAnObstacle_CrashesAndRestartsTheLevel()
	{
		Play("Level 1");
		Do("hit tree", "run 1");
		Assert.Equal("", Label("LblMessage"));
		Do("hit cone", "hit wall", "run 1");
		Assert.Equal("Crashed! Try Again.", Label("LblMessage"));
		var game = Find("Game");
		Do("run 125");
		Assert.False(game);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal((1, 2), (Count("sound: gameover"), Count("ads: interstitial")));
	}

	[Fact]
	public void ACrashWinsOverAPark_AndAHitAfterParkingIsNoCrash()
	{
		MadLevelProfile.SetCompleted("Level 1", false);
		Play("Level 1");
		Drive(60);
		Do("hit cone", "run 3");
		Assert.True(Find("Game").GetComponent<Game>().carParked);
		Assert.Equal("Crashed! Try Again.", Label("LblMessage"));
		Assert.False(MadLevelProfile.IsCompleted("Level 1"));
		Do("run 125");
		Assert.Equal("Level1", Application.loadedLevelName);
		Do("run 1");
		Drive(60);
		Do("run 3", "hit cone", "run 1");
		Assert.Equal("Congratulations!", Label("LblMessage"));
		Assert.Equal((1, 1), (Count("sound: gameover"), Count("sound: success")));
	}

	[Fact]
	public void RunningOutOfTime_ShowsItAndRestartsOnce()
	{
		Play("Level 1");
		Find("Game").GetComponent<Game>().timeLeft = 1.5f;
		Do("run 31");
		Assert.Equal("00:01", Label("LblTime"));
		Do("run 61");
		Assert.Equal(("00:00", "Out Of Time! Try Again."), (Label("LblTime"), Label("LblMessage")));
		Do("run 125");
		Assert.Equal(2, Count("ads: interstitial"));
		Assert.Equal(("00:59", ""), (Label("LblTime"), Label("LblMessage")));
		Find("Game").GetComponent<Game>().timeLeft = 3.5f;
		Drive(60);
		Do("run 3");
		Assert.Equal("Out Of Time! Try Again.", Label("LblMessage"));
	}

	[Fact]
	public void TheClock_ShowsMinutesAndSecondsWithTwoDigits()
	{
		Play("Level 1");
		var game = Find("Game").GetComponent<Game>();
		game.timeLeft = 65.5f;
		Do("run 1");
		Assert.Equal("01:05", Label("LblTime"));
		game.timeLeft = 605.5f;
		Do("run 1");
		Assert.Equal("10:05", Label("LblTime"));
	}

	[Fact]
	public void KeyR_RestartsTheLevel_AndF1FlipsHelp()
	{
		Play("Level 1");
		var game = Find("Game").GetComponent<Game>();
		var help = typeof(Game).GetField("help", BindingFlags.Instance | BindingFlags.NonPublic);
		Do("key F1", "run 1");
		Assert.True((bool)help.GetValue(game));
		Do("key F1", "run 1");
		Assert.False((bool)help.GetValue(game));
		Do("key R", "run 1");
		Assert.False(game);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void MenuButtons_PauseResumeAndLoad()
	{
		Play("Level 1");
		var panel = GameObject.FindGameObjectWithTag("wGamePause").transform;
		Do("click Menu GamePause", "run 60");
		Assert.Equal((0f, new Vector3(0, 0, 0), "00:59"), (Time.timeScale, panel.position, Label("LblTime")));
		Do("click Menu GameResume", "run 60");
		Assert.Equal((1f, new Vector3(0, 800, 0), "00:58"), (Time.timeScale, panel.position, Label("LblTime")));
		var game = Find("Game");
		Do("click Menu LevelRetry");
		Assert.True(!game && Find("Game"));
		Do("run 1", "click Menu LevelNext");
		Assert.Equal(("CarSelect", "2"), (Application.loadedLevelName, MadLevel.arguments));
		Do("run 1", "click SelectCar BtnSelectCar", "run 1", "click Menu CarSelectScreen");
		Assert.Equal(("CarSelect", "2"), (Application.loadedLevelName, MadLevel.arguments));
		Do("click SelectCar BtnSelectCar", "run 1", "click Menu MainMenu", "run 1", "click Menu GameExit");
		Assert.Equal("Level Select", Application.loadedLevelName);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void AfterTheLastLevel_ParkingAndLevelNextGoToLevelSelect()
	{
		Play("Level 2");
		Drive(135);
		Do("run 130");
		Assert.Equal("Level Select", Application.loadedLevelName);
		Play("Level 2");
		Do("click Menu LevelNext");
		Assert.Equal("Level Select", Application.loadedLevelName);
	}

	[Fact]
	public void AMenuWithoutAPausePanel_StartsAndWorks()
	{
		Do("run 1");
		Assert.DoesNotContain("ButtonScripts.Start", output.ToString());
		Do("click Menu CarSelectScreen");
		Assert.Equal("CarSelect", Application.loadedLevelName);
	}
}
