/*
 * Shows the player's rank from win and lose counts read from brainCloud. The read callback stores
 * the counts and raises read_rang. Update then calls read once, which turns the ratio into a rank
 * index, activates the matching rank object and clears the flag. Every frame Update sets the
 * previous, current and next rank images from that index, and the rank is also exposed through
 * static fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rangs : MonoBehaviour {

    public GameObject[] rangs_sprite;
    public Image Prev;
    public Image Have;
    public Image Next;
	public Sprite[] rangs;
	public int lose;
	public int win;
    public static int lose_save;
    public static int win_save;
	public float Midle_win_float;
	public float Midle_win;
	public static int Midle_win_int;
	public static float Win_plus;
    /// <summary>
    /// Set by StatsSuccess_Callback and cleared by read, so the rank is recomputed once for each
    /// completed statistics read.
    /// </summary>
    public static bool read_rang = false;

    void ReadStatistics()
    {
        //We do a ReadAll, you can also read individual collections
        BrainCloudWrapper.GetBC().PlayerStatisticsService.ReadAllPlayerStats(StatsSuccess_Callback,null,null);
    }

    void SaveStatisticsToBrainCloud()
    {
        // Sends win_save and lose_save as increments to the server's win and lose statistics.
        var increments = new System.Collections.Generic.Dictionary<string, object>()
            { { "win", win_save }, { "lose", lose_save } };
        BrainCloudWrapper.GetBC().PlayerStatisticsService.IncrementPlayerStats(increments, null, null);
    }

    void StatsSuccess_Callback(string responseData, object cbObject)
    {
        var jsonData = LitJson.JsonMapper.ToObject(responseData);
        var stats = jsonData["data"]["statistics"];

        win = int.Parse(stats["win"].ToString());
        lose = int.Parse(stats["lose"].ToString());
        read_rang = true;

    }

    void Start()
    {
        if (!BrainCloudWrapper.GetBC().IsAuthenticated())
            Application.LoadLevel("LogIn");
        else
            ReadStatistics();
        // All rank objects start hidden until read activates one.
        foreach (GameObject g in rangs_sprite)
        {
            g.SetActive(false);
        }
    }
    void ClearGO()
    {
        foreach (GameObject g in rangs_sprite)
        {
            g.SetActive(false);
        }
    }
    void read()
    {
        // Divides wins by lose/4 using integer division; for example, 10 wins and 9 losses give
        // 10/2 = 5. With fewer than 4 losses it uses wins/2, so 6 wins give 3.
        if (lose >= 4)
        {
            Midle_win_float = ((float)win / (lose / 4));
        }
        else
        {
            Midle_win_float = (win / 2f);
        }
        Midle_win = Mathf.Round(Midle_win_float);
        Midle_win_int = Mathf.RoundToInt(Midle_win);
        #region Rangs
        // Exactly one rank object is shown for each whole value; anything from 14 upward uses
        // index 14, so rangs_sprite needs at least 15 entries.
        if (Midle_win == 0)
        {
            ClearGO();
            rangs_sprite[0].SetActive(true);
        }
        if (Midle_win == 1)
        {
            ClearGO();
            rangs_sprite[1].SetActive(true);
        }
        if (Midle_win == 2)
        {
            ClearGO();
            rangs_sprite[2].SetActive(true);
        }
        if (Midle_win == 3)
        {
            ClearGO();
            rangs_sprite[3].SetActive(true);
        }
        if (Midle_win == 4)
        {
            ClearGO();
            rangs_sprite[4].SetActive(true);
        }
        if (Midle_win == 5)
        {
            ClearGO();
            rangs_sprite[5].SetActive(true);
        }
        if (Midle_win == 6)
        {
            ClearGO();
            rangs_sprite[6].SetActive(true);
        }
        if (Midle_win == 7)
        {
            ClearGO();
            rangs_sprite[7].SetActive(true);
        }
        if (Midle_win == 8)
        {
            ClearGO();
            rangs_sprite[8].SetActive(true);
        }
        if (Midle_win == 9)
        {
            ClearGO();
            rangs_sprite[9].SetActive(true);
        }
        if (Midle_win == 10)
        {
            ClearGO();
            rangs_sprite[10].SetActive(true);
        }
        if (Midle_win == 11)
        {
            ClearGO();
            rangs_sprite[11].SetActive(true);
        }
        if (Midle_win == 12)
        {
            ClearGO();
            rangs_sprite[12].SetActive(true);
        }
        if (Midle_win == 13)
        {
            ClearGO();
            rangs_sprite[13].SetActive(true);
        }
        if (Midle_win >= 14)
        {
            ClearGO();
            rangs_sprite[14].SetActive(true);
        }
        #endregion

        // Copies the rank into the static field so other code can read the result.
        Win_plus = Midle_win;
        read_rang = false;
    }
	void Update () {

        if (read_rang == true)
        {
            read();
        }
        // At rank 0 there is no lower rank, so the previous and current images both show rangs[0]
        // and the next one shows rangs[1].
        if (Midle_win <= 0)
        {
            Prev.sprite = rangs[Mathf.RoundToInt(Midle_win)];
            Have.sprite = rangs[Mathf.RoundToInt(Midle_win)];
            Next.sprite = rangs[Mathf.RoundToInt(Midle_win) + 1];
        }
        else
        {
            // Clamps the index to the last sprite; for example, with 15 sprites and Midle_win 20,
            // the previous image is rangs[13] and the current and next images are both rangs[14].
            int have = Mathf.Min(Mathf.RoundToInt(Midle_win), rangs.Length - 1);
            Prev.sprite = rangs[have - 1];
            Have.sprite = rangs[have];
            Next.sprite = rangs[Mathf.Min(have + 1, rangs.Length - 1)];
        }
    }
}
