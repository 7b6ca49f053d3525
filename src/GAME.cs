/*
 * GooglePlayPurchaseGuard checks an RSA signature over a purchase's JSON, and GAME loads the
 * player's stats and weapon loadout for a scene. GAME's Start sends players who are not
 * authenticated to the LogIn scene; otherwise it requests all stats from brainCloud. The callback
 * stores the stats in static fields, and Update copies two of them into text labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GooglePlayPurchaseGuard
{	
	/// <summary>
	/// The key is RSA parameters in XML and the signature is base64, checked with SHA1 over the
	/// UTF-8 bytes of the JSON. Any exception, such as from a malformed key or signature, is logged
	/// and gives false.
	/// </summary>
	public static bool Verify( string purchaseJson, string base64Signature, string xmlPublicKey )
	{
		using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider())
		{
			try
			{
				rsa.FromXmlString(xmlPublicKey);
				var signature = System.Convert.FromBase64String( base64Signature );
				var sha = new System.Security.Cryptography.SHA1Managed();
				byte[] data = System.Text.Encoding.UTF8.GetBytes( purchaseJson );
				return ( rsa.VerifyData( data, sha, signature ) );
			}
			catch( System.Exception e )
			{
				Debug.Log( e );
			}
			return false;
		}
	}
}

public class GAME : MonoBehaviour 
{
	public static int zoloto;
	public static int serebro;
	public static int Detali;
	public static int LVL;
	
	//Text UI
	public Text serebroUI;
	public Text DetaliUI;

	//loadWeap
	public GameObject[] pistols;
	public GameObject[] riffles;
	public static int pistol;
	public static int riffle;

	void ReadStatistics()
	{
		BrainCloudWrapper.GetBC().PlayerStatisticsService.ReadAllPlayerStats( StatsSuccess_Callback);
	}
	
	void StatsSuccess_Callback(string responseData, object cbObject)
	{	
		LitJson.JsonData jsonStats = LitJson.JsonMapper.ToObject(responseData);
		LitJson.JsonData jsonData = jsonStats["data"]["statistics"];

		// If a stat is missing or is not an integer, parsing throws, and the fields after it keep
		// their old values.
		Detali = int.Parse(jsonData["Details"].ToString());

		zoloto  = int.Parse (jsonData["ZOLOTO"].ToString());
		serebro  = int.Parse (jsonData["SEREBRO"].ToString());	
		LVL  = int.Parse (jsonData["LVL"].ToString());	
	}

	void Start()
	{
		if (!BrainCloudWrapper.GetBC().IsAuthenticated())
		{
			Application.LoadLevel("LogIn");
		}
		else
		{
			ReadStatistics();
		}
		//LoadWeap*************************
		foreach(GameObject stvol2 in pistols)
		{
			stvol2.SetActive(false);	
		}
		foreach(GameObject stvol1 in riffles)
		{
			stvol1.SetActive(false);
		}
		
		// Every weapon is hidden first, so only these two stay active. Both indices must lie
		// within their arrays.
		riffles[riffle].SetActive(true);
		pistols[pistol].SetActive(true);
		//*********************************

	}
	
	public void Exit()
	{
		Application.LoadLevel("MainMenu");		
	}
	
	void Update()
	{
		serebroUI.text = string.Empty + serebro;
		DetaliUI.text = string.Empty + Detali;
		
	}

}
