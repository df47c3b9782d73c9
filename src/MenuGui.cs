/*
 * Menu screen that scales a logo and two buttons to the screen width. It fades both unfocused
 * button images from transparent to half alpha. While the mouse hovers a button, the button shows
 * its focus image instead. Clicking loads the Demo scene or opens a web page.
 */
using UnityEngine;

public class MenuGui : MonoBehaviour
{
	public GUITexture ProWeapons;
	public GUITexture demoUnfocus;
	public GUITexture demoFocus;
	public GUITexture downloadUnfocus;
	public GUITexture downloadFocus;
	private Color initialColor;
	private float sWidth;
	public float fadeSpeed = 1.5f;
	private bool fadeStarting = true;
	
	void Start ()
	{
		// Reference width is 1280; e.g. a 640-pixel screen gives 0.5 and halves every inset.
		sWidth = Screen.width/1280f; // Used for current screen width scaling
		
		ResizingTextures();
		demoFocus.enabled = false;
		downloadFocus.enabled = false;
		
		// initialColor holds the fade alpha shared by both buttons, starting at 0.
		initialColor = demoUnfocus.color;
		initialColor.a = 0;
		demoUnfocus.color = initialColor;
		downloadUnfocus.color = initialColor;
	}
	
	void Update ()
	{
		DemoClick();
		DownloadClick();
		if (fadeStarting) StartFade();
	}
	
	void FadeIn ()
	{
		// Lerp moves a fraction of the remaining gap each frame, so alpha approaches 0.5 but never
		// reaches it exactly.
		initialColor.a = Mathf.Lerp(initialColor.a, .5f, fadeSpeed * Time.deltaTime);
		demoUnfocus.color = initialColor;
		downloadUnfocus.color = initialColor;
	}
	
	void StartFade ()
	{
		FadeIn();
		// Once alpha passes 0.49 it snaps to 0.5 and the fade stops running.
		if (initialColor.a >= .49f) {
			initialColor.a = .5f;
			demoUnfocus.color = initialColor;
			downloadUnfocus.color = initialColor;
			fadeStarting = false;
		}
	}
	
	void ResizingTextures ()
	{
		// Each inset is centered on its texture position by offsetting half the width and height;
		// e.g. the logo is 525 by 86 at scale 1.
		ProWeapons.pixelInset = new Rect(-sWidth*262.5f, -sWidth*43f, sWidth*525f, sWidth*86f);
		demoUnfocus.pixelInset = new Rect(-sWidth*83f, -sWidth*83f, sWidth*166, sWidth*166);
		demoFocus.pixelInset = new Rect(-sWidth*83f, -sWidth*83f, sWidth*166, sWidth*166);
		downloadUnfocus.pixelInset = new Rect(-sWidth*83f, -sWidth*83f, sWidth*166, sWidth*166);
		downloadFocus.pixelInset = new Rect(-sWidth*83f, -sWidth*83f, sWidth*166, sWidth*166);
	}
	
	void DemoClick ()
	{
		// Hover is tested against the unfocused texture; the focus texture has the same inset, so
		// the two match on screen.
		if (demoUnfocus.HitTest (Input.mousePosition)) {
			demoFocus.enabled = true;
			demoUnfocus.enabled = false;
			if (Input.GetMouseButtonDown(0)) Application.LoadLevel("Demo");
		}
		else {
			demoUnfocus.enabled = true;
			demoFocus.enabled = false;
		}
	}
	
	void DownloadClick ()
	{
		if (downloadUnfocus.HitTest (Input.mousePosition)) {
			downloadFocus.enabled = true;
			downloadUnfocus.enabled = false;
			if (Input.GetMouseButtonDown(0)) {
				Application.OpenURL("https://www.assetstore.unity3d.com/en/#!/content/21871");
			}
		}
		else {
			downloadUnfocus.enabled = true;
			downloadFocus.enabled = false;
		}
	}
}
