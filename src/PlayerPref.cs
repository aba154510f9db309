/*
 * Holds the state of a run in static fields that game scripts read and write without any instance.
 * A level load destroys only scene objects, so the values remain through scene changes for as long
 * as the process runs. Scene.StartMission fills in the mission fields, and the `set` command can
 * write any of them by name.
 */
using UnityEngine;

/// <summary>
/// Run state shared by the game's scripts. GP_manager mirrors it; the totals that last are kept in
/// PlayerPrefs.
/// </summary>
public class PlayerPref
{
    public static int TotalDoller;
    public static int TotalMedal;
    public static int KillEnemy;
    /// <summary>
    /// Set from AllMissionInfo.TotalKillInMission when a mission starts.
    /// </summary>
    public static int TotalEnemy;
    public static int BulletLeft;
    public static int Ammo;
    /// <summary>
    /// StartMission sets both MissionNo and LevelNo to the mission number.
    /// </summary>
    public static int MissionNo;
    public static int LevelNo;
    public static int TotalGrenade;
    public static int TotalArmor;
    public static int DefuseBombTime;
    public static int ExtraTask_achivement;
    public static int TotalExtraTask;
    public static int Fov;
    public static int Health;
    public static int TotalQuest;

    public static bool is_apply_chang;
    public static bool isExtraItemPick;
    public static bool IsGameOver;
    public static bool IsGamePause;
    public static bool isMinesTextShow;
    public static bool isGarnadeThrough;
    public static bool IsPickArmor;
    public static bool IsStartArmor;
    public static bool IsZoom;
    public static bool IsReplayGame;
    public static bool IsComeFromMenu;

    public static float TotalTimePlayed;

    public static string CurrentWeaponName;
    public static string MissionTask;
    public static string MissionName;

    /// <summary>
    /// Set by Scene.Build to the player's Gun object; a level load destroys that object but leaves
    /// this reference in place.
    /// </summary>
    public static GameObject CurrentGun;
}
