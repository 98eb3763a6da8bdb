/*
 * Drives whole level scenes through Program's helpers and checks what GamePlayScript saves to
 * PlayerPrefs, draws through GUI and asks of Application. Each test starts from emptied
 * PlayerPrefs and builds its scenes with Program.Play or BuildScene, and both clear the engine's
 * objects. A press lands where the previous frame drew that button, so a Frames call often comes
 * before Press to let a newly shown dialog draw. Report sends the same SetGameOverWithCrash
 * message that GameTimer sends when time is up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each level is built and played as the example does it: frames of the stand-in's loop, presses
// where the buttons were drawn.
public class GamePlayTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before each one; DeleteAll empties
	/// only the in-memory values and leaves playerprefs.txt as it was.
	/// </summary>
	public GamePlayTests() {
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// Object.Instantiate names a clone after its source plus (Clone), and Find skips inactive
	/// objects, so this gives null until the clock's clone is active.
	/// </summary>
	static GameTimer Clock() {
		return GameObject.Find("GameTimer(Clone)").GetComponent<GameTimer>();
	}
	// As the finish line (1), a crash (0) or the clock (2) reports it.
	static void Report(int val) {
		GameObject.FindWithTag("GamePlay").SendMessage("SetGameOverWithCrash", val);
	}
	/// <summary>
	/// Star pictures are drawn under the file name of Dialogs/star, and GUI.drawn holds only the
	/// last frame's drawing.
	/// </summary>
	static int StarsShown() {
		return GUI.drawn.Count(d => d.Key == "star");
	}
	
	[Theory]
	[InlineData(4, null)]
	[InlineData(13, "x 5")]
	[InlineData(14, "x 3")]
	public void StartingALevelStartsTheSelectedCarAndTheClock(int level, string lives) {
		PlayerPrefs.SetInt("cash", 1234);
		CarController car = Program.Play(level, "bus4");
		Assert.True(car.gameStarted);
		// Find skips inactive objects, so null means bus1 was deactivated or removed once bus4 was
		// chosen.
		Assert.Null(GameObject.Find("bus1"));
		Program.Frames(3);
		// Frames(3) runs twelve frames of 0.25 s, and GetElapsedTime truncates any fraction.
		Assert.Equal(3, Clock().GetElapsedTime());
		Assert.True(Program.Shows("1234") && Program.Shows("0"));
		Assert.Equal(lives, GUI.drawn.Select(d => d.Key).FirstOrDefault(k => k.StartsWith("x ")));
	}
	
	/// <summary>
	/// The first part builds level 9 without Play, so the intro has not finished when Pause is
	/// pressed and no pause panel appears; Play then rebuilds the scene. Sixty paused seconds leave
	/// both the clock and the coin box untouched, although an unpaused box hides by 40 s.
	/// </summary>
	[Fact]
	public void PauseStopsTheCarTheClockAndTheCoinTimerUntilResume() {
		PlayerPrefs.SetString("selected_car", "bus2");
		Program.BuildScene(9);
		Program.Frames(Program.Step);
		Program.Press("Button_Pause");
		Assert.False(Program.Shows("dialog_pause"));
		
		CarController car = Program.Play(9, "bus2");
		Program.Press("Button_Pause");
		Assert.True(car.paused && Program.Shows("dialog_pause"));
		int time = Clock().GetElapsedTime();
		Program.Frames(60);
		Assert.Equal(time, Clock().GetElapsedTime());
		Assert.NotNull(GameObject.Find("Coin"));
		Program.Press("Button_Resume");
		Assert.False(car.paused);
		Program.Frames(2);
		Assert.Equal(time + 2, Clock().GetElapsedTime());
		// A key set with PressKey counts only for the next frame, and Escape pauses just as the
		// button does.
		Input.PressKey(KeyCode.Escape);
		Program.Frames(Program.Step);
		Assert.True(car.paused && Program.Shows("dialog_pause"));
	}
	
	[Fact]
	public void RestartAsksFirstMidRunAndAtOnceAfterTheGameIsOver() {
		Program.Play(4, "bus1");
		Program.Press("Button_Pause");
		Program.Press("Button_Restart");
		Assert.True(Program.Shows("dialog_restart"));
		Program.Press("Button_No");
		Program.Frames(Program.Step);
		Assert.True(Program.Shows("dialog_pause"));
		Program.Press("Button_Restart");
		Program.Press("Button_Yes");
		Assert.Equal(4, Application.levelAsked);
		
		Program.Play(4, "bus1");
		Report(1);
		Program.Frames(Program.Step);
		Program.Press("Button_Restart");
		Assert.Equal(4, Application.levelAsked);
	}
	
	[Fact]
	public void MainMenuAsksFirstMidRunAndAtOnceAfterTheGameIsOver() {
		Program.Play(4, "bus1");
		Program.Press("Button_Pause");
		Program.Press("Button_MainMenu");
		Program.Press("Button_No");
		Program.Frames(Program.Step);
		Program.Press("Button_MainMenu");
		Program.Press("Button_Yes");
		Assert.Equal(0, Application.levelAsked);
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
		Assert.Equal(2, PlayerPrefs.GetInt("ad_flag"));
		
		PlayerPrefs.SetInt("rateus", -1);
		Program.Play(4, "bus1");
		Report(1);
		Program.Frames(Program.Step);
		Program.Press("Button_MainMenu");
		Assert.Equal(0, Application.levelAsked);
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
	}
	
	// Loaded level 4: 3 stars up to 4 x 15 = 60 s, 2 up to 60 + (120 - 60) / 2 = 90 s, then 1.
	[Theory]
	[InlineData(60, 3)]
	[InlineData(61, 2)]
	[InlineData(90, 2)]
	[InlineData(91, 1)]
	public void FinishingALevelGivesStarsByTime(int seconds, int stars) {
		Program.Play(4, "bus1");
		Program.Frames(seconds);
		Report(1);
		Assert.Equal(stars, PlayerPrefs.GetInt("level_star0"));
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.Equal(seconds, PlayerPrefs.GetInt("time_level0"));
		Program.Frames(2);
		Assert.Equal(stars, StarsShown());
	}
	
	[Fact]
	public void FinishingALevelSavesItsRewardAndNextAsksForTheNextLevel() {
		PlayerPrefs.SetInt("cash", 500);
		PlayerPrefs.SetInt("levels", 9);
		PlayerPrefs.SetInt("time_level0", 80);
		PlayerPrefs.SetInt("level_star0", 3);
		// The 70 s run beats the saved 80 s, so the time is replaced; its 2 stars stay below the
		// saved 3, and levels 9 stays as well. Cash becomes 500 + 340 = 840.
		Program.Play(4, "bus1");
		Program.Frames(70);
		Report(1);
		// (4 - 3) x 100 + (30 - 70) / 60 x 100, times 10
		Assert.Equal(340, PlayerPrefs.GetInt("cash_level0"));
		Assert.Equal(840, PlayerPrefs.GetInt("cash"));
		Assert.Equal(9, PlayerPrefs.GetInt("levels"));
		Assert.Equal(70, PlayerPrefs.GetInt("time_level0"));
		Assert.Equal(3, PlayerPrefs.GetInt("level_star0"));
		// The two stars this run earned appear one per half second, even though 3 stays saved.
		Program.Frames(0.5f);
		Assert.Equal(1, StarsShown());
		Program.Frames(0.5f);
		Assert.Equal(2, StarsShown());
		Program.Press("Button_Next");
		Assert.Equal(5, Application.levelAsked);
	}
	
	[Fact]
	public void ACrashCostsALifeFromLevel9AndEndsTheGameWithNoneLeft() {
		CarController car = Program.Play(8, "bus3");
		Report(0);
		Program.Frames(1);
		Assert.False(car.paused || GamePlayScript.isGameOver);
		
		PlayerPrefs.SetInt("cash_level10", 999);
		car = Program.Play(14, "bus4");
		Report(0);
		Program.Frames(Program.Step);
		Assert.True(Program.Shows("x 2") && !GamePlayScript.isGameOver);
		Report(0);
		Report(0);
		Program.Frames(2);
		Assert.True(car.paused && GamePlayScript.isGameOver && Program.Shows("dialog_crashed"));
		Assert.Equal(0, StarsShown());
		Assert.Equal(0, PlayerPrefs.GetInt("cash_level10"));
	}
	
	[Fact]
	public void TheRunFailsWhenTheClockPassesFourTimesTheWorstTime() {
		PlayerPrefs.SetInt("cash_level0", 999);
		CarController car = Program.Play(4, "bus1");
		Program.Frames(119);
		Assert.False(Program.Shows("dialog_failed"));
		Program.Frames(2);
		Assert.True(car.paused && Program.Shows("dialog_failed"));
		Assert.Equal(0, PlayerPrefs.GetInt("cash_level0"));
		Assert.Equal(0, StarsShown());
		
		Program.Play(4, "bus1");
		Report(1);
		Program.Frames(150);
		Assert.True(Program.Shows("dialog_passed"));
		Assert.NotEqual(0, PlayerPrefs.GetInt("cash_level0"));
	}
	
	// Loaded level 9: 3 stars up to 72 s, 2 up to 96 s, then 1.
	[Theory]
	[InlineData(10, 300)]
	[InlineData(80, 200)]
	[InlineData(100, 100)]
	public void ATappedCoinBoxGivesCoinsByStars(int seconds, int coins) {
		// BuildScene places the coin box at (100, 240) from level 9 on, with an 80 px box spanning
		// 60 to 140 and 200 to 280, so this tap claims it. The cases expect 100 coins per star,
		// with the boundaries at 72 and 96 s.
		Program.Play(9, "bus2");
		Program.Tap(100, 240);
		Assert.Null(GameObject.Find("Coin"));
		Program.Frames(seconds);
		Assert.True(Program.Shows("1"));
		Report(1);
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
	}
	
	[Fact]
	public void AnUnclaimedCoinBoxHidesWhenItsTimeIsUpAndAFullOneFromTheStart() {
		// The unclaimed box is still there at 30 s and gone by 40 s. With box_level5 (level 9
		// minus 4) set to 3, a fresh scene hides the box after one frame.
		Program.Play(9, "bus2");
		Program.Frames(30);
		Assert.NotNull(GameObject.Find("Coin"));
		Program.Frames(10);
		Assert.Null(GameObject.Find("Coin"));
		
		PlayerPrefs.SetInt("box_level5", 3);
		Program.BuildScene(9);
		Program.Frames(Program.Step);
		Assert.Null(GameObject.Find("Coin"));
	}
	
	[Fact]
	public void TheMusicButtonsStopAndPlayTheMusic() {
		Program.Play(4, "bus1");
		AudioSource music = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// Music Off and Music On share the point (40, 40), and Raycast skips inactive objects, so
		// each tap hits whichever one is active and the two taps alternate.
		Program.Tap(40, 40);
		Assert.False(music.isPlaying);
		Assert.NotNull(GameObject.Find("Music On"));
		Program.Tap(40, 40);
		Assert.True(music.isPlaying);
		Assert.NotNull(GameObject.Find("Music Off"));
		
		// A camera with an audio source of its own: the music is not played there, so off stops it.
		PlayerPrefs.SetString("selected_car", "bus1");
		AudioSource own = Program.BuildScene(4).gameObject.AddComponent<AudioSource>();
		Program.Frames(Program.Step);
		Program.Tap(40, 40);
		Assert.False(own.isPlaying);
	}
	
	[Fact]
	public void NextOffersACarTheSavedCashAndCoinsPayFor() {
		// With no saved cash or coins, Next asks for level 5 at once.
		Program.Play(4, "bus1");
		Report(1);
		Program.Frames(Program.Step);
		Program.Press("Button_Next");
		Assert.Equal(5, Application.levelAsked);
		
		PlayerPrefs.SetInt("cash", 2500);
		PlayerPrefs.SetInt("coins", 150);
		Program.Play(4, "bus1");
		Report(1);
		// This is read after Report because the run's reward is added to the saved cash then; 2500
		// alone would not cover bus2's 3000. Paying takes 100 of the 150 coins.
		int cash = PlayerPrefs.GetInt("cash");
		Program.Frames(Program.Step);
		Program.Press("Button_Next");
		Assert.True(Program.Shows("dialog_can_unlock") && Program.Shows("bus2"));
		Program.Press("Button_UnlockIt");
		Program.Frames(Program.Step);
		Program.Press("Button_Yes");
		Assert.Equal(cash - 3000, PlayerPrefs.GetInt("cash"));
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("car2"));
		Program.Frames(Program.Step);
		Program.Press("Button_UseIt");
		Assert.Equal("bus2", PlayerPrefs.GetString("selected_car"));
		Assert.Equal(5, Application.levelAsked);
	}
	
	[Fact]
	public void TheCarHintStopsTheIntroUntilOk() {
		PlayerPrefs.SetString("selected_car", "bus1");
		Program.BuildScene(9);
		Program.Frames(10);
		CarController car = GameObject.Find("bus1").GetComponent<CarController>();
		Assert.False(car.gameStarted);
		Assert.True(Program.Shows("dialog_can_hint") && Program.Shows("bus2"));
		Program.Press("Button_Ok");
		Program.Frames(5);
		Assert.True(car.gameStarted);
	}
	
	// The life bonus counts from level index 5 on: 25, 50, then 100 for 3 lives or more.
	[Theory]
	[InlineData(8, 0, 5500 + 400)]
	[InlineData(9, 0, 7000 + 400)]
	[InlineData(14, 2, 11580 + 400)]
	public void TheScoreAddsTheLevelTheTimeTheCarAndTheLives(int level, int crashes, int cash) {
		// bus4's carscore in CarSelectionSceneScript is 40, and every case runs 30 s, so only the
		// level and the crashes differ between the expected sums.
		PlayerPrefs.SetInt("carscore", 40);
		Program.Play(level, "bus4");
		Program.Frames(30);
		for (int i = 0; i < crashes; i++) Report(0);
		Report(1);
		Assert.Equal(cash, PlayerPrefs.GetInt("cash_level" + (level - 4)));
	}
	
	[Fact]
	public void CheckCarUnlockOffersTheFirstCarNotOwnedThatBothPricesCover() {
		PlayerPrefs.SetInt("car1", 1);
		Assert.Equal("bus2", CarSelectionSceneScript.checkCarUnlock(3000, 100));
		Assert.Equal(2, PlayerPrefs.GetInt("checkCarUnlock_car"));
		PlayerPrefs.SetInt("car2", 1);
		Assert.Equal("bus3", CarSelectionSceneScript.checkCarUnlock(8000, 300));
		Assert.Equal(300, PlayerPrefs.GetInt("checkCarUnlock_Coins"));
		Assert.Equal(string.Empty, CarSelectionSceneScript.checkCarUnlock(8000, 299));
		Assert.Equal(string.Empty, CarSelectionSceneScript.checkCarUnlock(7999, 300));
	}
}
