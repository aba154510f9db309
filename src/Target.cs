using UnityEngine;

/// <summary>
/// Reports each kill to the hostages of the area; a hostage is freed once enough kills are in.
/// </summary>
public class Target : MonoBehaviour
{
    public Hostage[] Hostages;

    public void checkClearArea()
    {
        foreach (Hostage hostage in Hostages)
        {
            hostage.Rescue_hostage();
        }
    }
}
