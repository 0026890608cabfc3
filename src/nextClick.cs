/*
 * Shows a pulsing click prompt while the game waits for a click. The first wait after Init shows
 * the prompt at once; after the prompt is hidden, each EveryProc call adds frame time and shows it
 * again once 5 s of waiting have passed. Init resets the first-display flag and clears the wait.
 */
using DG.Tweening;
using UnityEngine;

public class nextClick : MonoBehaviour
{
    [SerializeField] private GameObject goClick;

    private GameController gc;
    private bool cliWait;
    private bool dispFlg;
    private Tween twn;
    private RectTransform rect;
    /// <summary>
    /// firstDisp limits the immediate display to the first wait after Init; later waits rely on the
    /// 5 s timer.
    /// </summary>
    private bool firstDisp;
    private float iTime;

    private const float itvlTime = 5f;

    public void SetUp(GameController GC)
    {
        gc = GC;
        rect = goClick.GetComponent<RectTransform>();
    }

    public void Init()
    {
        firstDisp = false;
        SetClickWait(false);
    }

    private void Disp(bool flg)
    {
        goClick.SetActive(flg);
        dispFlg = flg;
        if (dispFlg)
        {
            twn = rect.DOPunchScale(Vector3.one * 0.1f, 5f, 3).SetLoops(-1);
        } else
        {
            gc.tw.TweenStop(twn);
        }
    }

    public void SetClickWait(bool flg)
    {
        cliWait = flg;
        if (cliWait)
        {
            if (!firstDisp)
            {
                Disp(true);
                firstDisp = true;
            }
        } else
        {
            Disp(false);
            // Clearing the wait resets the timer, so each new wait counts a full 5 s.
            iTime = 0f;
        }
    }

    public void EveryProc()
    {
        if (!cliWait) return;
        // The timer does not advance while the prompt is shown.
        if (dispFlg) return;

        if (gc.uty.TimeCheck(ref iTime, itvlTime))
        {
            Disp(true);
        }
    }
}
