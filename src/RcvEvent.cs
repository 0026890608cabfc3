/*
 * Forwards Kugiri animation events and their string to gc.main, which Start reaches through the
 * GMC object.
 */
using UnityEngine;

public class RcvEvent : MonoBehaviour
{
    private GameController gc;
    private procMain pm;

    void Start()
    {
        gc = GameObject.Find("GMC").GetComponent<GameController>();
        pm = gc.main;
    }

    // AnimationのEvent
    public void Kugiri(string para)
    {
        pm.Kugiri(para);
    }
}
