/*
 * Drives the main menu: it loads the player's gold, silver, level and level-threshold from
 * brainCloud, then restores saved settings from PlayerPrefs once the level is known. Start either
 * sends an unauthenticated player to the LogIn scene or requests the statistics, and
 * StatsSuccess_Callback fills the fields that Update waits on. Update keeps calling SAVE until LVL
 * is at least 1. After that it applies the sliders to quality, camera and sensitivity settings,
 * writes every setting back to PlayerPrefs each frame, and handles level-up by sending reward
 * increments to brainCloud. The panel methods are button handlers that toggle one panel and hide
 * the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class MENU : Photon.MonoBehaviour
{
    public GameObject wait;
	public static bool Rus_Eng;
    public GameObject sitting;
    public GameObject start;
    public GameObject issled;
    public GameObject sitting_Controls;
    public GameObject Menu_start;
    public InputField PL_name_UI;
    /// <summary>
    /// Set every frame in Update from PL_name_UI, with a random "Noob" name used when the field
    /// holds fewer than 3 characters.
    /// </summary>
    public static string PL_name;
    public Slider tex;
    public Slider sha;
    public Slider dis;
    public Slider scal;
    public Slider cameraDis;
    public Slider sensative_X;
    public Slider sensative_Y;
    public Slider sensativeAim;
    /// <summary>
    /// Set to 1 by TouchSitClassic and to 0 by TouchSitNew, and persisted under the "TouchSelect"
    /// key.
    /// </summary>
    public static int TouchSelect;
    public Text resolution_UI;
    int width;
    int height;
    /// <summary>
    /// Index taken from the scal slider in Update; 0 maps to 800x480, and 1 and 2 both map to
    /// 1280x800.
    /// </summary>
    public static int IntResolution = 1;
    public string StringWidth;
    public string StringHeight;
    /// <summary>
    /// These toggle flags record which panel is open; each panel method flips its own flag and,
    /// when it opens its panel, clears some of the other flags.
    /// </summary>
    bool sittings = false;
    bool sittings_next_bool = false;
    bool sittings_controls = false;
    bool starter = false;
    bool issledovan = false;
    bool pozdravlenie = false;
    int occlusion;
    int Graph;
    bool FullScreen = true;
    int save1;
    public Slider LVL_Slider_UI;
    public Text LVL_Text;
    public static int LVL_plus;
    public int LVL;
    /// <summary>
    /// The save_ fields are pending deltas, not totals: they are filled at level-up, sent as
    /// increments to brainCloud, and then reset to zero so the next level-up does not send them
    /// again.
    /// </summary>
    public int save_LVL;
    public int save_LVL_Slider;
    public int save_LVL_Slider_max;
    /// <summary>
    /// Experience progress, loaded from PlayerPrefs in SAVE and compared against
    /// LVL_Slider_UI.maxValue to detect a level-up.
    /// </summary>
    public static float LVL_Slider;
    public GameObject Pozdravlenie_UI;
    public Text Pozdravlenie_text;
    public int serebro;
    public int save_serebro;
    public int zoloto;
    public int save_zoloto;
    public Text serebro_UI;
    public Text zoloto_UI;
    public Text CountPlayers_;
    public Text LVL_Exp;
    /// <summary>
    /// Stays false until SAVE has loaded the settings, then switches Update from loading to saving
    /// every frame.
    /// </summary>
    public bool save_false;

    /// <summary>
    /// The read is asynchronous and only a success callback is passed, so the stat fields change
    /// only once StatsSuccess_Callback runs.
    /// </summary>
    void ReadStatistics()
    {
        //We do a ReadAll, you can also read individual collections
        BrainCloudWrapper.GetBC().PlayerStatisticsService.ReadAllPlayerStats(StatsSuccess_Callback, null, null);
    }

    /// <summary>
    /// IncrementPlayerStats adds these values to the server's totals, so the caller must zero the
    /// save_ fields afterwards.
    /// </summary>
    void SaveStatisticsToBrainCloud()
    {
        var increments = new System.Collections.Generic.Dictionary<string, object>()
            { { "ZOLOTO", save_zoloto }, { "SEREBRO", save_serebro }, { "LVL", save_LVL }, { "LVL_Slider_max", save_LVL_Slider_max } };
        BrainCloudWrapper.GetBC().PlayerStatisticsService.IncrementPlayerStats(increments, null, null);
    }

    void StatsSuccess_Callback(string responseData, object cbObject)
    {
        var jsonData = LitJson.JsonMapper.ToObject(responseData);
        // Expects the response to contain data.statistics with ZOLOTO, SEREBRO, LVL and
        // LVL_Slider_max, each parsed as an int.
        var stats = jsonData["data"]["statistics"];

        zoloto = int.Parse(stats["ZOLOTO"].ToString());
        serebro = int.Parse(stats["SEREBRO"].ToString());
        LVL = int.Parse(stats["LVL"].ToString());
        // The server value becomes the experience threshold that Update compares LVL_Slider
        // against.
        LVL_Slider_UI.maxValue = (int.Parse(stats["LVL_Slider_max"].ToString()));
    }

    void OnConnectedToPhoton()
    {
        print("We connected to Photon Cloud");
        // Leaves any room still held on connecting, so the menu always starts outside a room.
        if (PhotonNetwork.room != null)
            PhotonNetwork.LeaveRoom();
    }

    void OnDisconnectedFromPhoton()
    {
        print("We disconencted from Photon Cloud");
    }

    void Start () {

        // Kept hidden until SAVE shows it after the statistics have arrived.
        Menu_start.SetActive(false);

        if (!BrainCloudWrapper.GetBC().IsAuthenticated())
            Application.LoadLevelAsync("LogIn");
        else
            ReadStatistics(); 

      
    }
    /// <summary>
    /// Despite its name, this loads the settings: it runs only once LVL is at least 1, which
    /// normally happens after StatsSuccess_Callback. It then sets save_false, so it runs only once.
    /// </summary>
    void SAVE()
    {
        if (LVL >= 1)
        {
            PL_name_UI.text   = PlayerPrefs.GetString("PlayerName");
            LVL_Slider        = PlayerPrefs.GetFloat("LVL_slider_");
            // The slider and the static index read the same stored key, so the resolution choice
            // is restored into both.
            scal.value        = PlayerPrefs.GetInt("resolution");
            IntResolution     = PlayerPrefs.GetInt("resolution");
            TouchSelect       = PlayerPrefs.GetInt("TouchSelect");
            tex.value         = PlayerPrefs.GetInt("Tex");
            sha.value         = PlayerPrefs.GetInt("Sha");
            dis.value         = PlayerPrefs.GetFloat("Dis");
            cameraDis.value   = PlayerPrefs.GetFloat("cameraDis");
            sensative_X.value = PlayerPrefs.GetFloat("SensativeX");
            sensative_Y.value = PlayerPrefs.GetFloat("SensativeY");
            sensativeAim.value= PlayerPrefs.GetFloat("SensativeAim");
            occlusion         = PlayerPrefs.GetInt("Ocl");
            Graph             = PlayerPrefs.GetInt("Gr");
            Application.targetFrameRate = PlayerPrefs.GetInt("FPS");
            Off_Scripts.On_Off = PlayerPrefs.GetInt("Gui");

            LVL_Text.text     = "" + LVL;
            LVL_Slider_UI.value = LVL_Slider;
            // Shows progress as a rounded percentage; for example, LVL_Slider 50 with a maximum of
            // 200 gives 25%.
            LVL_Exp.text = Mathf.Round((LVL_Slider / LVL_Slider_UI.maxValue)*100) + "%";

            LVL_plus          = LVL;

            Menu_start.SetActive(true);
            start.SetActive(false);
            save_false        = true;
            wait.SetActive(false);
        }
        
    }
    public void ContSit()
    {
        Application.LoadLevelAsync("ControlsSit");
    }
    public void Sittings_Cont()
    {
        // Same toggle pattern as the other panel methods: a second press closes the panel, and
        // opening it hides every other panel.
        sittings_controls = !sittings_controls;
        if (sittings_controls == false)
        {
            sitting_Controls.SetActive(false);
        }
        if (sittings_controls == true)
        {
            sitting_Controls.SetActive(true);
            Pozdravlenie_UI.SetActive(false);
            start.SetActive(false);
            sitting.SetActive(false);
            issled.SetActive(false);
            sittings = false;
            issledovan = false;
        }
    }
    public void On_Gui()
    {
        // Off_Scripts.On_Off is persisted under the "Gui" key in Update and restored in SAVE.
        Off_Scripts.On_Off = 1;
    }
    public void Off_GUI()
    {
        Off_Scripts.On_Off = 0;
    }

    public void FPS30()
    {
        Application.targetFrameRate = 30;
    }
    public void FPS60()
    {
        Application.targetFrameRate = 60;
        
    }

    public void Graph_on()
    {
        Graph = 1;
    }
    public void Graph_off()
    {
        Graph = 0;
    }
    public void Grass_on()
    {
        TerrainSit.Grass = 1;
    }
    public void Grass_off()
    {
        TerrainSit.Grass = 0;
    }

    public void TouchSitClassic()
    {
        TouchSelect = 1;
    }
    public void TouchSitNew()
    {
        TouchSelect = 0;
    }

    public void Spasibo()
    {
  
            // Shows or hides the level-up panel; it is also forced open by Update when a level-up
            // happens.
            pozdravlenie = !pozdravlenie;
            if (pozdravlenie == false)
            {
                Pozdravlenie_UI.SetActive(false);
            }
            if (pozdravlenie == true)
            {
                Pozdravlenie_UI.SetActive(true);
                start.SetActive(false);
                sitting.SetActive(false);
                issled.SetActive(false);
                sitting_Controls.SetActive(false);
                sittings = false;
                issledovan = false;
            }

    }
    public void START()
    {
        // Opening the start panel hides the settings, research, level-up and controls panels and
        // clears their flags.
        starter = !starter;
        if (starter == false)
        {
            start.SetActive(false);
        }
        if (starter == true)
        {
            start.SetActive(true);
            sitting.SetActive(false);
            issled.SetActive(false);
            Pozdravlenie_UI.SetActive(false);
            sitting_Controls.SetActive(false);
            sittings = false;
            issledovan = false;
        }
    }

    public void ISSLEDOVANIA()
    {
        issledovan = !issledovan;
        if (issledovan == false)
        {
            issled.SetActive(false);
        }
        if (issledovan == true)
        {
            issled.SetActive(true);
            sitting.SetActive(false);
            start.SetActive(false);
            Pozdravlenie_UI.SetActive(false);
            sitting_Controls.SetActive(false);
            sittings = false;
            starter = false;
        }
    }
    public void SITTINGS()
    {
        sittings = !sittings;
        if (sittings == false)
        {
            sitting.SetActive(false);
        }
        if (sittings == true)
        {
            sitting.SetActive(true);
            issled.SetActive(false);
            start.SetActive(false);
            Pozdravlenie_UI.SetActive(false);
            sitting_Controls.SetActive(false);
            issledovan = false;
            starter = false;
        }
    }

    public void EXIT()
    {

        Application.Quit();
    }

	void Update () {
        if (save_false == false)
        {
            SAVE();
        }

        // These are applied every frame, so moving a slider takes effect immediately, even before
        // SAVE has run.
        QualitySettings.masterTextureLimit = (int)tex.value;
        QualitySettings.shadowDistance = (int)sha.value;
        QualitySettings.lodBias = dis.value;
        CameraSit.Far = cameraDis.value;
        Sensative.x = sensative_X.value;
        Sensative.y = sensative_Y.value;
        Sensative.aimSens = sensativeAim.value;

        // The slider value is truncated to an int and selects one of the fixed sizes below; any
        // other value keeps the previous width and height.
        IntResolution = (int)scal.value;
        if (IntResolution == 0)
        {
            width = 800;
            height = 480;
            StringWidth = width.ToString();
            StringHeight = height.ToString();
        }
        if (IntResolution == 1)
        {
            width = 1280;
            height = 800;
            StringWidth = width.ToString();
            StringHeight = height.ToString();
        }
        if (IntResolution == 2)
        {
            width = 1280;
            height = 800;
            StringWidth = width.ToString();
            StringHeight = height.ToString();
        }
        

        // Called every frame with the currently selected size and the FullScreen flag.
        Screen.SetResolution(width, height,FullScreen);
        resolution_UI.text = width + "X" + height;



        PL_name = PL_name_UI.text;
        // While the field is shorter than 3 characters, a new random number from 0 to 998 is drawn
        // every frame, for example "Noob 417".
        if (PL_name_UI.text.Length < 3)
        {
                PL_name = "Noob " + Random.Range(0, 999);
        }
        CountPlayers_.text = "" + PhotonNetwork.countOfPlayers + " :Игроков/Ping: " + PhotonNetwork.GetPing();

        // After loading, every setting is written back to PlayerPrefs each frame, so changes
        // persist without a separate save action.
        if (save_false == true)
        { 
            PlayerPrefs.SetString("PlayerName", PL_name);
            PlayerPrefs.SetFloat("SensativeX", sensative_X.value);
            PlayerPrefs.SetFloat("SensativeY", sensative_Y.value);
            PlayerPrefs.SetFloat("SensativeAim", sensativeAim.value);
            PlayerPrefs.SetFloat("LVL_slider_", LVL_Slider);
            PlayerPrefs.SetInt("resolution", IntResolution);
            PlayerPrefs.SetInt("TouchSelect", TouchSelect);
            PlayerPrefs.SetInt("Tex", (int)tex.value);
            PlayerPrefs.SetInt("Sha", (int)sha.value);
            PlayerPrefs.SetFloat("Dis", dis.value);
            PlayerPrefs.SetFloat("cameraDis", cameraDis.value);
            PlayerPrefs.SetInt("Ocl", occlusion);
            PlayerPrefs.SetInt("Gr", Graph);
            PlayerPrefs.SetInt("Grass", TerrainSit.Grass);
            PlayerPrefs.SetInt("FPS", Application.targetFrameRate);
            PlayerPrefs.SetInt("Gui", Off_Scripts.On_Off);
            // Only the values 0 and 1 change the camera flags; any other stored value leaves them
            // as they were.
            if (occlusion == 1)
                CameraSit.occlusion_on_off = true;
            if (occlusion == 0)
                CameraSit.occlusion_on_off = false;

            if (Graph == 1)
                CameraSit.Graph_on_off = true;
            if (Graph == 0)
                CameraSit.Graph_on_off = false;

            LVL_Text.text = "" + LVL;
            zoloto_UI.text = zoloto + " G";
            serebro_UI.text = serebro + " C";
            LVL_Slider_UI.value = LVL_Slider;
            Pozdravlenie_text.text = "" + LVL;

            // A level-up happens once progress reaches the threshold taken from brainCloud.
            if (LVL_Slider >= LVL_Slider_UI.maxValue)
            {
                pozdravlenie = true;
                Pozdravlenie_UI.SetActive(true);
                PlayerPrefs.SetInt("LVL_", LVL);
                PlayerPrefs.SetFloat("LVL_slider_", LVL_Slider);
                PlayerPrefs.SetInt("zoloto", zoloto);
                PlayerPrefs.SetInt("serebro", serebro);

                LVL_Text.text = "" + LVL;
                LVL_Slider_UI.value = LVL_Slider;
                // The threshold is subtracted only when progress is at least 10; for example, 250
                // with a maximum of 200 leaves 50.
                if (LVL_Slider >= 10)
                    LVL_Slider -= LVL_Slider_UI.maxValue;

                // Rewards use the level before the increase; for example, at LVL 3 this adds 1
                // level, raises the threshold by 400, and gives 1300 silver and 3 gold.
                save_LVL++;
                save_LVL_Slider_max += (100*LVL) + 100;
                save_serebro += 1000 + 100 * LVL;
                save_zoloto += LVL;

                // The same deltas are applied locally and then sent to the server, so the local
                // values match without a fresh read.
                serebro += save_serebro;
                zoloto  += save_zoloto;
                LVL     += save_LVL;
                LVL_Slider_UI.maxValue += save_LVL_Slider_max;

                SaveStatisticsToBrainCloud();
                save_serebro = 0;
                save_zoloto = 0;
                save_LVL = 0;
                save_LVL_Slider_max = 0;
                // The percentage is recomputed against the raised threshold.
                LVL_Exp.text = Mathf.Round((LVL_Slider / LVL_Slider_UI.maxValue) * 100) + "%";
            }
        }
        if (PL_name == PL_name + "(SG)")
        {
            GAME.riffle = 6;
        }

    }
}
