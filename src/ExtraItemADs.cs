/*
 * Shows HUD pop-ups and the window that asks whether the player enjoys the game. Each of the four
 * pop-up methods starts Popup, which shows its panel, waits 2 seconds of game time and hides it
 * again; the window itself is shown and hidden directly.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// HUD pop-ups, each shown for 2 s, and the "enjoying the game?" window that holds the rate button.
/// </summary>
public class ExtraItemADs : MonoBehaviour
{
    public GAui ArmorPick;
    public GAui HeadShot;
    public GAui HealthFull;
    public GAui MagazineFull;
    public GAui EnjoyingWindow;

    public void armorPick_in()
    {
        StartCoroutine(Popup(ArmorPick));
    }

    public void headshoot_in()
    {
        StartCoroutine(Popup(HeadShot));
    }

    public void healthfull_in()
    {
        StartCoroutine(Popup(HealthFull));
    }

    public void Resetmagzine()
    {
        StartCoroutine(Popup(MagazineFull));
    }

    IEnumerator Popup(GAui popup)
    {
        popup.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
        // Game time stops while timeScale is 0, so a pop-up stays up during a pause; if the same
        // pop-up is started again within 2 s, the first coroutine hides it early.
        yield return new WaitForSeconds(2f);
        popup.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    public void EnjoyingWindwoAnimate_in()
    {
        EnjoyingWindow.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    public void EnjoyingWindwoAnimate_out()
    {
        EnjoyingWindow.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    public void RateusAnimate_out()
    {
        EnjoyingWindow.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }
}
