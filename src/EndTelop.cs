/*
 * Shows the ending caption. Init stops both star particle systems and hides the text, and
 * Disp_Telop(true) shows the text, plays an effect, flies the star object through four points and
 * plays the text animation.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EndTelop : MonoBehaviour
{
    [SerializeField] private ParticleSystem[] psHosi = new ParticleSystem[2];
    [SerializeField] private TextMeshProGeometryAnimator tmpTelop;
    [SerializeField] private GameObject goBase;         // 星

    private GameController gc;
    private Vector3[] vecPos =
        {
            new Vector3(-3.0f, 1.3f, -1.9f),
            new Vector3(-1.0f, 2.0f, -1.9f),
            new Vector3( 1.0f, 0.6f, -1.9f),
            new Vector3( 3.0f, 1.3f, -1.9f)
        };

    public void SetUp(GameController GC)
    {
        gc = GC;
    }

    public void Init()
    {
        psHosi[0].Stop();
        psHosi[1].Stop();

        Disp_Telop(false);
    }

    public void Disp_Telop(bool flg)
    {
        tmpTelop.gameObject.SetActive(flg);

        if(flg)
        {
            gc.sp.PlayEffect_Eff("oth", 7);

            MoveStar();

            tmpTelop.Play();
        }
    }

    private void MoveStar()
    {
        // The zero-length tween snaps the star to the start of the path, then DOPath moves it
        // through all four vecPos points on a Catmull-Rom curve in 3 seconds.
        goBase.transform.DOMove(vecPos[0], 0);
        goBase.transform.DOPath(vecPos, 3f, PathType.CatmullRom, PathMode.Full3D);

        // 星を表示
        psHosi[0].Play();
        psHosi[1].Play();
    }
}
