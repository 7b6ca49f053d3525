/*
 * A data-driven weapon shop. Each Weapons entry in the list holds a name that doubles as its
 * brainCloud statistic key, a sprite, an equip index, a price, a level gate and UI references.
 * Start loads statistics when the session is authenticated, and the callback hides the Wait
 * overlay and copies currency, level and owned counts into MENU and the list. Buy and Info take a
 * list index from the UI and share the same equip-or-purchase and show-price logic. Purchases are
 * sent as increments through per-entry delta fields.
 */
using System;
using System.Collections.Generic;
using LitJson;
using BrainCloud;
using UnityEngine;
using UnityEngine.UI;

public class ShopNew : MonoBehaviour {
	public GameObject Wait;
	bool wait_bool;

	public Image riffle;
	public Image pistol;
	public MENU magazin;


	public Text price;
	public Text riffle_t;
	public Text pistol_t;
	public GameObject closed;

	int weap_int;

	/// <summary>
	/// Pistol_riffle true routes weap_index to GAME.pistol and false routes it to GAME.riffle;
	/// weap_int_ is the owned count and weap_int_save is the delta sent on purchase.
	/// </summary>
	[Serializable]
	public class Weapons
	{
		public string weap_name;
		public Sprite weap_sprite;
		public int weap_index;
		
		public int weap_int_;
		public int weap_int_save;
		public Text weap_butText;
		public GameObject but_buy;
		
		public bool Pistol_riffle; 
		public string trebovania;
		public int lvl;
		public int serebro;
		public int zoloto;
	}
	public List<Weapons> weapons;

	private void ReadStatistics()
	{
		var bc = BrainCloudWrapper.GetBC();
		bc.PlayerStatisticsService.ReadAllPlayerStats (StatsSuccess_Callback, null);
	}
	
	private void SaveStatisticsToBrainCloud()
	{	
		var bc = BrainCloudWrapper.GetBC();
		// Only entries 1, 2, 3, 6, 8, 9, 10 and 12 to 15 are synced, so the list needs at least 16
		// entries, and their names must differ or the dictionary initializer throws on the
		// duplicate key.
		var keyValuePairs = new Dictionary<string, object>()
		{
			{ "ZOLOTO", magazin.save_zoloto },
			{ "SEREBRO", magazin.save_serebro},
			{ weapons[1].weap_name, weapons[1].weap_int_save },
			{ weapons[2].weap_name, weapons[2].weap_int_save},
			{ weapons[3].weap_name, weapons[3].weap_int_save},
			{ weapons[6].weap_name, weapons[6].weap_int_save},
			{ weapons[9].weap_name, weapons[9].weap_int_save},
			{ weapons[8].weap_name, weapons[8].weap_int_save},
			{ weapons[10].weap_name, weapons[10].weap_int_save},
			{ weapons[12].weap_name, weapons[12].weap_int_save},
			{ weapons[13].weap_name, weapons[13].weap_int_save},
			{ weapons[14].weap_name, weapons[14].weap_int_save},
			{ weapons[15].weap_name, weapons[15].weap_int_save}
		};
		
		bc.PlayerStatisticsService.IncrementPlayerStats(keyValuePairs);
	}

	void StatsSuccess_Callback(string responseData, object cbObject)
	{
		var json = JsonMapper.ToObject(responseData);
		var stats = json["data"]["statistics"];
		Wait_ ();
		
		magazin.zoloto = int.Parse(stats["ZOLOTO"].ToString());
		magazin.serebro = int.Parse(stats["SEREBRO"].ToString());
		magazin.LVL = int.Parse(stats["LVL"].ToString());
		
		// Entries 0, 4, 5, 7 and 11 are not read here and keep the counts set on the component.
		weapons[1].weap_int_ = int.Parse(stats[weapons[1].weap_name].ToString());
		weapons[2].weap_int_ = int.Parse(stats[weapons[2].weap_name].ToString());
		weapons[3].weap_int_ = int.Parse(stats[weapons[3].weap_name].ToString());

		weapons [6].weap_int_ = int.Parse (stats [weapons[6].weap_name].ToString());

		weapons[9].weap_int_ = int.Parse(stats[weapons[9].weap_name].ToString());
		weapons[8].weap_int_ = int.Parse(stats[weapons[8].weap_name].ToString());
		weapons[10].weap_int_ = int.Parse(stats[weapons[10].weap_name].ToString());
		weapons[12].weap_int_ = int.Parse(stats[weapons[12].weap_name].ToString());
		weapons[13].weap_int_ = int.Parse(stats[weapons[13].weap_name].ToString());
		weapons[14].weap_int_ = int.Parse(stats[weapons[14].weap_name].ToString());
		weapons[15].weap_int_ = int.Parse(stats[weapons[15].weap_name].ToString());
		
	}

	void Start () 
	{
		if (!BrainCloudWrapper.GetBC().IsAuthenticated())
		{
			Application.LoadLevel("LogIn");
		}
		else
		{
			ReadStatistics();
		}
	}

	public void Buy(int But){
		// When the weapon is owned, it is equipped through weap_index and weap_sprite is shown on
		// the matching panel. When it is not owned and affordable, it is bought, relabelled and
		// paid for. Because the ownership check has already run, equipping takes a second call.
		if (weapons[But].weap_int_>=1) {
			if(weapons[But].Pistol_riffle){
					GAME.pistol = weapons[But].weap_index;pistol.sprite=weapons[But].weap_sprite;}
			else{
					GAME.riffle = weapons[But].weap_index;riffle.sprite=weapons[But].weap_sprite;}
			weapons[But].but_buy.SetActive (false);
		}
		if (weapons[But].weap_int_==0 && magazin.LVL >= weapons[But].lvl && magazin.serebro >= weapons[But].serebro  && magazin.zoloto >= weapons[But].zoloto){
			weapons[But].weap_butText.text="Взять";
			price.text = weapons[But].weap_name + " Цена: Куплено";
			magazin.serebro-=weapons[But].serebro;
			magazin.zoloto-=weapons[But].zoloto;
			weapons[But].weap_int_ +=1;
			// The deltas become negative costs, go out in one increment and are then zeroed so the
			// next purchase starts from 0.
			magazin.save_serebro-=weapons[But].serebro;
			magazin.save_zoloto-=weapons[But].zoloto;
			weapons[But].weap_int_save+=1;
			SaveStatisticsToBrainCloud();
			magazin.save_serebro=0;
			magazin.save_zoloto=0;
			weapons[But].weap_int_save=0;
		}
	}

	public void Info(int Info_){
		if (weapons[Info_].weap_int_==0) {
			if (magazin.LVL >= weapons[Info_].lvl) {
				weapons[Info_].but_buy.SetActive (true);
				closed.SetActive (false);
				// An entry with serebro 4000 and zoloto 20 reads "<name> Цена: 4000C 20G".
				price.text = weapons[Info_].weap_name+" Цена: " + weapons[Info_].serebro + "C " + weapons[Info_].zoloto+"G";
			} else {
				// Below the level gate, only the closed panel and the entry's trebovania text
				// show, and but_buy is left as it was.
				closed.SetActive (true);
				price.text = weapons[Info_].trebovania + "";
			}
		} 
		if (weapons[Info_].weap_int_ >= 1) {
			if(weapons[Info_].weap_butText == null){
			}
			else{ 
				weapons[Info_].weap_butText.text = "Взять";
			}
			weapons[Info_].but_buy.SetActive(true);
			closed.SetActive (false);
			price.text = weapons[Info_].weap_name + " Цена: Куплено";
		}
	}

	public void Wait_ (){
			Wait .SetActive(false);
	}
	/// <summary>
	/// 0 loads OfflineMode and 1 loads Upgrade; other values do nothing.
	/// </summary>
	public void Scenes(int Scen){
		if (Scen == 0) {Application.LoadLevel ("OfflineMode");}
		if (Scen == 1) {Application.LoadLevel("Upgrade");}
	}
}
