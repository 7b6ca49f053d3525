/*
 * Drives the weapon shop screen. It loads currency, level and owned-weapon counts from brainCloud
 * statistics into MENU and its own counters. Each weapon's info button then shows a price or a
 * level gate, and its buy button either purchases or equips the weapon. A purchase lowers the
 * local balances and sends only the change through IncrementPlayerStats, using the save_ fields as
 * one-shot deltas that are zeroed right after. Every frame, Update repaints the buy-button labels
 * and the equipped rifle and pistol panels from those counters and from GAME.riffle and
 * GAME.pistol.
 */
using System.Collections.Generic;
using LitJson;
using BrainCloud;
using UnityEngine;
using UnityEngine.UI;

public class SHOP : MonoBehaviour {
	public GameObject Wait;
	/// <summary>
	/// Becomes true once Wait_ has hidden the Wait overlay, so Update stops calling it.
	/// </summary>
	bool wait_bool;
	Text buy;
	public Image riffle;
	public Image pistol;
	public MENU magazin;

	/// <summary>
	/// Per-weapon deltas for the next IncrementPlayerStats call; each is 0 except during a
	/// purchase.
	/// </summary>
	int save_m4a1s;
	int save_mp5;
	int save_awp;
	int save_m9;
	int save_FiveSeven;
	int save_M1911;

	/// <summary>
	/// Indexed by weapon: 0 M4A1, 1 AK47, 2 MP5, 3 AWP, 4 M1911, 5 M9, 6 FiveSeven, 7 Makarov, 8
	/// Mosina, 9 PPSHA; the info methods show one of these and hide the rest.
	/// </summary>
	public GameObject[] But_Buy;
	public GameObject closed;
	public Text price;
	public Text riffle_t;
	public Text pistol_t;
	public GameObject riffle_;
	public GameObject pistol_;

	public Sprite ak47;
	public Sprite PPSHA_;

	public Sprite m4a1;
	/// <summary>
	/// Owned counts such as this one are filled by StatsSuccess_Callback; 0 means not owned and 1
	/// or more means owned.
	/// </summary>
	int m4a1s;
	public Text but_text_m4a1;

	public Sprite mp5;
	int mp_5;
	public Text but_text_mp5;

	public Sprite AWP_;
	int AWPi;
	public Text but_text_AWP;

	public Sprite Mosina_;
	int Mosinai;

	public Sprite Makarov;

	public Sprite fiveseven;
	int FiveSeveni;
	public Text but_text_FiveSeven;

	public Sprite M9;
	int M9i;
	public Text but_text_M9;

	public Sprite m1911;
	int m1911i;
	public Text but_text_m1911;

	private void ReadStatistics()
	{
		var bc = BrainCloudWrapper.GetBC();
		// The result arrives later in StatsSuccess_Callback.
		bc.PlayerStatisticsService.ReadAllPlayerStats (StatsSuccess_Callback, null);
	}
	
	private void SaveStatisticsToBrainCloud()
	{	
		var bc = BrainCloudWrapper.GetBC();
		// Each value is added to the stored statistic. An M4A1 purchase therefore sends SEREBRO
		// -4000 and M4A1S 1, while the other keys carry 0 and stay unchanged.
		var keyValuePairs = new Dictionary<string, object>()
		{
			{ "ZOLOTO", magazin.save_zoloto },
			{ "SEREBRO", magazin.save_serebro},
			{ "M4A1S", save_m4a1s },
			{ "MP5",save_mp5},
			{ "AWP",save_awp},
			{ "m9",save_m9},
			{ "FiveSeven",save_FiveSeven},
			{ "M1911",save_M1911}
		};

		bc.PlayerStatisticsService.IncrementPlayerStats(keyValuePairs);
	}

	void StatsSuccess_Callback(string responseData, object cbObject)
	{
		// Reads data.statistics from the JSON reply and parses each value from its string form;
		// LVL is read here but is not part of what SaveStatisticsToBrainCloud sends.
		var json = JsonMapper.ToObject(responseData);
		var stats = json["data"]["statistics"];
		magazin.zoloto = int.Parse(stats["ZOLOTO"].ToString());
		magazin.serebro = int.Parse(stats["SEREBRO"].ToString());
		magazin.LVL = int.Parse(stats["LVL"].ToString());
		
		m4a1s= int.Parse(stats["M4A1S"].ToString());
		mp_5= int.Parse(stats["MP5"].ToString());
		AWPi= int.Parse(stats["AWP"].ToString());
		FiveSeveni= int.Parse(stats["FiveSeven"].ToString());
		M9i= int.Parse(stats["m9"].ToString());
		m1911i= int.Parse(stats["M1911"].ToString());
		
	}

	public void Test(){
		Application.LoadLevel ("OfflineMode");
	}

	void Start () 
	{
		// An unauthenticated session is sent to the LogIn scene instead of reading statistics.
		if (!BrainCloudWrapper.GetBC().IsAuthenticated())
		{
			Application.LoadLevel("LogIn");
		}
		else
		{
			ReadStatistics();
		}
	
	}

	public void Upgrade(){
		Application.LoadLevel("Upgrade");
	}

	/// <summary>
	/// Serves as both equip and purchase. When the weapon is owned, it sets GAME.riffle to 2 and
	/// hides the button; otherwise it buys at level 3 with 4000 serebro. Buying does not equip,
	/// because the ownership check has already run, so a second press equips.
	/// </summary>
	public void M4A1_Buy(){
		if (m4a1s>=1) {
			GAME.riffle=2;
			But_Buy[0].SetActive (false);
			// Points riffle at the first Image under the scene object named M4A1-S.
			riffle = GameObject.Find ("M4A1-S").GetComponentInChildren<Image> ();
		}
		if (m4a1s==0 && magazin.LVL >= 3 && magazin.serebro >= 4000){
			magazin.serebro-=4000;
			m4a1s+=1;
			// The delta is set, sent and then zeroed in that order, so the next save does not
			// repeat this cost.
			magazin.save_serebro-=4000;
			save_m4a1s+=1;
			SaveStatisticsToBrainCloud();
			magazin.save_serebro=0;
			save_m4a1s=0;
		}

	}

	public void M4A1(){
		// Not owned and below level 3: only the closed panel and the level text show, and every
		// buy button is hidden. Not owned at level 3 or higher: only button 0 shows, with the
		// price. Owned: button 0 shows with the bought text.
		if (m4a1s==0) {
						if (magazin.LVL >= 3) {
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
								But_Buy [0].SetActive (true);
								closed.SetActive (false);
								price.text = "M4A1 Цена:" + 4000 + "$";
						} else {
								closed.SetActive (true);
								price.text = "Требуется уровень 3";
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
						}
				} 
		if (m4a1s >= 1) {
						foreach (GameObject but in But_Buy) {
								but.SetActive (false);
						}
						But_Buy [0].SetActive (true);
						closed.SetActive (false);
						price.text = "M4A1 Цена:Куплено";
				}
		
	}

	/// <summary>
	/// Mosina, AK47, PPSHA and Makarov are handled as always owned: their info shows the bought
	/// text and their buy method only equips.
	/// </summary>
	public void Mosina(){
		foreach (GameObject but in But_Buy) {
			but.SetActive(false);
		}
		But_Buy [8].SetActive (true);
		closed.SetActive (false);
		price.text = "Mosin Цена:Куплено";
	}

	public void Mosina_Buy(){
		// Rifle index 4; Update maps indexes 0 to 5 onto the rifle sprites.
		GAME.riffle=4;
		But_Buy [8].SetActive (false);
		riffle = GameObject.Find ("Mosina").GetComponentInChildren<Image> ();
	}

	public void AK_47(){
		foreach (GameObject but in But_Buy) {
			but.SetActive(false);
		}
		But_Buy [1].SetActive (true);
		closed.SetActive (false);
		price.text = "AK47 Цена:Куплено";
	}

	public void AK_47_Buy(){
		GAME.riffle=0;
		But_Buy [1].SetActive (false);
		riffle = GameObject.Find ("AK 47").GetComponentInChildren<Image> ();
	}

	public void PPSHA(){
		foreach (GameObject but in But_Buy) {
			but.SetActive(false);
		}
		But_Buy [9].SetActive (true);
		closed.SetActive (false);
		price.text = "ППШ Цена:Куплено";
	}
	
	public void PPSHA_Buy(){
		GAME.riffle=5;
		But_Buy [9].SetActive (false);
		riffle = GameObject.Find ("PPSHA").GetComponentInChildren<Image> ();
	}

	/// <summary>
	/// Same pattern as M4A1, with a level 4 gate and a cost of 4000 serebro plus 20 zoloto.
	/// </summary>
	public void MP_5(){
		if (mp_5==0) {
						if (magazin.LVL >= 4) {
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
								But_Buy [2].SetActive (true);
								closed.SetActive (false);
								price.text = "MP-5 Цена:" + 4000 + "$ " + 20 + "G";
						} else {
								closed.SetActive (true);
								price.text = "Требуется уровень 4";
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
						}
				} 
		if (mp_5 >= 1) {
						foreach (GameObject but in But_Buy) {
								but.SetActive (false);
						}
						But_Buy [2].SetActive (true);
						closed.SetActive (false);
						price.text = "MP-5 Цена:Куплено";
				}
	}

	public void MP5_Buy(){
		if(mp_5>=1){
			GAME.riffle=1;
			But_Buy[2].SetActive (false);
			riffle = GameObject.Find ("MP 5").GetComponentInChildren<Image> ();
		}
		// All four conditions must hold; for example, level 4 with 4000 serebro but only 19 zoloto
		// buys nothing.
		if (mp_5==0 && magazin.LVL >= 4 && magazin.serebro >= 4000  && magazin.zoloto >= 20){
			magazin.serebro-=4000;
			magazin.zoloto-=20;
			magazin.save_serebro-=4000;
			// Both currencies are deducted from MENU and from its save_ deltas, so the increment
			// carries -4000 and -20.
			magazin.save_zoloto-=20;
			mp_5+=1;
			save_mp5+=1;
			SaveStatisticsToBrainCloud();
			magazin.save_serebro=0;
			magazin.save_zoloto=0;
			save_mp5=0;
		}
	}

	/// <summary>
	/// Level 6 gate, cost 6000 serebro and 20 zoloto, rifle index 3.
	/// </summary>
	public void AWP(){
		if (AWPi==0) {
						if (magazin.LVL >= 6) {
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
								But_Buy [3].SetActive (true);
								closed.SetActive (false);
								price.text = "AWP Цена:" + 6000 + "$ " + 20 + "G";
						} else {
								closed.SetActive (true);
								price.text = "Требуется уровень 6";
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
						}
				} 
		if (AWPi >= 1) {
						foreach (GameObject but in But_Buy) {
								but.SetActive (false);
						}
						But_Buy [3].SetActive (true);
						closed.SetActive (false);
						price.text = "AWP Цена:Куплено";
				}
	}

	public void AWP_Buy(){
		if(AWPi>=1){
			GAME.riffle=3;
			But_Buy[3].SetActive (false);
			riffle = GameObject.Find ("AWP").GetComponentInChildren<Image> ();
		}
		if (AWPi==0 && magazin.LVL >= 6 && magazin.serebro >= 6000  && magazin.zoloto >= 20){
			magazin.serebro-=6000;
			magazin.zoloto-=20;
			magazin.save_serebro-=6000;
			magazin.save_zoloto-=20;
			AWPi+=1;
			save_awp+=1;
			SaveStatisticsToBrainCloud();
			magazin.save_serebro=0;
			magazin.save_zoloto=0;
			save_awp=0;
		}
	}

	public void Makarov_(){
		foreach (GameObject but in But_Buy) {
			but.SetActive(false);
		}
		But_Buy [7].SetActive (true);
		closed.SetActive (false);
		price.text = "Makarov Цена:Куплено";
	}
	
	public void Makarov_Buy(){
		// Pistol indexes are 0 Makarov, 1 FiveSeven, 2 M9 and 3 M1911, matching the branches in
		// Update.
		GAME.pistol=0;
		But_Buy [7].SetActive (false);
		pistol = GameObject.Find ("Makarov").GetComponentInChildren<Image> ();
	}

	/// <summary>
	/// Level 4 gate, cost 3000 serebro, pistol index 2.
	/// </summary>
	public void M9_(){
		if (M9i==0) {
						if (magazin.LVL >= 4) {
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
								But_Buy [5].SetActive (true);
								closed.SetActive (false);
								price.text = "M9 Цена:" + 3000 + "$";
						} else {
								closed.SetActive (true);
								price.text = "Требуется уровень 4";
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
						}
				} 
		if (M9i >= 1) {
						foreach (GameObject but in But_Buy) {
								but.SetActive (false);
						}
						But_Buy [5].SetActive (true);
						closed.SetActive (false);
						price.text = "M9 Цена:Куплено";
				}
	}

	public void M9_Buy(){
		if(M9i>=1){
			GAME.pistol=2;
			But_Buy[5].SetActive (false);
			pistol = GameObject.Find ("M9").GetComponentInChildren<Image> ();
		}
		if (M9i==0 && magazin.LVL >= 4 && magazin.serebro >= 3000){
			magazin.serebro-=3000;
			M9i+=1;
			magazin.save_serebro-=3000;
			save_m9+=1;
			SaveStatisticsToBrainCloud();
			magazin.save_serebro=0;
			save_m9=0;
		}
	}

	/// <summary>
	/// Level 5 gate, cost 4000 serebro and 20 zoloto, pistol index 1.
	/// </summary>
	public void FiveSeven(){
		if (FiveSeveni==0) {
						if (magazin.LVL >= 5) {
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
								But_Buy [6].SetActive (true);
								closed.SetActive (false);
								price.text = "FiveSeven Цена:" + 4000 + "$ " + 20 + "G";
						} else {
								closed.SetActive (true);
								price.text = "Требуется уровень 5";
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
						}
				} 
		if (FiveSeveni >= 1) {
						foreach (GameObject but in But_Buy) {
								but.SetActive (false);
						}
						But_Buy [6].SetActive (true);
						closed.SetActive (false);
						price.text = "FiveSeven Цена:Куплено";
				}
	}

	public void FiveSeven_Buy(){
		if(FiveSeveni>=1){
			GAME.pistol=1;
			But_Buy[6].SetActive (false);
			pistol = GameObject.Find ("FiveSeven").GetComponentInChildren<Image> ();
		}
		if (FiveSeveni==0 && magazin.LVL >= 5 && magazin.serebro >= 4000  && magazin.zoloto >= 20){
			magazin.serebro-=4000;
			magazin.zoloto-=20;
			FiveSeveni+=1;
			magazin.save_serebro-=4000;
			save_FiveSeven+=1;
			magazin.save_zoloto-=20;
			SaveStatisticsToBrainCloud();
			magazin.save_serebro=0;
			magazin.save_zoloto=0;
			save_FiveSeven=0;
		}
	}

	/// <summary>
	/// Level 2 gate, cost 1000 serebro, pistol index 3.
	/// </summary>
	public void M1911_(){
		if (m1911i==0) {
						if (magazin.LVL >= 2) {
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
								But_Buy [4].SetActive (true);
								closed.SetActive (false);
								price.text = "M1911 Цена:" + 1000 + "$";
						} else {
								closed.SetActive (true);
								price.text = "Требуется уровень 2";
								foreach (GameObject but in But_Buy) {
										but.SetActive (false);
								}
						}
				} 
		if (m1911i >= 1) {
						foreach (GameObject but in But_Buy) {
								but.SetActive (false);
						}
						But_Buy [4].SetActive (true);
						closed.SetActive (false);
						price.text = "M1911 Цена:Куплено";
				}
	}

	public void M1911_Buy(){
		if(m1911i>=1){
			GAME.pistol=3;
			But_Buy[4].SetActive (false);
			pistol = GameObject.Find ("M1911").GetComponentInChildren<Image> ();
		}
		if (m1911i==0 && magazin.LVL >= 2 && magazin.serebro >= 1000){
			magazin.serebro-=1000;
			m1911i+=1;
			save_M1911+=1;
			magazin.save_serebro-=1000;
			SaveStatisticsToBrainCloud();
			magazin.save_serebro=0;
			save_M1911=0;
		}
	}

	/// <summary>
	/// Hides the Wait overlay once LVL reaches 1, which StatsSuccess_Callback can set, and ends
	/// further calls from Update.
	/// </summary>
	void Wait_ (){
		if (magazin.LVL >= 1) {
			Wait .SetActive(false);
			wait_bool=true;
		}
	}

	void Update () 
	{ 
		if (wait_bool == false) {
			Wait_();}
		 	
			// Relabels each buy button every frame from the owned counts, so a purchase changes
			// its label on the next frame.
			if (m4a1s>=1) {
				but_text_m4a1.text="Взять";}
		
			if (m4a1s==0) {
				but_text_m4a1.text= "Купить";}
		
			if (mp_5 >= 1) {
				but_text_mp5.text="Взять";
			}
			if (mp_5==0) {
				but_text_mp5.text= "Купить";}
		
			if (AWPi>=1) {
				but_text_AWP.text="Взять";}
		
			if (AWPi==0) {
				but_text_AWP.text= "Купить";}
			
			if (FiveSeveni>=1){
				but_text_FiveSeven.text="Взять";}
			
			if (FiveSeveni==0){
				but_text_FiveSeven.text= "Купить";}
			
			if (M9i>=1){
				but_text_M9.text="Взять";}
			
			if (M9i==0){
				but_text_M9.text= "Купить";}
			
			if (m1911i>=1){
				but_text_m1911.text="Взять";}
			
			if (m1911i==0){
				but_text_m1911.text= "Купить";}

			// Each branch matches one index; an index outside 0 to 5 leaves the rifle panel
			// unchanged.
			if(GAME.riffle==0){
				riffle_.GetComponent<Image>().sprite=ak47;
				riffle_t.text="AK 47";}
			
			if(GAME.riffle==1){
				riffle_.GetComponent<Image>().sprite=mp5;
				riffle_t.text="MP-5";}
			
			if(GAME.riffle==2){
				riffle_.GetComponent<Image>().sprite=m4a1;
				riffle_t.text="M4A1-S";}
			
			if(GAME.riffle==3){
				riffle_.GetComponent<Image>().sprite=AWP_;
				riffle_t.text="AWP";}
			
			if(GAME.riffle==4){
				riffle_.GetComponent<Image>().sprite=Mosina_;
				riffle_t.text="Мосина";}
			
			if(GAME.riffle==5){
				riffle_.GetComponent<Image>().sprite=PPSHA_;
				riffle_t.text="ППШ";}
		
			// The pistol panel works the same way for indexes 0 to 3.
			if(GAME.pistol==3){
				pistol_.GetComponent<Image>().sprite=m1911;
				pistol_t.text="M1911";}
			
			if(GAME.pistol==1){
				pistol_.GetComponent<Image>().sprite=fiveseven;
				pistol_t.text="FiveSeven";}
			
			if(GAME.pistol==2){
				pistol_.GetComponent<Image>().sprite=M9;
				pistol_t.text="M9";}	
		
			if(GAME.pistol==0){
				pistol_.GetComponent<Image>().sprite=Makarov;
				pistol_t.text="Makarov";}

	}
}
