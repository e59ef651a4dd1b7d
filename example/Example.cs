// The engine's part, since no engine runs here: builds each scene's objects in code, runs the frames
// and hands in the touches, presses, keys and collisions typed on standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Linq;
using MadLevelManager;
using UnityEngine;

public static class Example
{
	public static void Main()
	{
		Begin();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Do(line);
	}

	// Starts the game afresh: the scenes in build order, then scene 0.
	public static void Begin()
	{
		(Time.timeScale, Application.quitRequested) = (1, false);
		Application.scenes = new List<(string, Action)> { ("Level Select", LevelSelect), ("Level1", () => Level(0, 20, 60)), ("Level2", () => Level(90, 30, 90)), ("CarSelect", CarSelect) };
		Application.LoadLevel(0);
	}

	public static void Do(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var target = string.Join(" ", w.Skip(1).SkipLast(1));
		try
		{
			switch (w.FirstOrDefault())
			{
				case null: break;
				case "load": MadLevel.LoadLevelByName(string.Join(" ", w.Skip(1))); break;
				case "click": Find(target).SendMessage(w[^1]); break;
				case "press": Find(target).SendMessage("OnPress", w[^1] == "down"); break;
				case "touch":
					var finger = int.Parse(w[1]);
					Input.touches = Input.touches.Where(t => t.fingerId != finger).Append(new Touch(finger, Enum.Parse<TouchPhase>(w[2], true), new Vector2(float.Parse(w[3]), float.Parse(w[4])))).ToArray();
					break;
				case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1], true)); break;
				case "hit":
					var car = GameObject.FindGameObjectWithTag("car") ?? throw new Exception("no car in this scene");
					car.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(w[1]) { tag = w[1] } });
					break;
				case "run":
					for (var i = int.Parse(w[1]); i > 0; i--)
						Application.Frame(w.Length > 2 ? float.Parse(w[2]) : 1 / 60f);
					Print();
					break;
				default: throw new Exception("unknown command");
			}
		}
		catch (Exception e)
		{
			Console.WriteLine($"cannot do \"{line}\": {e.Message}");
		}
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no object named " + name);
	static T Get<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();
	static string Shown(params string[] names) => string.Join(" ", names.Where(n => GameObject.Find(n)));

	static void Print()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		if (Get<UILabel>("LblMessage") is UILabel message)
			Console.WriteLine($"  time {Get<UILabel>("LblTime").text}, message \"{message.text}\" {message.color}, shows {(Get<UISprite>("ParkingYes").enabled ? "ParkingYes" : "ParkingNo")}");
		var car = Enumerable.Range(0, 3).Select(i => GameObject.Find($"Car{i}(Clone)")).FirstOrDefault(g => g);
		if (car?.GetComponent<MobileCarController>() is MobileCarController c)
		{
			var forward = car.transform.rotation * new Vector3(0, 0, 1);
			var m = GUI.drawnMatrix;
			Console.WriteLine($"  car {car.name} at {car.transform.position} heading {MathF.Atan2(forward.x, forward.z) / Mathf.Deg2Rad:F1} speed {car.rigidbody.velocity.magnitude:F2}");
			Console.WriteLine($"  throttle {c.throttle} brake {c.brake} steering {c.steering:F2} gear {car.GetComponent<Drivetrain>().gear}, wheel drawn at {MathF.Atan2(m.M12, m.M11) / Mathf.Deg2Rad:F1}, wheel mesh at {GameObject.Find("Wheel").transform.position}");
			Console.WriteLine($"  pause panel at {GameObject.FindGameObjectWithTag("wGamePause").transform.position}, timeScale {Time.timeScale}");
		}
		else if (car)
			Console.WriteLine($"  car shown {car.name}, active: {Shown("SelectCarObject", "LockedCarObject", "BtnVungle", "BtnLogin")}");
		Console.WriteLine($"  selectedCar {PlayerPrefs.GetInt("selectedCar")}, completed: {string.Join(", ", MadLevel.levels.Where(l => MadLevelProfile.IsCompleted(l[0])).Select(l => l[0]))}");
	}

	static void LevelSelect()
	{
		new GameObject("UI Root");
		new GameObject("Menu").AddComponent<ButtonScripts>();
	}

	static void CarSelect()
	{
		new GameObject("UI Root");
		var select = new GameObject("SelectCar").AddComponent<SelectCar>();
		select.Cars = new[] { Prefab("Car0"), Prefab("Car1"), Prefab("Car2") };
		select.CarPlatform = new GameObject("CarPlatform").transform;
		select.LockedCarObject = new GameObject("LockedCarObject");
		select.SelectCarObject = new GameObject("SelectCarObject");
		select.BtnLogin = new GameObject("BtnLogin");
		select.BtnVungle = new GameObject("BtnVungle");
	}

	// A level: the car spawns at the origin turned carRotate degrees, the spot lies straight ahead.
	static void Level(float carRotate, float spotDistance, float timeLeft)
	{
		new GameObject("UI Root");
		new GameObject("ParkingNo").AddComponent<UISprite>();
		new GameObject("ParkingYes").AddComponent<UISprite>();
		new GameObject("LblTime").AddComponent<UILabel>();
		new GameObject("LblMessage").AddComponent<UILabel>();
		var game = new GameObject("Game") { tag = "game" }.AddComponent<Game>();
		(game.timeLeft, game.timerDelay) = (timeLeft, 2);
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<CarCameras>();
		new GameObject("SteeringWheel").AddComponent<SteeringWheelController>().wheelTexture = new Texture2D(256, 256);
		new GameObject("Gas Pad").AddComponent<Press>();
		new GameObject("Brake Pad").AddComponent<Press>();
		var pause = new GameObject("PausePanel") { tag = "wGamePause" }.AddComponent<TweenPosition>();
		pause.from = pause.transform.localPosition = new Vector3(0, 800, 0);
		pause.duration = 0.5f;
		new GameObject("Menu").AddComponent<ButtonScripts>();
		var spot = new GameObject("ParkingSpot");
		spot.transform.position = Quaternion.Euler(0, carRotate, 0) * new Vector3(0, 0, spotDistance);
		spot.AddComponent<Collider>().size = new Vector3(6, 2, 6);
		spot.AddComponent<CarParkingSpot>();
		var loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
		loader.Cars = new[] { CarPrefab(0), CarPrefab(1), CarPrefab(2) };
		loader.carInstantiatePoint = new GameObject("Spawn").transform;
		loader.carRotate = carRotate;
		loader.controller = CarDynamics.Controller.mobile;
	}

	static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	static GameObject CarPrefab(int n)
	{
		var car = Prefab("Car" + n);
		car.tag = "car";
		car.AddComponent<Rigidbody>();
		car.AddComponent<Drivetrain>();
		car.AddComponent<CarDynamics>();
		car.AddComponent<MobileCarController>();
		car.AddComponent<Car>();
		foreach (var (x, z) in new[] { (-0.8f, -1.8f), (0.8f, -1.8f), (-0.8f, 1.8f), (0.8f, 1.8f) })
		{
			Child(car, "Sensor", x, 0.5f, z).tag = "carsensor";
			var collider = Child(car, "WheelCollider", x, 0.5f, z * 0.8f).AddComponent<WheelCollider>();
			(collider.radius, collider.suspensionDistance) = (0.35f, 0.2f);
			Child(car, "Wheel", x, 0.35f, z * 0.8f).AddComponent<Wheels>().wCollider = collider;
		}
		return car;
	}

	static GameObject Child(GameObject parent, string name, float x, float y, float z)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, z);
		return child;
	}
}
