// Stands in for the GUI Animator asset: elements are shown and hidden at once, with no animation played.
using UnityEngine;
using UnityEngine.UI;

public class GUIAnimSystem
{
    public enum eGUIMove { Self, SelfAndChildren }

    public static readonly GUIAnimSystem Instance = new GUIAnimSystem();
    public bool m_AutoAnimation = true;

    public void SetGraphicRaycasterEnable(Canvas canvas, bool enable)
    {
        canvas.GetComponent<GraphicRaycaster>().enabled = enable;
    }
}

public class GAui : MonoBehaviour
{
    public void MoveIn(GUIAnimSystem.eGUIMove move)
    {
        gameObject.SetActive(true);
    }

    public void MoveOut(GUIAnimSystem.eGUIMove move)
    {
        gameObject.SetActive(false);
    }
}
