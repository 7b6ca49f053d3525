/*
 * Runs an in-game console for settings. Start shows either the UI-based or the GUI-based touch
 * controls, depending on MENU.TouchSelect. Escape opens the console panel. Enter_ compares the
 * typed text with fixed commands and applies the one that matches. It then echoes the text with
 * "..." appended, spawns a PolosaJoin copy under the canvas and hides the console again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Consol : MonoBehaviour
{
	public GameObject console;
	public InputField TextField;
	public GameObject canvas;
	public GameObject PolosaJoin;
	public Text text_;
	public WeaponCrosshair WeapCross; 
	//Sett LOD
	public GameObject lod;
	public GameObject baked;
	//SettFPS
	public GameObject[] FPS;
	//TOUCH INPUT
	public GameObject UITouch;
	public GameObject GuiTouch;
	void Start()
	{
		// A TouchSelect of 0 selects the GUI set and any other value selects the UI set, so
		// exactly one of the two stays active.
		if (MENU.TouchSelect == 0) 
		{
			UITouch.SetActive (false);
			GuiTouch.SetActive (true);
		}
		else 
		{
			UITouch.SetActive (true);
			GuiTouch.SetActive (false);
		}
	}
	void Update()
	{
		if (Input.GetKey (KeyCode.Escape)) 
		{		
			console.SetActive(true);
		}	
	}
	/// <summary>
	/// Each check is an exact, case-sensitive comparison, so "lod_1 " or "Lod_1" matches nothing.
	/// Text that matches no command is still echoed and still closes the console.
	/// </summary>
	public void Enter_()
	{
		//Setting LOD
		if (TextField.text == "lod_1") 
		{
			lod.SetActive(true);
			baked.SetActive(false);
		}
		if (TextField.text == "lod_0") 
		{
			lod.SetActive(false);
			baked.SetActive(true);
		}
		//Setting FPS all settings UI
		if (TextField.text == "FPS_0") 
		{
			foreach(GameObject FPS_ in FPS)
			{
				FPS_.SetActive(false);
			}
		}
		if (TextField.text == "FPS_1") 
		{
			foreach(GameObject FPS_1 in FPS)
			{
				FPS_1.SetActive(true);
			}
			
		}
		//Setting Effects camera
		if (TextField.text == "Effects_0") 
		{
			CameraSit.ImageEffects_ = false;			
		}
		if (TextField.text == "Effects_1") 
		{
			CameraSit.ImageEffects_ = true;			
		}
		//Setting graphics
		if (TextField.text == "UG") 
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
			QualitySettings.antiAliasing = 8;
			QualitySettings.shadowProjection = ShadowProjection.StableFit;
			QualitySettings.shadowCascades = 4;
			QualitySettings.masterTextureLimit = 0;
			RenderSettings.fog = true;
			
		}
		// LG does not set masterTextureLimit, so the texture limit already in effect stays, such
		// as the 0 that UG sets.
		if (TextField.text == "LG") 
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			QualitySettings.antiAliasing = 0;
			QualitySettings.shadowProjection = ShadowProjection.CloseFit;
			QualitySettings.shadowCascades = 0;
			RenderSettings.fog = false;
			
		}
		text_.text = TextField.text + "...";

		GameObject polosa_Join = Instantiate (PolosaJoin) as GameObject;
		// Passing false keeps the prefab's local layout instead of its world position, as a UI
		// element placed under a canvas needs.
		polosa_Join.transform.SetParent(canvas.transform, false);
		console.SetActive(false);
	
	}
}
