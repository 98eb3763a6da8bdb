using UnityEngine;

// What the game's dialogs share: shown or hidden, a panel picture centred on the 800 x 480 layout,
// and buttons and labels placed on that panel.
public class Dialog {
	public delegate void OnClickEvent();
	public bool isShown;
	float panelX, panelY;
	static GUISkin button_Yes = LoadSkin("GUISkins/Dialogs/Button_Yes");
	static GUISkin button_No = LoadSkin("GUISkins/Dialogs/Button_No");
	
	public void Show() {
		isShown = true;
	}
	public void Hide() {
		isShown = false;
	}
	
	public static Texture2D LoadTexture(string path) {
		return (Texture2D) Resources.Load(path, typeof(Texture2D));
	}
	public static GUISkin LoadSkin(string path) {
		return (GUISkin) Resources.Load(path, typeof(GUISkin));
	}
	// Draws a button with its skin's picture at (x, y) of the 800 x 480 layout; true when it is pressed.
	public static bool DrawButton(GUISkin skin, float x, float y) {
		Texture2D picture = skin.button.normal.background;
		GUI.skin = skin;
		return GUI.Button(new Rect(Utils.getX(x), Utils.getY(y), Utils.getX(picture.width), Utils.getY(picture.height)), string.Empty);
	}
	
	protected void DrawPanel(Texture2D panel) {
		panelX = (800 - panel.width) / 2;
		panelY = (480 - panel.height) / 2;
		GUI.DrawTexture(new Rect(Utils.getX(panelX), Utils.getY(panelY), Utils.getX(panel.width), Utils.getY(panel.height)), panel);
	}
	protected bool Button(GUISkin skin, float x, float y) {
		return DrawButton(skin, panelX + x, panelY + y);
	}
	protected void Label(float x, float y, string text) {
		GUI.Label(new Rect(Utils.getX(panelX + x), Utils.getY(panelY + y), 200, 100), text);
	}
	
	// The confirmation dialogs' question with its Yes and No buttons.
	protected void YesNo(Texture2D question, OnClickEvent yes, OnClickEvent no) {
		DrawPanel(question);
		if (Button(button_Yes, 40, 140)) yes();
		if (Button(button_No, 200, 140)) no();
	}
}
