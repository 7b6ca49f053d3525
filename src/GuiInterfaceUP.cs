/*
 * Each GUI pass draws a 50-pixel button with Texture_silinser over positionDisplay's screen
 * position, only while it is in front of the main camera.
 */
using UnityEngine;
public class GuiInterfaceUP : MonoBehaviour
{ 
///Объект к которому будет привязано ВЫВОДИМОЕ ИНФО  
public Transform positionDisplay;
	
public	Texture Texture_silinser;
public float x;public float y;
	
public GUISkin skin;
	
void  Start()
{
if(!positionDisplay)positionDisplay=transform;
}
void  OnGUI()
{
	GUI.skin = skin; 
		

float height =0; 
	if(Camera.main)
	{
	var toView=Camera.main.WorldToScreenPoint(positionDisplay.position); 

	 
	// The button rises by three times the depth, capped at 50, so a depth of 10 lifts it 30
	// pixels.
	if(toView.z*3<50)height =toView.z*3; else height=50;
	if (toView.z>0) {
			{
				if(GUI.Button(new Rect(toView.x-25, Screen.height-toView.y-15-height,50, 50), Texture_silinser)) 
				{
				}
			}
	}
	}
	
}
}
