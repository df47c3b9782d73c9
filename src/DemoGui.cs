/*
 * Shows the player's current weapon name and description, read each frame from the
 * WeaponController on the Player-tagged object. Escape returns to the Menu scene.
 */
using UnityEngine;

public class DemoGui : MonoBehaviour
{
	WeaponController controller;
	int index;
	public GUIText weapon;
	public GUIText description;
	public GUIText animText;
	
	void Start ()
	{
		// Integer division, so text grows one step per full 320 pixels of width; e.g. 1000 pixels
		// gives 3, so the weapon text is size 24.
		int screenWidthScale = Screen.width/320;
		controller = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponController>();
		animText.text = Strings.animNote;
		
		weapon.fontSize = 8*screenWidthScale;
		description.fontSize = 5*screenWidthScale;
		animText.fontSize = 4*screenWidthScale;
	}
	
	void Update ()
	{
		if(controller) {
			index = controller.GetIndex();
			weapon.text = controller.weapons[index].name;
			// Strings.weaponDesc is read with the same index as controller.weapons.
			description.text = Strings.weaponDesc[index];
		}
		if(Input.GetKeyUp(KeyCode.Escape)) Application.LoadLevel("Menu");
	}
}
