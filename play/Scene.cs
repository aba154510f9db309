/*
 * Builds a mission scene in code and starts missions. Build is registered as Engine.BuildLevel and
 * runs on each level load; for mission level names it creates the objects the game scripts look up
 * and fills the fields that those scripts read. Panels collects the objects that `show` reports
 * and is emptied on every build. StartMission loads the level, which builds it at once, copies
 * that mission's data from AllMissionInfo into PlayerPref, and only then runs one frame, so the
 * new components' Awake and Start see the mission's values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds a mission scene in code, as Unity loads it from its scene file, and starts a mission as the
/// main menu does.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Indexed by mission number minus one; missions that share a scene get the same name, e.g.
    /// missions 3 and 4 both load "Hospital Scene 3_4".
    /// </summary>
    public static readonly string[] Levels = { "Hospital Scene 1_2", "Hospital Scene 1_2", "Hospital Scene 3_4", "Hospital Scene 3_4", "Hospital Scene 5", "Hospital Scene 6_7", "Hospital Scene 6_7", "Hospital Scene 8_9_10", "Hospital Scene 8_9_10", "Hospital Scene 8_9_10" };

    // The panels, controls and pop-ups that `show` lists while they are shown.
    public static readonly List<GameObject> Panels = new List<GameObject>();

    public static void StartMission(int mission)
    {
        // Engine.LoadLevel destroys every object, clears pending calls and calls Build before
        // returning, so AllMissionInfo can be found on the next line.
        Engine.LoadLevel(Levels[mission - 1]);
        AllMissionInfo info = GameObject.Find("AllMissionInfo").GetComponent<AllMissionInfo>();
        PlayerPref.MissionNo = mission;
        PlayerPref.LevelNo = mission;
        PlayerPref.MissionTask = info.MissionTask[mission - 1];
        PlayerPref.MissionName = info.MissionName[mission - 1];
        PlayerPref.TotalEnemy = info.TotalKillInMission[mission - 1];
        Engine.Run(0.02f);
    }

    /// <summary>
    /// Unlike GameObject.Find, this matches inactive objects too; it returns the first one created
    /// with that exact name, or null.
    /// </summary>
    public static GameObject Named(string name) => Engine.objects.Find(g => g.name == name);

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent?.transform);
        // An object created inactive keeps its components from Awake and Update until it or its
        // parents are activated.
        obj.SetActive(active);
        return obj;
    }

    static GameObject Panel(string name, GameObject parent, bool active = true)
    {
        GameObject panel = Obj(name, parent, active);
        Panels.Add(panel);
        return panel;
    }

    /// <summary>
    /// Each component gets an object of its own, named after it.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// UI panels start inactive unless asked otherwise, so they stay hidden until MoveIn.
    /// </summary>
    static GAui Ui(string name, GameObject parent, bool active = false) => Panel(name, parent, active).AddComponent<GAui>();

    public static void Build(string level)
    {
        Panels.Clear();
        // Any other name, such as a level loaded by number, leaves an empty scene, with Panels
        // already cleared.
        if (!level.StartsWith("Hospital Scene ")) return;
        bool extraItems = level == "Hospital Scene 5";

        AllMissionInfo info = Add<AllMissionInfo>("AllMissionInfo");
        info.MissionTask = new string[10];
        info.MissionName = new string[10];
        info.TotalKillInMission = new int[10];
        // Mission n needs 2 + n kills, e.g. i = 4 gives mission 5, "Pick up 3 items and kill 7
        // terrorists", with 7 kills.
        for (int i = 0; i < 10; i++)
        {
            info.TotalKillInMission[i] = 3 + i;
            info.MissionName[i] = "Mission " + (i + 1);
            info.MissionTask[i] = (i == 4 ? "Pick up 3 items and kill " : "Kill ") + (3 + i) + " terrorists";
        }
        Add<Admob_Ads>("Admob_Ads");

        GameObject player = Obj("FPS Player");
        player.AddComponent<FPSPlayer>().WeaponEffectsComponent = player.AddComponent<WeaponEffects>();
        PlayerPref.CurrentGun = Obj("Gun", player);
        PlayerPref.CurrentGun.layer = 8;
        Obj("Magazine", PlayerPref.CurrentGun).layer = 8;
        PlayerPref.CurrentWeaponName = "Rifle";

        GameObject mainCamera = Obj("Main Camera");
        // The tag makes Camera.main return this camera.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraControl>().playerObj = player;
        mainCamera.AddComponent<ColorCorrectionCurves>().enabled = false;

        GameObject manager = Obj("GP_Manager");
        GP_manager gp = manager.AddComponent<GP_manager>();
        GameObject hud = Panel("HUD", null);
        GameObject controls = Panel("FPSMenu", null);
        GameObject powerbar = Obj("powerbar", hud);
        // It must exist before the GP_MainC initializer below, which fetches it by name for
        // PowerBar.
        Panel("bar_simple", powerbar).AddComponent<Image>();
        Panel("bar_glow", powerbar, false).AddComponent<Image>();
        GameObject pause = Panel("PauseMenu", null, false);
        GameObject bottom = Obj("Panel", pause);
        Panel("BOTTOM", bottom, false);
        Panel("BOTTOM_withoutnet", bottom, false);
        GameObject completed = Panel("Gamecompleted", null, false);
        GameObject over = Panel("GameOver", null, false);
        AudioSource music = Add<AudioSource>("Music");
        music.isPlaying = true;

        // These fields are set right after AddComponent; Awake runs only on the next frame, so
        // they are in place before it.
        gp.is_apply_change = true;
        gp.info = info;
        gp.hints = new[] { "Aim for the head.", "Armor halves the damage you take.", "Throw a grenade into a crowd." };
        // Each Add<Text> with hud as parent makes a child of the HUD, so the texts count as hidden
        // whenever the HUD is.
        gp.GPMain = new GP_manager.GP_MainC
        {
            TxtCash = Add<Text>("Cash", hud), TxtMedal = Add<Text>("Medal", hud), TxtHealth = Add<Text>("Health", hud),
            TxtBulletLeft = Add<Text>("BulletLeft", hud), TxtTime = Add<Text>("Time", hud), TxtKill = Add<Text>("Kill", hud),
            TxtAmmo = Add<Text>("Ammo", hud), TxtGarnade = Add<Text>("Grenades", hud), TxtArmor = Add<Text>("Armors", hud),
            ImgArmor = Add<Image>("ArmorFill", hud), PowerBar = Named("bar_simple").GetComponent<Image>(), powerbar = powerbar,
            crossHair1 = Panel("CrossHair", controls), crossCentre = Obj("CrossCentre", controls),
            Menu = hud, Pause = pause, FPSMenu = controls,
            GlowArmor = Panel("GlowArmor", hud, false), ArmorAds = Panel("ArmorAds", hud, false), healthanimation = Panel("HealthWarning", hud, false)
        };
        // Image fill defaults to 1, so armor starts shown as empty.
        gp.GPMain.ImgArmor.fillAmount = 0f;
        gp.GPMain.crossHair1.AddComponent<Image>();
        gp.GPMain.crossCentre.AddComponent<Image>();
        gp.GPZoom = new GP_manager.Zoom
        {
            Zoomimage = Panel("Zoomimage", null, false), MainMenu = Panel("MenuButton", controls), Jump = Panel("Jump", controls),
            garnade = Panel("GrenadeButton", controls), Gun = Panel("Fire", controls), MoveInput = Panel("MoveInput", controls),
            ZoomSlider = Add<Slider>("ZoomSlider", controls), WeaponCamera = Add<Camera>("Weapon Camera")
        };
        gp.GPGamePause = new GP_manager.GP_GamePause { hint = Add<Text>("PauseHint", pause), Pause = pause, music = music };
        gp.GPGameCompleted = new GP_manager.GP_GameComplete { TxtCash = Add<Text>("CompletedCash", completed), TxtQuest = Add<Text>("CompletedQuest", completed), Hint = Add<Text>("CompletedHint", completed), Gamecompleted = completed };
        gp.GPGameOver = new GP_manager.GP_GameOver { GameOver = over, Cash = Add<Text>("GameOverCash", over), Quest = Add<Text>("GameOverQuest", over), Hint = Add<Text>("GameOverHint", over) };
        // Only the mission 5 scene has extra items: 3 to pick up and 120 for the extra item time;
        // other scenes get zeros.
        gp.GPMissionInfo = new GP_manager.GP_MissionInfo { IsExtraItemPick = extraItems, TotalExtraItemPick = extraItems ? 3 : 0, TotalExtraItemTime = extraItems ? 120 : 0 };

        ExtraItemADs ads = manager.AddComponent<ExtraItemADs>();
        // These pop-ups sit under the HUD and start inactive, so ExtraItemADs shows each one only
        // while its pop-up runs.
        ads.ArmorPick = Ui("ArmorPick", hud);
        ads.HeadShot = Ui("HeadShot", hud);
        ads.HealthFull = Ui("HealthFull", hud);
        ads.MagazineFull = Ui("MagazineFull", hud);
        ads.EnjoyingWindow = Ui("EnjoyingWindow", null);
        GP_animation animation = manager.AddComponent<GP_animation>();
        // The extra task panel starts shown only in the mission 5 scene.
        animation.ExtraTask = Ui("ExtraTask", hud, extraItems);
        animation.TargetTaskText = Ui("TargetTask", hud);

        GameObject hostageObj = Obj("Hostage");
        // The target lies 5 units further along z; if the agent is sent there, its default speed
        // of 3.5 moves it 0.07 per frame, so it arrives after 72 frames.
        hostageObj.transform.position = new Vector3(0f, 0f, 10f);
        hostageObj.AddComponent<NavMeshAgent>();
        hostageObj.AddComponent<Animator>();
        Hostage hostage = hostageObj.AddComponent<Hostage>();
        hostage.Player = player.transform;
        hostage.Target = Obj("HostageTarget").transform;
        hostage.Target.position = new Vector3(0f, 0f, 15f);
        // A single hostage, so each checkClearArea call reaches only this one.
        manager.AddComponent<Target>().Hostages = new[] { hostage };

        GameObject briefing = Obj("Info");
        Info brief = briefing.AddComponent<Info>();
        brief.m_Canvas = briefing.AddComponent<Canvas>();
        // GUIAnimSystem.SetGraphicRaycasterEnable looks up the raycaster on the canvas object, so
        // it has to sit on the same object as the Canvas.
        briefing.AddComponent<GraphicRaycaster>().enabled = false;
        brief.music = briefing.AddComponent<AudioSource>();
        brief.title = Ui("Title", briefing);
        brief.skip = Ui("Skip", briefing);
        brief.Missioninfosimple = Panel("MissionInfoSimple", null, false);
        brief.skiptime = 20;
    }
}
