/*
 * Draws the pause panel centred on the 800 x 480 layout, with Resume, Restart and Main menu
 * stacked at panel offsets 60, 140 and 220. A press invokes that button's event, so each event
 * needs a subscriber before the dialog is drawn.
 */
using UnityEngine;

// The pause panel: Resume, Restart and Main menu.
public class GamePauseDialog : Dialog {
	public event OnClickEvent Button_Resume_OnClick;
	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;
	Texture2D texture_panel = LoadTexture("Dialogs/dialog_pause");
	GUISkin button_Resume = LoadSkin("GUISkins/Dialogs/Button_Resume");
	GUISkin button_Restart = LoadSkin("GUISkins/Dialogs/Button_Restart");
	GUISkin button_MainMenu = LoadSkin("GUISkins/Dialogs/Button_MainMenu");
	
	public void OnGUI() {
		DrawPanel(texture_panel);
		if (Button(button_Resume, 90, 60)) Button_Resume_OnClick();
		if (Button(button_Restart, 90, 140)) Button_Restart_OnClick();
		if (Button(button_MainMenu, 90, 220)) Button_MainMenu_OnClick();
	}
}
