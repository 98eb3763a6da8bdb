using UnityEngine;

// Asks whether to leave the level for the main menu.
public class ConfirmationExitDialog : Dialog {
	public event OnClickEvent Exit_Button_Yes_OnClick;
	public event OnClickEvent Exit_Button_No_OnClick;
	Texture2D texture_question = LoadTexture("Dialogs/dialog_exit");
	
	public void OnGUI() {
		YesNo(texture_question, Exit_Button_Yes_OnClick, Exit_Button_No_OnClick);
	}
}
