/*
 * Runs a paid mystery box. Start requests all player stats from brainCloud. The callback hides the
 * Wait overlay and copies gold, silver and the first box's weapon count into the MENU and the box
 * list. BuyBox shows a box's info panel and price. OpenBox charges the box's gold, rolls for a
 * weapon and sends the changes as increments.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RandomCase : MonoBehaviour 
{	
	[System.Serializable]
	public class LuckyBox
	{
		public string LuckyBoxName;
		public GameObject InfoBox;
		public int Gold;
		public int Serebro;
		public Text PriceTextUI;
		public int weap_int_save;
		public int weap_int_;
	}
	
	public GameObject Wait;
	private bool wait_bool;
	
	public MENU magazin;
	
	public int Rand1;
	public int Rand2;
	public int RandEnd;
	public int Najal;
	
	//MystereBOX
	public List<LuckyBox> box;
	
	public GameObject[] cameras;
	void ReadStatistics()
	{
		BrainCloudWrapper.GetBC().PlayerStatisticsService.ReadAllPlayerStats( StatsSuccess_Callback);
	}
	private void SaveStatisticsToBrainCloud()
	{
		// The values are changes not yet sent, not totals. The weapon entry uses box[0]'s name and
		// pending count.
		Dictionary<string, object> statisticsToUpdate = new Dictionary<string, object>()
		{
			{ "ZOLOTO", magazin.save_zoloto},
			{ "SEREBRO", magazin.save_serebro},
			{ box[0].LuckyBoxName, box[0].weap_int_save},
		};
		
		BrainCloudWrapper.GetBC().PlayerStatisticsService.IncrementPlayerStats(statisticsToUpdate);
	}
	void StatsSuccess_Callback(string responseData, object cbObject)
	{	
		LitJson.JsonData jsonStats = LitJson.JsonMapper.ToObject(responseData);
		LitJson.JsonData jsonData = jsonStats["data"]["statistics"];
		
		Wait_();
		magazin.zoloto  = int.Parse (jsonData["ZOLOTO"].ToString());
		magazin.serebro  = int.Parse (jsonData["SEREBRO"].ToString());
		box[0].weap_int_ = int.Parse (jsonData[box[0].LuckyBoxName].ToString());
	}
	public void BuyBox(int ButBoxBuy)
	{
		box[ButBoxBuy].InfoBox.SetActive(true);
		box [ButBoxBuy].PriceTextUI.text = "Цена открытия: " + box [ButBoxBuy].Gold + " G";
	}
	
	public void OpenBox(int ButBoxOpen)
	{
		if (magazin.zoloto >= box [ButBoxOpen].Gold) 
		{
			magazin.zoloto -= box [ButBoxOpen].Gold;
			magazin.save_zoloto -= box [ButBoxOpen].Gold;
			// Two independent draws from 0 to 19 match with a chance of 1 in 20. For example, a
			// 50-gold box opened with 120 gold leaves 70 and sends -50 as the gold increment.
			Rand1 = Random.Range(0, 20);
			Rand2 = Random.Range(0, 20);
			if (Rand1 == Rand2) 
			{
				RandEnd += 1;
				box [ButBoxOpen].weap_int_ += 1;
				box [ButBoxOpen].weap_int_save += 1;
			}
			SaveStatisticsToBrainCloud();
			// Zeroing the pending values after the send keeps the next increment from repeating
			// them.
			magazin.save_zoloto = 0;
			box [ButBoxOpen].weap_int_save = 0;
		}
	}
	// Use this for initialization
	void Start () 
	{
		ReadStatistics();
	}
	public void Wait_()
	{
		Wait.SetActive(false);
	}
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			Najal++;
		}
	}
}
