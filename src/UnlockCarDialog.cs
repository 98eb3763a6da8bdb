using UnityEngine;

// Asks "are you sure?" before a car is paid for.
public class UnlockCarDialog : Dialog {
	public event OnClickEvent UnlockCar_Yes_OnClick;
	public event OnClickEvent UnlockCar_No_OnClick;
	Texture2D texture_question = LoadTexture("Dialogs/dialog_unlock");
	
	public void OnGUI() {
		YesNo(texture_question, UnlockCar_Yes_OnClick, UnlockCar_No_OnClick);
	}
}
