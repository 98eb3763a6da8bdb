using UnityEngine;

// The game's own buttons over the level: the pause button, top right.
public class GameGUI {
	public event Dialog.OnClickEvent MainMenu_Button_Pause_OnClick;
	GUISkin button_Pause = Dialog.LoadSkin("GUISkins/Game Play/Button_Pause");
	
	public void OnGUI() {
		if (Dialog.DrawButton(button_Pause, 726, 10)) MainMenu_Button_Pause_OnClick();
	}
}
