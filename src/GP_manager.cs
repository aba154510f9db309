/*
 * Runs the in-game HUD and match flow for a mission scene. Start resets the shared static
 * PlayerPref state from the inspector mission settings, loads saved cash, medals, grenades and
 * armor from PlayerPrefs, and fills the HUD. Other scripts then call in (Health, Ammo, KillEnemy,
 * usearmor, Timeover, the zoom and menu buttons) to update text, images and saved statistics.
 * KillEnemy checks whether the mission is won, which leads to GameCompleted; Timeover and
 * Hostage.Die lead to GameOver. Both end screens pay cash, save it and set Time.timeScale to 0, so
 * Replay, Resume, NextMission and Home set it back to 1 before play continues.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GP_manager : MonoBehaviour
{
    public bool is_apply_change;
    public GP_MainC GPMain;

    /// <summary>
    /// Inspector-grouped references to the main HUD; Health, usearmor, armorend and the zoom
    /// methods switch these objects by reference, so unassigned entries throw when those methods
    /// run.
    /// </summary>
    [System.Serializable]

    public class GP_MainC
    {
        public Text TxtCash;
        public Text TxtMedal;
        public Text TxtHealth;
        public Text TxtBulletLeft;
        public Text TxtTime;
        public Text TxtKill;
        public Text TxtAmmo;
        public Text TxtGarnade;
        public Text TxtArmor;

        //for image
        public Image ImgArmor;
        public Image PowerBar;
        public GameObject crossHair1;
        public GameObject crossCentre;
        public GameObject Menu;
        public GameObject Pause;
        public GameObject FPSMenu;

        public GameObject GlowArmor;
        /// <summary>
        /// Health looks up children named bar_simple and bar_glow under this object on every call,
        /// and each needs an Image component.
        /// </summary>
        public GameObject powerbar;
        public GameObject ArmorAds;

        public GameObject healthanimation;
    }

    public Zoom GPZoom;
    [System.Serializable]
    public class Zoom
    {
        public GameObject Zoomimage;
        public GameObject MainMenu;
        public GameObject Jump;
        public GameObject garnade;
        public GameObject Gun;
        public GameObject MoveInput;

        public Slider ZoomSlider;
        public Camera WeaponCamera;
    }

    public GP_GameComplete GPGameCompleted;

    [System.Serializable]

    public class GP_GameComplete
    {
        public Text TxtCash;
        public Text TxtQuest;
        public Text Hint;
        public GameObject Gamecompleted;

    }

    public GP_GamePause GPGamePause;

    [System.Serializable]
    public class GP_GamePause
    {
        public Text hint;
        public GameObject Pause;
        public AudioSource music;
    }

    public GP_GameOver GPGameOver;

    [System.Serializable]
    public class GP_GameOver
    {
        public GameObject GameOver;
        public Text Cash;
        public Text Quest;
        public Text Hint;

    }

    public GP_MissionInfo GPMissionInfo;

    /// <summary>
    /// Per-mission goals set in the inspector; Resetvalues copies them into PlayerPref at scene
    /// start, and CheckMissionCompleteCondition reads IsExtraItemPick and TotalExtraItemPick from
    /// here directly.
    /// </summary>
    [System.Serializable]
    public class GP_MissionInfo
    {
        public int TotalExtraItemTime;
        public bool IsExtraItemPick;
        public int TotalExtraItemPick;
    }

    private WeaponEffects WeaponEffectsComponent;

    private float minutes;
    private float seconds;
    /// <summary>
    /// Elapsed play time in seconds; as a static it is shared by all instances until Resetvalues
    /// zeroes it, FixedUpdate advances it and saveTotalTime adds it to the lifetime total.
    /// </summary>
    public static float timer;

    /// <summary>
    /// Last bullet count written by Ammo, compared on each call to skip text writes when nothing
    /// changed.
    /// </summary>
    private int bulletLeft;

    public AllMissionInfo info;
    public string[] hints;

    /// <summary>
    /// Start value for the armor drain tween; StartArmor sets it back to 1 before each run.
    /// </summary>
    private float armorFill = 1f;
    // Use this for initialization
    void Start()
    {
        AudioListener.volume = 1f;
        // Runs first so the PlayerPref counters read below start from this mission's baseline,
        // e.g. KillEnemy is 0 and the kill text shows 0/TotalEnemy.
        Resetvalues();

        // Needs the main camera to carry CameraControl whose playerObj holds FPSPlayer; Timeover
        // uses this cached WeaponEffects for its explosion.
        WeaponEffectsComponent = Camera.main.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>().WeaponEffectsComponent;
        PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller");
        PlayerPref.TotalMedal = PlayerPrefs.GetInt("TotalMedal");
        // Copied into a static so Hostage can decide whether its death ends the game.
        PlayerPref.is_apply_chang = is_apply_change;
        // Every slider change, including the one Zoom_in1 makes by setting the value to 25, goes
        // through ValueChangeCheck and updates PlayerPref.Fov.
        GPZoom.ZoomSlider.onValueChanged.AddListener((a) =>
        {
            ValueChangeCheck();
        });

        GPMain.TxtKill.text = PlayerPref.KillEnemy + "/" + PlayerPref.TotalEnemy;

        // Offset by one so the first Ammo call always sees a difference and writes the ammo text.
        bulletLeft = PlayerPref.BulletLeft + 1;
        GPMain.TxtCash.text = PlayerPref.TotalDoller.ToString();
        GPMain.TxtMedal.text = PlayerPref.TotalMedal.ToString();

        CrossHairHide();
        // Stores the enemy count under a per-mission key, e.g. mission 3 writes "Total Enemy In
        // Mission 3".
        PlayerPrefs.SetInt("Total Enemy In Mission " + PlayerPref.MissionNo ,PlayerPref.TotalEnemy);

        PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade");
        PlayerPref.TotalArmor = PlayerPrefs.GetInt("TotalArmor");
        GPMain.TxtGarnade.text = PlayerPref.TotalGrenade.ToString("00");
        GPMain.TxtArmor.text = PlayerPref.TotalArmor.ToString("00");

        // Decides whether the armor offer shows from the TotalArmor just loaded, and clears both
        // armor-active flags.
        ArmorAdsShow();



         Admob_Ads.instance.hide_BannerAds();


    }


    void Resetvalues()
    {
        timer = 0f;
        PlayerPref.DefuseBombTime = GPMissionInfo.TotalExtraItemTime;
        PlayerPref.isExtraItemPick = GPMissionInfo.IsExtraItemPick;
        PlayerPref.ExtraTask_achivement = 0;
        PlayerPref.TotalExtraTask = GPMissionInfo.TotalExtraItemPick;

        PlayerPref.Fov = 15;
        PlayerPref.Health = 100;
        PlayerPref.KillEnemy = 0;

        PlayerPref.IsGameOver = false;
        PlayerPref.IsGamePause = false;
        PlayerPref.isMinesTextShow = false;
        PlayerPref.isGarnadeThrough = false;
    }



    public void ValueChangeCheck()
    {
        // The float slider value is truncated, e.g. 25.7 becomes Fov 25. Clearing IsGameOver and
        // IsGamePause below means a slider move lets Update and FixedUpdate run again.
        PlayerPref.Fov = (int)GPZoom.ZoomSlider.value;
        PlayerPref.IsGameOver = false;
        PlayerPref.IsGamePause = false;

    }

    // Update is called once per frame
    void Update()
    {

        // While over or paused, the Android back key is ignored, so it cannot reopen the pause
        // menu over an end screen.
        if (PlayerPref.IsGameOver || PlayerPref.IsGamePause) return;

        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            GPMain.Pause.SetActive(true);
            Time.timeScale = 0;
        }

    }


    void FixedUpdate()
    {
       
        if (PlayerPref.IsGameOver || PlayerPref.IsGamePause) return;

        // Inside FixedUpdate, Time.deltaTime is the fixed step, and with Time.timeScale at 0
        // FixedUpdate stops, so the clock freezes on pause and end screens.
        timer += Time.deltaTime;

        // Splits seconds into a clock, e.g. timer 125.4 gives minutes 2 and seconds 5, shown as
        // 2:05.
        minutes = Mathf.Floor(timer / 60);
        seconds = Mathf.Floor(timer % 60);

        GPMain.TxtTime.text = string.Format("{0:0}:{1:00}", minutes, seconds);

    }

    /// <summary>
    /// Ends the match by detonation at point: deals 200 damage to the object named FPS Player,
    /// empties the health bar, plays the explosion there, then calls GameOver after one second of
    /// scaled time.
    /// </summary>
    public void Timeover(Vector3 point)
    {
        GameObject.Find("FPS Player").GetComponent<FPSPlayer>().ApplyDamage(200, null, false);
        Health(0);
        WeaponEffectsComponent.ExplosionEffect(point);
        Invoke("GameOver", 1f);
    }

    public void Health(float health)
    {
        // The clamped value is stored truncated while the branch below uses it rounded; e.g. 39.6
        // is stored as 39 but rounds to 40, so the plain bar stays on.
        PlayerPref.Health = (int)Mathf.Clamp(health, 0, 100);

        // At 40 or above the plain bar shows; below it the glow bar and the health warning
        // animation show instead.
        if (Mathf.Clamp(Mathf.Round(health), 0, 100) >= 40)
        {
            GPMain.powerbar.transform.FindChild("bar_simple").gameObject.SetActive(true);
            GPMain.powerbar.transform.FindChild("bar_glow").gameObject.SetActive(false);
            GPMain.healthanimation.SetActive(false);
        }
        else 
        {
            GPMain.healthanimation.SetActive(true);
            GPMain.powerbar.transform.FindChild("bar_simple").gameObject.SetActive(false);
            GPMain.powerbar.transform.FindChild("bar_glow").gameObject.SetActive(true);
        }


        // Both bars get the same fill, e.g. health 75 gives 0.75, so whichever one is active shows
        // the same level.
        GPMain.powerbar.transform.FindChild("bar_simple").GetComponent<Image>().fillAmount = PlayerPref.Health * 0.01f;
        GPMain.powerbar.transform.FindChild("bar_glow").GetComponent<Image>().fillAmount = PlayerPref.Health * 0.01f;


    }

    public void usegarnade()
    {
        // Works from the saved count and writes it back, so the grenade stock carries between
        // missions; a saved 0 becomes -1 and is clamped back to 0.
        PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade");

            PlayerPref.TotalGrenade--;
            PlayerPref.TotalGrenade = Mathf.Clamp(PlayerPref.TotalGrenade, 0, PlayerPref.TotalGrenade);
            PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
        GPMain.TxtGarnade.text = Mathf.Clamp(PlayerPref.TotalGrenade, 0, PlayerPref.TotalGrenade).ToString();
        
    }

    /// <summary>
    /// Consumes one saved armor only when no armor is active and the saved count is at least one;
    /// otherwise nothing changes.
    /// </summary>
    public void usearmor()
    {
        PlayerPref.TotalArmor = PlayerPrefs.GetInt("TotalArmor");
        if (!PlayerPref.IsPickArmor)
            if (PlayerPref.TotalArmor >= 1)
            {

                PlayerPref.TotalArmor--;
                PlayerPref.TotalArmor = Mathf.Clamp(PlayerPref.TotalArmor, 0, PlayerPref.TotalArmor);
                PlayerPrefs.SetInt("TotalArmor", PlayerPref.TotalArmor);

                GPMain.TxtArmor.text = PlayerPref.TotalArmor.ToString("00");

                GPMain.ImgArmor.fillAmount = 1;
                // IsPickArmor blocks a second use until armorend or ArmorAdsShow clears it.
                PlayerPref.IsPickArmor = true;
                GPMain.GlowArmor.SetActive(true);
                gameObject.GetComponent<ExtraItemADs>().armorPick_in();
            }
    }

    /// <summary>
    /// Shows the armor offer only when no armor is left in stock, and resets the active-armor flags
    /// either way.
    /// </summary>
    public void ArmorAdsShow()
    {
        PlayerPref.IsPickArmor = false;
        PlayerPref.IsStartArmor = false;
        if (PlayerPref.TotalArmor <= 0)
        {
            GPMain.ArmorAds.SetActive(true);
        }
        else
        {
            GPMain.ArmorAds.SetActive(false);
        }
    }

    public void StartArmor()
    {
        // The upgrade level is written as 3 and read straight back, so the drain always lasts 3 *
        // 5 = 15 seconds.
        PlayerPrefs.SetInt("upgradearmor", 3);
        float time = PlayerPrefs.GetInt("upgradearmor") * 5;
        armorFill = 1f;
        // iTween passes each value from 1 down to 0 to UpdateArmor and calls armorend when done;
        // both callbacks are given as name strings, so they must keep these names.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", armorFill, "to", 0f, "time", time, "onupdate", "UpdateArmor", "oncomplete", "armorend"));
    }
    void UpdateArmor(float newvalue)
    {
        GPMain.ImgArmor.fillAmount = newvalue;
    }
    /// <summary>
    /// Clears both armor flags and rechecks the stock, so the armor offer reappears when none is
    /// left.
    /// </summary>
    void armorend()
    {
        PlayerPref.IsPickArmor = false;
        PlayerPref.IsStartArmor = false;
        GPMain.GlowArmor.SetActive(false);
        ArmorAdsShow();
    }

    /// <summary>
    /// Compares PlayerPref.BulletLeft with the cached bulletLeft and rewrites the HUD only when
    /// they differ.
    /// </summary>
    public void Ammo()
    {

        if (bulletLeft != PlayerPref.BulletLeft)
        {
            bulletLeft = PlayerPref.BulletLeft;
            GPMain.TxtAmmo.text = PlayerPref.BulletLeft + "/" + PlayerPref.Ammo;
        }
    }

    /// <summary>
    /// PlayerPref.KillEnemy is only read here, so the caller updates it first; this refreshes the
    /// counter, saves three kill statistics, checks for a win and lets an optional Target component
    /// check its area.
    /// </summary>
    public void KillEnemy()
    {
        GPMain.TxtKill.text = PlayerPref.KillEnemy + "/" + PlayerPref.TotalEnemy;
        saveTotalEnemiesInMission();
        SaveTotalEnemiesKillInAllMission();
        SaveTotalEnemiesKillByWeapon();

        CheckMissionCompleteCondition();


        if (gameObject.GetComponent<Target>())
        {
            gameObject.GetComponent<Target>().checkClearArea();

        }
    }

    /// <summary>
    /// Wins when kills reach the enemy total; missions with extra items also need
    /// ExtraTask_achivement at or above TotalExtraItemPick. If all enemies are down but no extra
    /// item is collected, the target task text shows instead. On a win, GameCompleted runs after 2
    /// seconds and TimeControll after 3, both through Invoke.
    /// </summary>
    public void CheckMissionCompleteCondition()
    {
        if (PlayerPref.KillEnemy >= PlayerPref.TotalEnemy)
        {
            if (GPMissionInfo.IsExtraItemPick)
            {
                if (PlayerPref.ExtraTask_achivement >= GPMissionInfo.TotalExtraItemPick)
                {
                    if (GameObject.Find("GP_Manager").GetComponent<GP_animation>())
                    {
                        GameObject.Find("GP_Manager").GetComponent<GP_animation>().ExtraTaskCompleteHide();
                    }
                    ratesusandlevelcompletesave();
                    Invoke("GameCompleted", 2f);
                    Invoke("TimeControll", 3f);
                }

                if (PlayerPref.ExtraTask_achivement == 0)
                {
                    if (GameObject.Find("GP_Manager").GetComponent<GP_animation>())
                    {
                        GameObject.Find("GP_Manager").GetComponent<GP_animation>().TargetTaskTextShow();
                    }
                }


            }
            else
            {
                ratesusandlevelcompletesave();
                Invoke("GameCompleted", 2f);
                Invoke("TimeControll", 3f);
            }
        }
    }

    /// <summary>
    /// Queues the rating prompt only when online and not yet rated (RateUs sets IsRate to 1). It
    /// then unlocks the next mission if the saved count has not passed this one, e.g. finishing
    /// mission 3 with 3 unlocked saves 4.
    /// </summary>
    public void ratesusandlevelcompletesave()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
        }
        else if (PlayerPrefs.GetInt("IsRate") == 0)
        {
            StartCoroutine(EnjoyingWindow_in());
        }


        var leveldata = PlayerPrefs.GetInt("Total_unlock_levels");
        if (leveldata <= PlayerPref.MissionNo)
        {
            PlayerPrefs.SetInt("Total_unlock_levels", PlayerPref.MissionNo + 1);
        }

        // Mission 5 sets the unlock count to 5, overwriting the value written just above.
        if (PlayerPref.MissionNo == 5)
        {
            PlayerPrefs.SetInt("Total_unlock_levels", 5);
        }
    }



    /// <summary>
    /// Called by name through Invoke from CheckMissionCompleteCondition.
    /// </summary>
    void TimeControll()
    {
        Time.timeScale = 0f;
    }


    /// <summary>
    /// Keeps the best kill count per mission; the key has no space before the number, e.g. mission
    /// 3 uses "Total Enemies Kill In Mission3".
    /// </summary>
    public void saveTotalEnemiesInMission()
    {

        if (PlayerPref.KillEnemy > PlayerPrefs.GetInt("Total Enemies Kill In Mission" + PlayerPref.MissionNo))
        {
            PlayerPrefs.SetInt("Total Enemies Kill In Mission" + PlayerPref.MissionNo, PlayerPref.KillEnemy);
        }

    }

    public void SaveTotalEnemiesKillInAllMission()
    {

        var TotalEnemiesKillUntilNow = PlayerPrefs.GetInt("Total Enemies Kills In All Missions");
        TotalEnemiesKillUntilNow++;
        PlayerPrefs.SetInt("Total Enemies Kills In All Missions", TotalEnemiesKillUntilNow);
    }

    /// <summary>
    /// Each distinct PlayerPref.CurrentWeaponName gets its own kill tally key.
    /// </summary>
    public void SaveTotalEnemiesKillByWeapon()
    {

        var killsByWeapon = PlayerPrefs.GetInt("Total Enemies Kills By Weapon " + PlayerPref.CurrentWeaponName);
        killsByWeapon++;
        PlayerPrefs.SetInt("Total Enemies Kills By Weapon " + PlayerPref.CurrentWeaponName, killsByWeapon);
    }

    /// <summary>
    /// The key is built from the shot type, e.g. "HeadShot" uses "Total HeadShot", and only that
    /// type also plays the headshot animation.
    /// </summary>
    public void SaveTotalHeadShoot(string shottype)
    {
        var totalShots = PlayerPrefs.GetInt("Total " + shottype);
        totalShots++;
        if (shottype == "HeadShot")
        {
            gameObject.GetComponent<ExtraItemADs>().headshoot_in();
        }
        PlayerPrefs.SetInt("Total " + shottype, totalShots);
    }


    /// <summary>
    /// Adds the current scene's timer to the saved lifetime total of seconds played.
    /// </summary>
    public void saveTotalTime()
    {
        PlayerPref.TotalTimePlayed = PlayerPrefs.GetFloat("Total Time Played");
        PlayerPref.TotalTimePlayed += timer;
        PlayerPrefs.SetFloat("Total Time Played", PlayerPref.TotalTimePlayed);
    }




    /// <summary>
    /// Shows the results screen: mutes audio, marks the game over so Update and FixedUpdate stop,
    /// saves play time, and awards 12 cash plus 2 per kill, e.g. 7 kills gives +26, saved to
    /// TotalDoller.
    /// </summary>
    public void GameCompleted()
    {


        // The second argument is 0 or 1, picked at random with even odds.
        StartCoroutine(Admob_Ads.instance.Show_Unity_AdmobInterStitial(0.2f, Random.Range(0, 100) % 2));
        Admob_Ads.instance.show_BannerAds();


        AudioListener.volume = 0f;
        GPGamePause.music.Pause();
        PlayerPref.IsGameOver = true;
        saveTotalTime();
        GPGameCompleted.Gamecompleted.SetActive(true);
        GPMain.Menu.SetActive(false);
        GPMain.FPSMenu.SetActive(false);
        // Integer Random.Range excludes the upper bound, so any index is in range, but an empty
        // hints array makes this throw.
        GPGameCompleted.Hint.text = hints[Random.Range(0, hints.Length)];
        GPGameCompleted.TxtQuest.text = PlayerPref.TotalQuest.ToString();
        PlayerPref.TotalDoller += (12 + (PlayerPref.KillEnemy * 2));
        GPGameCompleted.TxtCash.text = "+" + (12 + (PlayerPref.KillEnemy * 2));
        PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Rewrites the HUD counters from the in-memory PlayerPref values without rereading
    /// PlayerPrefs. Unity also calls a method with this name in the editor when the component is
    /// added or reset.
    /// </summary>
    public void Reset()
    {
        GPMain.TxtCash.text = PlayerPref.TotalDoller.ToString();
        GPMain.TxtMedal.text = PlayerPref.TotalMedal.ToString();
         GPMain.TxtGarnade.text = PlayerPref.TotalGrenade.ToString("00");
          GPMain.TxtArmor.text = PlayerPref.TotalArmor.ToString("00");
    }

    public void CrossHairColer_red()
    {
        if (GPMain.crossHair1.GetComponent<Image>().color != Color.red)
        {
            GPMain.crossHair1.GetComponent<Image>().color = Color.red;
        }

       GPMain.crossHair1.GetComponent<Image>().color = Color.red;

    }

    public void CrossHairColer_white()
    {
        GPMain.crossHair1.GetComponent<Image>().color = Color.white;
        if (GPMain.crossHair1.GetComponent<Image>().color != Color.white)
        {
            GPMain.crossHair1.GetComponent<Image>().color = Color.white;
        }
    }

    public void CrossHairHide()
    {
        GPMain.crossHair1.SetActive(false);
    }

    public void CrossHairShow()
    {
        GPMain.crossHair1.SetActive(true);
    }



    /// <summary>
    /// Hides the on-screen controls at once; after 0.25 seconds SetLayerOnAll moves the current gun
    /// to layer 22 and shows the zoom image. Setting the slider also fires ValueChangeCheck if the
    /// value changes, which writes the same Fov.
    /// </summary>
    public void Zoom_in1()
    {
        GPZoom.MainMenu.SetActive(false);
        GPZoom.Jump.SetActive(false);
        GPZoom.garnade.SetActive(false);
        GPZoom.Gun.SetActive(false);
        GPZoom.MoveInput.SetActive(false);
        StartCoroutine(SetLayerOnAll(22, 0.25f));
        GPZoom.ZoomSlider.value = 25;
        PlayerPref.Fov = (int)GPZoom.ZoomSlider.value;

        GPMain.crossHair1.GetComponent<Image>().enabled = false;
        GPMain.crossCentre.GetComponent<Image>().enabled = false;
        CrossHairHide();

        PlayerPref.IsZoom = true;

    }

    /// <summary>
    /// Returns the gun to layer 8 with no delay, sets the weapon camera back to a 90 degree view
    /// and re-enables the crosshair images, though the crosshair object itself stays hidden.
    /// </summary>
    public void Zoom_out()
    {
        PlayerPref.IsZoom = false;
        GPZoom.Zoomimage.SetActive(false);
        GPZoom.MainMenu.SetActive(true);
        GPZoom.Jump.SetActive(true);
        GPZoom.garnade.SetActive(true);
        GPZoom.Gun.SetActive(true);
        GPZoom.MoveInput.SetActive(true);

        StartCoroutine(SetLayerOnAll(8, 0f));
        GPZoom.WeaponCamera.fieldOfView = 90f;

        GPMain.crossHair1.GetComponent<Image>().enabled = true;
        GPMain.crossCentre.GetComponent<Image>().enabled = true;
        CrossHairHide();
    }

    /// <summary>
    /// Waits delay seconds of scaled time. GetComponentsInChildren with true includes the gun
    /// itself and inactive children, so the whole hierarchy changes layer; only layer 22 turns the
    /// zoom image on.
    /// </summary>
    IEnumerator SetLayerOnAll(int layer,float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject obj = PlayerPref.CurrentGun;

        CrossHairHide();

        obj.layer = layer;
        foreach (Transform child in obj.GetComponentsInChildren<Transform>(true))
            child.gameObject.layer = layer;

        if (layer == 22)
        {
            GPZoom.Zoomimage.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike Ammo, the caller passes both counts and the text is rewritten on every call.
    /// </summary>
    public void Amo(int amo, int bulletleft)
    {
        GPMain.TxtBulletLeft.text = bulletleft + "/" + amo;
    }

    /// <summary>
    /// Sets the time scale back to 1 before reloading, since the pause and end screens leave it at
    /// 0.
    /// </summary>
    public void Replay()
    {
        PlayerPref.IsReplayGame = true;

         Admob_Ads.instance.hide_BannerAds();


        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Undoes Pause: restores volume, starts or resumes the music according to the music setting,
    /// and lets Update and FixedUpdate run again.
    /// </summary>
    public void Resume()
    {
        AudioListener.volume = 1f;
        musiconnoff();
        Time.timeScale = 1f;
        PlayerPref.IsGamePause = false;
         Admob_Ads.instance.hide_BannerAds();

    }

    /// <summary>
    /// The mission arrays are indexed from zero, so mission n reads index n-1; e.g. after mission 2
    /// the next mission is 3, which reads index 2 and loads Hospital Scene 3_4. Needs a GameObject
    /// named AllMissionInfo in the scene.
    /// </summary>
    public void NextMission()
    {

         Admob_Ads.instance.hide_BannerAds();


        var mission  = PlayerPref.MissionNo + 1;
        // Max keeps a higher unlock count that is already saved.
        PlayerPrefs.SetInt("Total_unlock_levels", Mathf.Max(PlayerPrefs.GetInt("Total_unlock_levels"), mission));
        Time.timeScale = 1f;

        PlayerPref.IsComeFromMenu = true;

        info = GameObject.Find("AllMissionInfo").GetComponent<AllMissionInfo>();

        PlayerPref.LevelNo = mission;
        PlayerPref.MissionNo = mission;
        PlayerPref.MissionTask = info.MissionTask[mission - 1];
        PlayerPref.MissionName = info.MissionName[mission - 1];
        PlayerPref.TotalEnemy = info.TotalKillInMission[mission - 1];
        if (PlayerPref.LevelNo == 1 || PlayerPref.LevelNo == 2)
        {
            Application.LoadLevel("Hospital Scene 1_2");
        }
        else if (PlayerPref.LevelNo == 3 || PlayerPref.LevelNo == 4)
        {
            Application.LoadLevel("Hospital Scene 3_4");
        }
        else if (PlayerPref.LevelNo == 3 || PlayerPref.LevelNo == 5)
        {
            Application.LoadLevel("Hospital Scene 5");
        }
        else if (PlayerPref.LevelNo == 6 || PlayerPref.LevelNo == 7)
        {
            Application.LoadLevel("Hospital Scene 6_7");
        }
        else if (PlayerPref.LevelNo == 8 || PlayerPref.LevelNo == 9 || PlayerPref.LevelNo == 10)
        {
            Application.LoadLevel("Hospital Scene 8_9_10");
        }

        PlayerPref.IsComeFromMenu = true;
        PlayerPref.IsReplayGame = false;

    }

    /// <summary>
    /// Saves play time and loads scene 0 with time running.
    /// </summary>
    public void Home()
    {
         Admob_Ads.instance.hide_BannerAds();


        Time.timeScale = 1f;
        saveTotalTime();
        Application.LoadLevel(0);
    }

   /// <summary>
   /// Mutes audio, freezes time and picks a random hint. Both bottom panels are hidden first, then
   /// only BOTTOM is shown when online or only BOTTOM_withoutnet when offline.
   /// </summary>
   public void Pause()
    {

        StartCoroutine(Admob_Ads.instance.Show_Unity_AdmobInterStitial(0.1f, Random.Range(0, 100) % 2));
        Admob_Ads.instance.show_BannerAds();


       AudioListener.volume = 0f;
        GPGamePause.music.Pause();

       Time.timeScale = 0f;
        GPGamePause.hint.text = hints[Random.Range(0, hints.Length)];
        PlayerPref.IsGamePause = true;

        var panel = GPGamePause.Pause.transform.FindChild("Panel").gameObject;
        panel.transform.FindChild("BOTTOM").gameObject.SetActive(false);
        panel.transform.FindChild("BOTTOM_withoutnet").gameObject.SetActive(false);

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            panel.transform.FindChild("BOTTOM_withoutnet").gameObject.SetActive(true);
        }
        else
        {
                panel.transform.FindChild("BOTTOM").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Freeze and unfreeze time around the settings screen without touching the pause flag.
    /// </summary>
    public void setting()
    {
        Time.timeScale = 0f;
    }

    public void unsetting()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Uses the same payout as GameCompleted, 12 plus 2 per kill, so a lost match still earns cash.
    /// It turns on the main camera's ColorCorrectionCurves effect, so the camera must have that
    /// component.
    /// </summary>
    public void GameOver()
    {

         Admob_Ads.instance.show_BannerAds();

        AudioListener.volume = 0f;
        Camera.main.transform.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = true;
        GPGamePause.music.Pause();
        PlayerPref.IsGameOver = true;

        GPMain.Menu.SetActive(false);
        GPMain.FPSMenu.SetActive(false);
        GPGameOver.GameOver.SetActive(true);
        GPGameOver.Hint.text = hints[Random.Range(0,hints.Length)];
        GPGameOver.Quest.text = PlayerPref.TotalQuest.ToString();
        PlayerPref.TotalDoller += (12 + (PlayerPref.KillEnemy * 2));
        GPGameOver.Cash.text = "+" + (12 + (PlayerPref.KillEnemy * 2));
        PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);

        StartCoroutine(Admob_Ads.instance.Show_Unity_AdmobInterStitial(1f, Random.Range(0, 100) % 2));

        Time.timeScale = 0f;
    }

    public void healthTextanimate()
    {
        gameObject.GetComponent<ExtraItemADs>().healthfull_in();
    }

    public void magzinefullanimation()
    {
        gameObject.GetComponent<ExtraItemADs>().Resetmagzine();
    }









    /// <summary>
    /// When the music setting is 1 the track is started with Play; otherwise UnPause resumes a
    /// paused track.
    /// </summary>
    public void musiconnoff()
    {
        if (PlayerPrefs.GetInt("music") == 1)
        {
            GPGamePause.music.Play();
        }
        else
        {
            GPGamePause.music.UnPause();
        }
    }
    /// <summary>
    /// Waits in real time so the 2.7 second delay still passes after GameCompleted sets the time
    /// scale to 0.
    /// </summary>
    IEnumerator EnjoyingWindow_in()
    {
        yield return new WaitForSecondsRealtime(2.7f);
        gameObject.GetComponent<ExtraItemADs>().EnjoyingWindwoAnimate_in();

    }

    public void EnjoyingWindow_out()
    {
        gameObject.GetComponent<ExtraItemADs>().EnjoyingWindwoAnimate_out();
    }

    /// <summary>
    /// Opens the Google Play page built from the app's bundle identifier and sets IsRate so
    /// ratesusandlevelcompletesave stops queuing the prompt.
    /// </summary>
    public void RateUs(string url)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
        gameObject.GetComponent<ExtraItemADs>().RateusAnimate_out();
        PlayerPrefs.SetInt("IsRate", 1);
    }


}
