using UnityEngine;

// The result panel: crashed (0), passed (1) or failed (2), with the run's time, the cash the level
// earned and its stars, shown one after another.
public class GameOverDialog : Dialog {
	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;
	public event OnClickEvent Button_Next_OnClick;
	public event OnClickEvent Audio_Star;
	Texture2D[] texture_panels = {LoadTexture("Dialogs/dialog_crashed"), LoadTexture("Dialogs/dialog_passed"), LoadTexture("Dialogs/dialog_failed")};
	Texture2D texture_star = LoadTexture("Dialogs/star");
	GUISkin button_Restart = LoadSkin("GUISkins/Dialogs/Button_Restart");
	GUISkin button_MainMenu = LoadSkin("GUISkins/Dialogs/Button_MainMenu");
	GUISkin button_Next = LoadSkin("GUISkins/Dialogs/Button_Next");
	int val;
	int stars;
	int shownStars;
	float starDelay;
	
	public void Show(int val, int stars) {
		this.val = val;
		this.stars = stars;
		shownStars = 0;
		starDelay = 0;
		Show();
	}
	
	// A star every half second until all that were earned are shown.
	public void Update() {
		starDelay += Time.deltaTime;
		if (shownStars < stars && starDelay >= 0.5f) {
			starDelay = 0;
			shownStars++;
			Audio_Star();
		}
	}
	
	public void OnGUI() {
		DrawPanel(texture_panels[val]);
		Label(220, 90, PlayerPrefs.GetString("time"));
		Label(220, 130, string.Empty + PlayerPrefs.GetInt("cash_level" + (Application.loadedLevel - 4)));
		for (int i = 0; i < shownStars; i++) {
			GUI.DrawTexture(new Rect(Utils.getX(290 + i * 70), Utils.getY(100), Utils.getX(texture_star.width), Utils.getY(texture_star.height)), texture_star);
		}
		if (Button(button_Restart, 20, 240)) Button_Restart_OnClick();
		if (Button(button_MainMenu, 150, 240)) Button_MainMenu_OnClick();
		if (val == 1 && Button(button_Next, 280, 240)) Button_Next_OnClick();
	}
}
