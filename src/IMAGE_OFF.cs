/*
 * Shows a kill or headshot banner while its Image is enabled. Update sets the reward text and
 * sprite each frame, counts Timer up to Vrema, then hides the image and text. The Start coroutine
 * checks audio_bool every frame. While audio_bool is set, it picks a random headshot sprite index,
 * plays a random clip, resets Timer and waits five seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class IMAGE_OFF : MonoBehaviour 
{	
	
	public float Timer;
	public float Vrema;
	
	public int randomInt;
	
	public AudioClip[] bgMusic;
	
	public bool audio_bool;	
	
	//text
	public Text Text_;
	//Kills/headshot
	public static bool kill_headshot;
	
	
	public int kills_;
	public Sprite[] SpritesKills;


	void Update()
	{
		Image_Start();
	}
	void Image_Start()
	{
		
		if (gameObject.GetComponent<Image>().enabled) 
		{					
			//headshot redkost
			if (kill_headshot == true) 
			{					
				Text_.text = "+" + (Rangs.Win_plus + MENU.LVL_plus + PlayerDamage.kills + 15f) + "EX +" + (15 + MENU.LVL_plus + PlayerDamage.kills) + "C";			
				gameObject.GetComponent<Image>().sprite = SpritesKills[randomInt];
				
				
			}				
			//Kill redkost
			else 
			{					
				// With MENU.LVL_plus 2, PlayerDamage.kills 3 and Rangs.Win_plus 0, this reads
				// "+15EX +15C" and selects sprite 1.
				Text_.text = "+" + (Rangs.Win_plus + MENU.LVL_plus + PlayerDamage.kills + 10f) + "EX +" + (10 + MENU.LVL_plus + PlayerDamage.kills) + "C";	
				
				// Kill counts of 3 and 5 pick sprites 1 and 2, and 10 or more picks sprite 3.
				// Other counts from 1 to 9 pick sprite 0, and a count below 1 keeps the previous
				// kills_.
				if(PlayerDamage.kills == 1)
				{
					kills_ = 0;
				}
				if(PlayerDamage.kills == 2)
				{
					kills_ = 0;
				}
				if(PlayerDamage.kills == 3)
				{
					kills_ = 1;
				}
				if(PlayerDamage.kills == 4)
				{
					kills_ = 0;
				}
				if(PlayerDamage.kills == 5)
				{
					kills_ = 2;
				}
				if(PlayerDamage.kills == 6)
				{
					kills_ = 0;
				}
				if(PlayerDamage.kills == 7)
				{
					kills_ = 0;
				}
				if(PlayerDamage.kills == 8)
				{
					kills_ = 0;
				}
				if(PlayerDamage.kills == 9)
				{
					kills_ = 0;
				}
				if(PlayerDamage.kills >= 10)
				{
					kills_ = 3;
				}
				gameObject.GetComponent<Image>().sprite = SpritesKills[kills_];
			}
			Text_.enabled = true;
			
			audio_bool = true;
			if (Timer < Vrema)
			{
				Timer += Time.deltaTime;
			}
			if (Timer > Vrema) 
			{
				gameObject.GetComponent<Image>().enabled = false;
				Text_.enabled = false;
				Timer = 0;	
				audio_bool = false;
			}
			
			
		}
	}
	IEnumerator Start()
	{		
		
		while (true)
		{				
			if(audio_bool)
			{
				// Headshot sprites start at index 4, after the four kill sprites. Random.Range
				// with ints excludes its upper bound.
				randomInt = Random.Range(4, SpritesKills.Length);
				
				audio.PlayOneShot (bgMusic[Random.Range(0, bgMusic.Length)], 1.0f);
				Timer = 0;	
				yield return new WaitForSeconds(5); // Waits 5 seconds 
			}
			else
			{
				yield return 0;
			}			
			
		}
		
		
	}
	

	
	
}
