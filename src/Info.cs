/*
 * Plays a mission intro: newsd starts the music and slides in the title and skip button, reveals
 * Missioninfosimple after skiptime seconds, then destroys this object a second later; skipinfo
 * cancels only the reveal.
 */
using UnityEngine;


public class Info : MonoBehaviour
{
    public Canvas m_Canvas;
    public GAui title;
    public GAui skip;
    public AudioSource music;
    public GameObject Missioninfosimple;
    public int skiptime = 20;


    void Start()
    {
        GUIAnimSystem.Instance.SetGraphicRaycasterEnable(m_Canvas, true);
    }

    void Awake()
    {
        if (enabled)
        {
            GUIAnimSystem.Instance.m_AutoAnimation = false;
        }
    }



    public void newsd()
    {
        // With the default 20, the reveal fires at 20 seconds and destruction at 21.
        Invoke("startotherinfo", skiptime);
        music.Play();
        title.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
        skip.MoveIn(GUIAnimSystem.eGUIMove.Self);
        Destroy(gameObject, skiptime + 1);
    }
    public void startotherinfo()
    {
        Missioninfosimple.SetActive(true);
    }
    public void skipinfo()
    {
        CancelInvoke("startotherinfo");
    }




}
