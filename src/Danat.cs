/*
 * Handles a donation purchase through OpenIAB. Awake subscribes the purchase handlers and hides
 * the thank-you panel, Start maps the SKU to the Google store and initialises OpenIAB, and buy
 * starts the purchase. A successful purchase of this SKU adds 100 gold, sends it to brainCloud as
 * an increment and shows the thank-you panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Danat : MonoBehaviour
{
	public const string SKU = "sonw_donat";
	public const string googleKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public MENU script_menu;
	public GameObject spasibo;

	private void SaveStatisticsToBrainCloud()
	{
		Dictionary<string, object> statisticsToUpdate = new Dictionary<string, object>()
		{
			{ "ZOLOTO", script_menu.save_zoloto},
		};
		
		BrainCloudWrapper.GetBC().PlayerStatisticsService.IncrementPlayerStats(statisticsToUpdate);
	}
	//OpenIAB********************
	void Awake()
	{
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;

		spasibo.SetActive (false);
	}
	
	/// <summary>
	/// Unsubscribing here keeps the static events from calling handlers on a destroyed component.
	/// </summary>
	void OnDestroy()
	{
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceded;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
	}
	//***************************
	
	void Start()
	{


		OnePF.OpenIAB.mapSku(SKU, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU);
		OnePF.Options o = new OnePF.Options();
		o.storeKeys.Add (OnePF.OpenIAB_Android.STORE_GOOGLE, googleKey);
		OnePF.OpenIAB.init(o);
	}
	
	public void buy()
	{
		OnePF.OpenIAB.purchaseProduct(SKU, string.Empty);
	}
	
	private void OnPurchaseFailed(int errorCode, string error)
	{
		Debug.Log ("error 404" + error);
	}
	
	private void OnPurchaseSucceded(OnePF.Purchase purchase)
	{
		if (purchase.Sku == SKU)
		{
			script_menu.zoloto += 100;
			script_menu.save_zoloto += 100;
			SaveStatisticsToBrainCloud();
			// save_zoloto holds gold not yet sent to brainCloud. Zeroing it after the send stops
			// the next increment from adding the same 100 again.
			script_menu.save_zoloto = 0;
			
			spasibo.SetActive(true);
			
		}
	}
}
