using UnityEngine;

/// <summary>
/// Moves the mission task panels of the HUD in and out.
/// </summary>
public class GP_animation : MonoBehaviour
{
    public GAui ExtraTask;
    public GAui TargetTaskText;

    public void ExtraTaskCompleteHide()
    {
        ExtraTask.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    public void TargetTaskTextShow()
    {
        TargetTaskText.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }
}
