using UnityEngine;

/// <summary>
/// Per-mission data set in the inspector; index 0 is mission 1.
/// </summary>
public class AllMissionInfo : MonoBehaviour
{
    public string[] MissionTask;
    public string[] MissionName;
    public int[] TotalKillInMission;
}
