/*
 * Drives the game's HUD manager through a built mission scene, one xUnit fact per behaviour, and
 * checks UI text, visibility, fill amounts and saved PlayerPrefs. xUnit creates a new instance for
 * each fact, so the constructor resets the shared global state every time. Start must then be
 * called before anything touches gp, because it starts the mission and caches the manager.
 * Engine.Run advances simulated time, so timed effects are checked just before and just after
 * their threshold. Parallel runs are off because every fact shares static state such as
 * PlayerPrefs, Time and Application.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/jobs.md, then the rules they rest on, each through the scene that play/ builds.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Null until Start runs; the only place it is set is Start.
    /// </summary>
    GP_manager gp;

    public JobTests()
    {
        // Clears saved totals so values such as TotalDoller start from whatever the fact sets, not
        // from an earlier fact.
        PlayerPrefs.DeleteAll();
        // Several facts end with the time scale at zero, so it is put back to normal for the next
        // one.
        Time.timeScale = 1f;
        // Offline by default; facts that need the online pause bar or the rating prompt switch
        // reachability on themselves.
        Application.internetReachability = NetworkReachability.NotReachable;
        // Android is the default because the Escape fact expects the pause menu to open only on
        // Android.
        Application.platform = RuntimePlatform.Android;
        // One fact replaces BuildLevel with a wrapper, so the plain scene builder is restored for
        // every fact.
        Engine.BuildLevel = Scene.Build;
    }

    /// <summary>
    /// Mission 1 by default; facts that assert mission totals rely on mission 1 needing 3 kills.
    /// </summary>
    void Start(int mission = 1)
    {
        Scene.StartMission(mission);
        gp = Scene.Named("GP_Manager").GetComponent<GP_manager>();
    }

    static string Text(string name) => Scene.Named(name).GetComponent<Text>().text;
    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
    /// </summary>
    static bool Shown(string name) => Scene.Named(name).activeInHierarchy;
    static float Fill(string name) => Scene.Named(name).GetComponent<Image>().fillAmount;

    /// <summary>
    /// Each kill first raises PlayerPref.KillEnemy and then calls gp.KillEnemy, so the counter
    /// already includes that kill when the manager is told.
    /// </summary>
    void Kill(int kills)
    {
        for (int i = 0; i < kills; i++)
        {
            PlayerPref.KillEnemy++;
            gp.KillEnemy();
        }
    }

    /// <summary>
    /// Grenade and armor stocks show padded to two digits, while the kill counter of 5 and the
    /// game-over flag from an earlier run are reset. Mission 2's target of 4 is shown and saved.
    /// </summary>
    [Fact]
    public void MissionStartShowsSavedTotalsAndResetsTheRun()
    {
        PlayerPrefs.SetInt("TotalDoller", 50);
        PlayerPrefs.SetInt("TotalMedal", 2);
        PlayerPrefs.SetInt("TotalGarnade", 3);
        PlayerPrefs.SetInt("TotalArmor", 3);
        PlayerPref.KillEnemy = 5;
        PlayerPref.IsGameOver = true;
        Start(2);
        Assert.Equal(new[] { "50", "2", "03", "03", "0/4" }, new[] { "Cash", "Medal", "Grenades", "Armors", "Kill" }.Select(Text));
        Assert.False(Shown("ArmorAds"));
        Assert.False(Admob_Ads.instance.bannerShown);
        Assert.False(PlayerPref.IsGameOver);
        Assert.Equal(4, PlayerPrefs.GetInt("Total Enemy In Mission 2"));
    }

    /// <summary>
    /// 59.7 s shows 0:59, so seconds are cut off rather than rounded. 59.7 + 65.3 = 125 s then
    /// shows 2:05.
    /// </summary>
    [Fact]
    public void ClockShowsPlayedTime()
    {
        Start();
        Engine.Run(59.7f);
        Assert.Equal("0:59", Text("Time"));
        Engine.Run(65.3f);
        Assert.Equal("2:05", Text("Time"));
    }

    /// <summary>
    /// One second of play, then 2 s spent paused shows 0:01. Another second after Resume gives
    /// 0:02, and it stays 0:02 after game over. Calling unsetting after a pause or a game over must
    /// not restart the clock.
    /// </summary>
    [Fact]
    public void ClockStopsWhilePausedAndAfterGameOver()
    {
        Start();
        Engine.Run(1f);
        gp.Pause();
        gp.unsetting();
        Engine.Run(2f);
        Assert.Equal("0:01", Text("Time"));
        gp.Resume();
        Engine.Run(1f);
        gp.GameOver();
        gp.unsetting();
        Engine.Run(2f);
        Assert.Equal("0:02", Text("Time"));
    }

    /// <summary>
    /// 40 is the boundary: at 40 the plain bar is shown, and at 39 the glow bar and warning take
    /// over. Fill is health divided by 100.
    /// </summary>
    [Fact]
    public void HealthBarGlowsAndWarnsBelow40()
    {
        Start();
        gp.Health(40);
        Assert.True(Shown("bar_simple") && !Shown("bar_glow") && !Shown("HealthWarning"));
        Assert.Equal(0.4f, Fill("bar_simple"), 3);
        gp.Health(39);
        Assert.True(!Shown("bar_simple") && Shown("bar_glow") && Shown("HealthWarning"));
        Assert.Equal(0.39f, Fill("bar_glow"), 3);
    }

    /// <summary>
    /// With a stock of 1, the second use takes nothing, so both the text and the saved stock stay
    /// at 0.
    /// </summary>
    [Fact]
    public void GrenadeUseLowersTheSavedStockNeverBelowZero()
    {
        PlayerPrefs.SetInt("TotalGarnade", 1);
        Start();
        gp.usegarnade();
        gp.usegarnade();
        Assert.Equal("0", Text("Grenades"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalGarnade"));
    }

    /// <summary>
    /// With a stock of 2, two uses leave 1, because the second use while armor is already shown
    /// takes nothing. 7.5 s of 15 leaves half the fill. When armor runs out and stock remains, no
    /// ad is offered. After the last armor drains with stock 0, ArmorAds appears, and a further use
    /// shows no armor.
    /// </summary>
    [Fact]
    public void ArmorDrainsOver15SecondsThenOffersTheAd()
    {
        PlayerPrefs.SetInt("TotalArmor", 2);
        Start();
        gp.usearmor();
        gp.usearmor();
        Assert.Equal("01", Text("Armors"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalArmor"));
        Assert.True(Shown("GlowArmor") && Shown("ArmorPick"));
        gp.StartArmor();
        Engine.Run(7.5f);
        Assert.Equal(0.5f, Fill("ArmorFill"), 1);
        Engine.Run(7.6f);
        Assert.Equal(0f, Fill("ArmorFill"));
        Assert.True(!Shown("GlowArmor") && !Shown("ArmorAds"));
        gp.usearmor();
        gp.StartArmor();
        Engine.Run(15.1f);
        Assert.True(!Shown("GlowArmor") && Shown("ArmorAds"));
        gp.usearmor();
        Assert.False(Shown("GlowArmor"));
    }

    /// <summary>
    /// Ammo text comes from PlayerPref.BulletLeft and PlayerPref.Ammo. Amo(90, 25) shows its second
    /// argument first.
    /// </summary>
    [Fact]
    public void AmmoCountersShowLeftOverAmmo()
    {
        PlayerPref.BulletLeft = 12;
        PlayerPref.Ammo = 30;
        Start();
        gp.Ammo();
        gp.Amo(90, 25);
        Assert.Equal("12/30", Text("Ammo"));
        Assert.Equal("25/90", Text("BulletLeft"));
    }

    /// <summary>
    /// One kill in mission 1 shows 1/3. The same kill raises the per-mission, all-missions and
    /// Rifle totals. A body shot and a head shot are each saved once. Only the head shot shows the
    /// banner, which is gone about 2 s later.
    /// </summary>
    [Fact]
    public void KillsAreCountedAndSaved()
    {
        Start();
        Kill(1);
        gp.SaveTotalHeadShoot("BodyShot");
        Assert.False(Shown("HeadShot"));
        gp.SaveTotalHeadShoot("HeadShot");
        Assert.Equal("1/3", Text("Kill"));
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "Total Enemies Kill In Mission1", "Total Enemies Kills In All Missions",
            "Total Enemies Kills By Weapon Rifle", "Total HeadShot", "Total BodyShot" }.Select(PlayerPrefs.GetInt));
        Assert.True(Shown("HeadShot"));
        Engine.Run(2.1f);
        Assert.False(Shown("HeadShot"));
    }

    /// <summary>
    /// The third kill completes mission 1, and the screen appears between 1.9 and 2.1 s after it.
    /// Cash goes from 10 to 10 + 18 = 28, level 2 unlocks, time stops and about 5 s of play is
    /// saved.
    /// </summary>
    [Fact]
    public void LastKillCompletesTheMissionAndPays()
    {
        PlayerPrefs.SetInt("TotalDoller", 10);
        Start();
        Kill(2);
        Engine.Run(3f);
        Assert.False(Shown("Gamecompleted"));
        Kill(1);
        Engine.Run(1.9f);
        Assert.False(Shown("Gamecompleted"));
        Engine.Run(0.2f);
        Assert.True(Shown("Gamecompleted") && !Shown("HUD"));
        Assert.Equal("+18", Text("CompletedCash"));
        Assert.Equal(28, PlayerPrefs.GetInt("TotalDoller"));
        Assert.Equal(2, PlayerPrefs.GetInt("Total_unlock_levels"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("Total Time Played"), 1);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Mission 5 is not completed after 7 kills while the extra task is open. With
    /// ExtraTask_achivement at 3, the manager is called again without a new kill and completes
    /// about 2 s later, unlocking 5.
    /// </summary>
    [Fact]
    public void ExtraItemMissionCompletesOnlyWithAllItems()
    {
        Start(5);
        Kill(7);
        Engine.Run(3f);
        Assert.True(Shown("TargetTask") && Shown("ExtraTask") && !Shown("Gamecompleted"));
        PlayerPref.ExtraTask_achivement = 3;
        gp.KillEnemy();
        Assert.False(Shown("ExtraTask"));
        Engine.Run(2.1f);
        Assert.True(Shown("Gamecompleted"));
        Assert.Equal(5, PlayerPrefs.GetInt("Total_unlock_levels"));
    }

    /// <summary>
    /// A saved unlock count of 7 is above mission 1's, so completion and NextMission both leave it
    /// at 7. The first call is offline. The second is online but already rated, so neither shows
    /// the rating window.
    /// </summary>
    [Fact]
    public void UnlockCountIsNeverLoweredAndRatingAsksOnlyOnlineUnrated()
    {
        Start();
        PlayerPrefs.SetInt("Total_unlock_levels", 7);
        gp.ratesusandlevelcompletesave();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        PlayerPrefs.SetInt("IsRate", 1);
        gp.ratesusandlevelcompletesave();
        Engine.Run(3f);
        Assert.Equal(7, PlayerPrefs.GetInt("Total_unlock_levels"));
        Assert.False(Shown("EnjoyingWindow"));
        gp.NextMission();
        Assert.Equal(7, PlayerPrefs.GetInt("Total_unlock_levels"));
    }

    /// <summary>
    /// Timeover sets the player's hit points and PlayerPref.Health to 0. The game-over screen and
    /// colour correction arrive between 0.9 and 1.1 s later. Starting from no saved cash, one kill
    /// leaves 14.
    /// </summary>
    [Fact]
    public void GameOverAndTimeOver()
    {
        Start();
        Kill(1);
        gp.Timeover(new Vector3(1f, 2f, 3f));
        Assert.Equal(0f, Scene.Named("FPS Player").GetComponent<FPSPlayer>().hitPoints);
        Assert.Equal(0, PlayerPref.Health);
        Engine.Run(0.9f);
        Assert.False(Shown("GameOver"));
        Engine.Run(0.2f);
        Assert.True(Shown("GameOver") && Camera.main.GetComponent<ColorCorrectionCurves>().enabled);
        Assert.Equal("+14", Text("GameOverCash"));
        Assert.Equal(14, PlayerPrefs.GetInt("TotalDoller"));
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Online, the pause bar with the network row shows, together with a hint taken from gp.hints
    /// and the banner. Pause also stops time and music, and Resume reverses all of it. setting and
    /// unsetting toggle the time scale alone.
    /// </summary>
    [Fact]
    public void PauseAndResume()
    {
        Start();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AudioSource music = Scene.Named("Music").GetComponent<AudioSource>();
        gp.Pause();
        Assert.True(Scene.Named("BOTTOM").activeSelf && !Scene.Named("BOTTOM_withoutnet").activeSelf);
        Assert.Contains(Text("PauseHint"), gp.hints);
        Assert.True(Time.timeScale == 0f && !music.isPlaying && Admob_Ads.instance.bannerShown);
        gp.Resume();
        Assert.True(Time.timeScale == 1f && music.isPlaying && !Admob_Ads.instance.bannerShown);
        gp.setting();
        Assert.Equal(0f, Time.timeScale);
        gp.unsetting();
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Offline, the pause shows the bar without the network row. A released Escape does nothing on
    /// iPhone but opens the pause menu on Android, with one short run letting the key be read.
    /// </summary>
    [Fact]
    public void PauseBarFollowsTheNetworkAndEscapeWorksOnlyOnAndroid()
    {
        Start();
        gp.Pause();
        Assert.True(!Scene.Named("BOTTOM").activeSelf && Scene.Named("BOTTOM_withoutnet").activeSelf);
        gp.Resume();
        Application.platform = RuntimePlatform.IPhonePlayer;
        Engine.ReleaseKey(KeyCode.Escape);
        Engine.Run(0.02f);
        Assert.False(Shown("PauseMenu"));
        Application.platform = RuntimePlatform.Android;
        Engine.ReleaseKey(KeyCode.Escape);
        Engine.Run(0.02f);
        Assert.True(Shown("PauseMenu") && Time.timeScale == 0f);
    }

    /// <summary>
    /// Zooming in hides the touch controls and sets Fov 25 at once. After 0.3 s the gun and its
    /// magazine are on layer 22 and the scope image shows. Zooming out restores the controls, layer
    /// 8 and a weapon camera field of view of 90.
    /// </summary>
    [Fact]
    public void ZoomInAndOut()
    {
        Start();
        string[] controls = { "MenuButton", "Jump", "GrenadeButton", "Fire", "MoveInput" };
        GameObject gun = PlayerPref.CurrentGun;
        gp.Zoom_in1();
        Assert.True(controls.All(c => !Shown(c)) && PlayerPref.Fov == 25);
        Engine.Run(0.3f);
        Assert.True(gun.layer == 22 && gun.transform.FindChild("Magazine").gameObject.layer == 22 && Shown("Zoomimage"));
        gp.Zoom_out();
        Engine.Run(0.04f);
        Assert.True(controls.All(Shown) && !Shown("Zoomimage") && gun.layer == 8);
        Assert.Equal(90f, Scene.Named("Weapon Camera").GetComponent<Camera>().fieldOfView);
    }

    [Fact]
    public void CrossHairColourAndVisibility()
    {
        Start();
        Image crossHair = Scene.Named("CrossHair").GetComponent<Image>();
        gp.CrossHairShow();
        gp.CrossHairColer_red();
        Assert.True(Shown("CrossHair") && crossHair.color == Color.red);
        gp.CrossHairColer_white();
        gp.CrossHairHide();
        Assert.True(!Shown("CrossHair") && crossHair.color == Color.white);
    }

    /// <summary>
    /// NextMission from mission 1 loads scene 1_2 and restores time even if paused, and the mission
    /// 2 task shows 0/4. Replay restores time and marks a replay. Home loads level 0 and empties
    /// all objects. The saved play time is 2 s, the time played after the replay.
    /// </summary>
    [Fact]
    public void NextReplayAndHome()
    {
        Start();
        Time.timeScale = 0f;
        gp.NextMission();
        Engine.Run(0.04f);
        Assert.Equal("Hospital Scene 1_2", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Kill 4 terrorists", PlayerPref.MissionTask);
        Assert.Equal("0/4", Text("Kill"));
        Time.timeScale = 0f;
        // Looked up again instead of using gp, because loading a level replaced the scene objects.
        Scene.Named("GP_Manager").GetComponent<GP_manager>().Replay();
        Engine.Run(0.04f);
        Assert.True(Time.timeScale == 1f && PlayerPref.IsReplayGame);
        Engine.Run(2f);
        Scene.Named("GP_Manager").GetComponent<GP_manager>().Home();
        Engine.Run(0.02f);
        Assert.Equal("0", Application.loadedLevelName);
        Assert.Empty(Engine.objects);
        Assert.Equal(2f, PlayerPrefs.GetFloat("Total Time Played"), 1);
    }

    /// <summary>
    /// Each mission number maps to the scene that holds the next mission, for example mission 4 to
    /// scene 5 and mission 9 to 8_9_10.
    /// </summary>
    [Fact]
    public void NextMissionLoadsTheSceneOfTheNextMission()
    {
        int[] missions = { 1, 3, 4, 6, 9 };
        string[] levels = { "1_2", "3_4", "5", "6_7", "8_9_10" };
        Start();
        for (int i = 0; i < missions.Length; i++)
        {
            PlayerPref.MissionNo = missions[i];
            // Fetched anew on every pass because each load replaces the previous manager.
            Scene.Named("GP_Manager").GetComponent<GP_manager>().NextMission();
            Engine.Run(0.02f);
            Assert.Equal("Hospital Scene " + levels[i], Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Online, after completing mission 1, the rating window appears between 2.6 and 2.8 s after
    /// the third kill and stops time. RateUs hides it and saves IsRate as 1.
    /// </summary>
    [Fact]
    public void RatingPromptAfterCompletionOnline()
    {
        Start();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Kill(3);
        Engine.Run(2.6f);
        Assert.False(Shown("EnjoyingWindow"));
        Engine.Run(0.2f);
        Assert.True(Shown("EnjoyingWindow") && Time.timeScale == 0f);
        gp.RateUs(null);
        Assert.False(Shown("EnjoyingWindow"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsRate"));
    }

    /// <summary>
    /// Both pickup pop-ups are gone after about 2 s. Reset redraws cash and grenades from
    /// PlayerPref, with the grenades padded to two digits.
    /// </summary>
    [Fact]
    public void PickupPopUpsAndHudRefresh()
    {
        Start();
        gp.healthTextanimate();
        gp.magzinefullanimation();
        Assert.True(Shown("HealthFull") && Shown("MagazineFull"));
        Engine.Run(2.1f);
        Assert.False(Shown("HealthFull") || Shown("MagazineFull"));
        PlayerPref.TotalDoller = 99;
        PlayerPref.TotalGrenade = 4;
        gp.Reset();
        Assert.Equal("99", Text("Cash"));
        Assert.Equal("04", Text("Grenades"));
    }

    /// <summary>
    /// After one kill the hostage stays at z 10. After the second it starts running and is idle
    /// within 1 unit of (0, 0, 15) 1.5 s later. Die is called twice, game over follows, and cash
    /// ends at 16.
    /// </summary>
    [Fact]
    public void HostageRunsFreeAfterEnoughKillsAndItsDeathEndsTheGame()
    {
        Start();
        GameObject hostage = Scene.Named("Hostage");
        Kill(1);
        Engine.Run(1f);
        Assert.Equal(10f, hostage.transform.position.z);
        Kill(1);
        Engine.Run(0.5f);
        Assert.Equal("Run", hostage.GetComponent<Animator>().state);
        Engine.Run(1.5f);
        Assert.True(Vector3.Distance(hostage.transform.position, new Vector3(0f, 0f, 15f)) <= 1f);
        Assert.Equal("Idle", hostage.GetComponent<Animator>().state);
        hostage.GetComponent<Hostage>().Die();
        hostage.GetComponent<Hostage>().Die();
        Engine.Run(2.1f);
        Assert.True(Shown("GameOver"));
        Assert.Equal(16, PlayerPrefs.GetInt("TotalDoller"));
    }

    [Fact]
    public void HostageDeathEndsTheGameOnlyWithApplyChangeWhateverStartsFirst()
    {
        foreach (bool applyChange in new[] { true, false })
        {
            Engine.BuildLevel = level =>
            {
                Scene.Build(level);
                Scene.Named("GP_Manager").GetComponent<GP_manager>().is_apply_change = applyChange;
                Scene.Named("GP_Manager").GetComponent<GP_manager>().enabled = false;
            };
            // The flag as the previous scene left it, read before GP_manager.Start sets it.
            PlayerPref.is_apply_chang = !applyChange;
            Start();
            // Enabling the manager only after the scene is built makes it start after the other
            // scene objects. For both flag values, game over must follow the manager's
            // is_apply_change.
            gp.enabled = true;
            Engine.Run(0.02f);
            Scene.Named("Hostage").GetComponent<Hostage>().Die();
            Engine.Run(2.1f);
            Assert.Equal(applyChange, Shown("GameOver"));
        }
    }

    /// <summary>
    /// Before newsd, the briefing accepts clicks and automatic GUI animation is off. newsd shows
    /// the title and skip button and plays music. The simple info appears between 19.9 and 20.1 s,
    /// and Info is destroyed within another second.
    /// </summary>
    [Fact]
    public void BriefingShowsThenGivesWayToTheSimpleInfo()
    {
        Start();
        Info info = Scene.Named("Info").GetComponent<Info>();
        Assert.True(Scene.Named("Info").GetComponent<GraphicRaycaster>().enabled && !GUIAnimSystem.Instance.m_AutoAnimation);
        info.newsd();
        Assert.True(Shown("Title") && Shown("Skip") && info.music.isPlaying);
        Engine.Run(19.9f);
        Assert.False(Shown("MissionInfoSimple"));
        Engine.Run(0.2f);
        Assert.True(Shown("MissionInfoSimple"));
        Engine.Run(1f);
        Assert.Null(Scene.Named("Info"));
    }

    /// <summary>
    /// Skipping stops the simple info from appearing, but Info is still destroyed by 21.1 s.
    /// </summary>
    [Fact]
    public void SkippedBriefingShowsNoSimpleInfoButStillGoes()
    {
        Start();
        Scene.Named("Info").GetComponent<Info>().newsd();
        Scene.Named("Info").GetComponent<Info>().skipinfo();
        Engine.Run(21.1f);
        Assert.False(Shown("MissionInfoSimple"));
        Assert.Null(Scene.Named("Info"));
    }
}
