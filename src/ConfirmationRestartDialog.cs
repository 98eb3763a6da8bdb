/*
 * Draws the restart question on each OnGUI call through Dialog.YesNo, which invokes the Yes or No
 * event whose button was pressed.
 */
using UnityEngine;

// Asks whether to restart the level.
public class ConfirmationRestartDialog : Dialog {
	public event OnClickEvent Restart_Button_Yes_OnClick;
	public event OnClickEvent Restart_Button_No_OnClick;
	Texture2D texture_question = LoadTexture("Dialogs/dialog_restart");
	
	public void OnGUI() {
		YesNo(texture_question, Restart_Button_Yes_OnClick, Restart_Button_No_OnClick);
	}
}
