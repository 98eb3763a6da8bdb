// The start: plays the host's part, as the engine would with a level's scene. It builds the scene's
// objects the way GamePlayScript looks them up, runs frames and presses where buttons were drawn.
// Arguments: LEVEL (loaded level 4 to 23) CAR (bus1 to bus5) SECONDS (the drive to the finish).
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public const float Step = 0.25f;
	
	public static void Main(string[] args) {
		int level = int.Parse(args[0]);
		Play(level, args[1]);
		Frames(int.Parse(args[2]));
		// The finish line's report.
		GameObject.FindWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
		Frames(2);
		Console.WriteLine("Screen: " + ScreenShows());
		Console.WriteLine("Saved: stars " + PlayerPrefs.GetInt("level_star" + (level - 4)) + ", cash " + PlayerPrefs.GetInt("cash")
			+ ", time " + PlayerPrefs.GetString("time") + ", levels " + PlayerPrefs.GetInt("levels"));
		Press("Button_Next");
		Console.WriteLine("Level asked for: " + Application.levelAsked + "; screen: " + ScreenShows());
	}
	
	// Saves the car as the car-selection scene does, builds the level and runs its intro until the run
	// starts, pressing the car hint's OK if it is shown.
	public static CarController Play(int level, string car) {
		PlayerPrefs.SetString("selected_car", car);
		BuildScene(level);
		CarController controller = GameObject.Find(car).GetComponent<CarController>();
		for (int i = 0; i < 100 && !controller.gameStarted; i++) {
			if (Shows("Button_Ok")) Press("Button_Ok");
			else Frames(Step);
		}
		return controller;
	}
	
	public static GamePlayScript BuildScene(int level) {
		Engine.Clear();
		Application.loadedLevel = level;
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<SmoothFollow>();
		Camera hcam = camera.AddComponent<Camera>();
		GamePlayScript game = camera.AddComponent<GamePlayScript>();
		game.hcam = hcam;
		new GameObject("Label").AddComponent<GUITexture>();
		for (int i = 1; i <= 5; i++) {
			GameObject car = new GameObject("bus" + i);
			car.tag = "Cars";
			car.AddComponent<CarController>();
			car.AddComponent<Rotation>();
		}
		if (level >= 9) {
			GameObject coin = Box("Coin", 100, 240);
			coin.tag = "Coin";
			coin.AddComponent<CoinScript>();
		}
		game.musicButtonOff = Box("Music Off", 40, 40);
		game.musicButtonOn = Box("Music On", 40, 40);
		game.musicButtonOn.SetActive(false);
		game.loading = new GameObject("Loading");
		return game;
	}
	// An object with a box collider, at a screen point (y from the bottom).
	static GameObject Box(string name, float x, float y) {
		GameObject box = new GameObject(name);
		box.transform.position = new Vector3(x, y, 0);
		box.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		return box;
	}
	
	public static void Frames(float seconds) {
		for (float t = 0; t < seconds; t += Step) Engine.Frame(Step);
	}
	public static void Tap(float x, float y) {
		Input.Press(x, y);
		Engine.Frame(Step);
	}
	public static bool Shows(string what) {
		return GUI.drawn.Any(d => d.Key == what);
	}
	// Presses the middle of what the last frame drew under that name.
	public static void Press(string what) {
		Rect r = GUI.drawn.Last(d => d.Key == what).Value;
		Tap(r.x + r.width / 2, Screen.height - r.y - r.height / 2);
	}
	public static string ScreenShows() {
		return string.Join(", ", GUI.drawn.Select(d => d.Key));
	}
}
