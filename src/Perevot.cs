/*
 * Exchanges gold for silver at 100 silver per gold. LateUpdate parses the silver amount typed into
 * the input field each frame and shows the rounded gold cost. OK then uses those parsed values to
 * take gold from the MENU instance and add silver to it, and sends the same changes to brainCloud
 * as increments.
 */
using UnityEngine;
using UnityEngine.UI;

public class Perevot : MonoBehaviour {

    public MENU script;
    int save_zoloto;
    int save_serebro;
    int serebro_textToint;
    public float serebro_float;
    public int gold;
    public Text Gold;
    public InputField Serebro;
    public Text Nuzno;
    /*
    Коэфициент 100:1 Где Серебро золото
    */
	void SaveStatisticsToBrainCloud()
    {
        var increments = new System.Collections.Generic.Dictionary<string, object>()
            { { "ZOLOTO", save_zoloto }, { "SEREBRO", save_serebro }};
        // Sends the changes as increments, so a negative save_zoloto lowers the server's gold
        // total.
        BrainCloudWrapper.GetBC().PlayerStatisticsService.IncrementPlayerStats(increments, null, null);
    }
    void LateUpdate()
    {
        if (Serebro.text.Length >= 1)
        {
            // TryParse yields 0 for non-numeric text, which then fails the minimum check in OK.
            int.TryParse(Serebro.text, out serebro_textToint);
            serebro_float = serebro_textToint;
            // Rounds the cost to the nearest gold; for example, 340 silver costs 3 gold and 360
            // silver costs 4.
            gold = Mathf.RoundToInt(serebro_float / 100);
            Gold.text = gold + "";
            if (serebro_textToint >= 100) 
            {
                Gold.text = gold + " G";
            }
        }
    }
    /// <summary>
    /// Relies on serebro_textToint and gold as computed by the most recent LateUpdate, not on a
    /// fresh parse of the field.
    /// </summary>
    public void OK()
    {
        
        if (Serebro.text.Length >= 1)
        {
            if (serebro_textToint >= 100) 
            {

                if (script.zoloto >= gold)
                {
                    script.zoloto -= gold;
                    script.serebro += serebro_textToint;
                    // Negative gold and positive silver deltas are sent together, then reset so a
                    // later exchange sends only its own amounts.
                    save_zoloto -= gold;
                    save_serebro += serebro_textToint;
                    SaveStatisticsToBrainCloud();
                    save_serebro = 0;
                    save_zoloto = 0;
                }
                else
                {
                    Nuzno.text = "У вас недостаточно средств для обмена";
                }
            }
            else 
            {
                Nuzno.text = "Недопустимая сумма, минимальное кол-во: 100 серебра";
            }
        }
    }
}
