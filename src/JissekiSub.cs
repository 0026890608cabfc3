/*
 * Drives one progress meter made of a fill image, a percentage text and a badge shown at 100. Init
 * finds the three child objects by name and must run before DoProc. DoProc Init stops any running
 * tween and clears the meter. DoProc Disp stores the target and runs a 2-second eased count from 0
 * to 100, with each step clamped at the target, so the meter halts at the stored value and shows
 * the badge only when the target is 100.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;

public class JissekiSub : MonoBehaviour
{
    GameController gc;

    Image imgMtr;
    GameObject goAll;
    Text txtPer;
    int intPer;
    int maxVal;
    Tween twn;
    bool done100per;

    public void Init(GameController GC)
    {
        gc = GC;

        // The children imgOk, imgAll and txtPer must exist; Find returns null for a missing name,
        // and the chained call then throws.
        imgMtr = transform.Find("imgOk").gameObject.GetComponent<Image>();
        goAll = transform.Find("imgAll").gameObject;
        txtPer = transform.Find("txtPer").gameObject.GetComponent<Text>();
    }

    void InitData()
    {
        gc.tw.TweenStop(twn);
        imgMtr.fillAmount = 0;
        // A zero-duration scale returns the badge to normal size after an earlier shake.
        goAll.transform.DOScale(Vector3.one, 0);
        goAll.SetActive(false);

        intPer = 0;
        txtPer.text = intPer.ToString();
        done100per = false;
    }

    void DispData()
    {
        // The sound plays only for a target above zero.
        if(maxVal > 0)
            gc.sp.PlayEffect_Eff("oth", 2);

        float sp = 2;
        gc.tw.TweenStop(twn, false);
        // The count always runs to 100 over 2 seconds whatever the target, so a lower target is
        // reached sooner and then held.
        twn =  DOVirtual.Int(0, 100, sp, value=>DispDataMain(value)).SetEase(Ease.OutSine);
    }

    void DispDataMain(int para)
    {
        // Example: maxVal 40 and para 73 give val 40, fill 0.4 and text "40".
        int val = para >= maxVal ? maxVal : para;
        if(val > maxVal)
        {
            return;
        }

        intPer = val;
        txtPer.text = intPer.ToString();

        imgMtr.fillAmount = 0.01f * val;

        // done100per limits the badge effect to once per reset, because the tween keeps calling
        // back at 100.
        if (val.Equals(100) && !done100per)
        {
            done100per = true;

            gc.jsk.On100Eff();

            goAll.SetActive(true);
            goAll.transform.DOShakeScale(2, 0.5f, 5, 90, true);
        }
    }

    /// <summary>
    /// Init resets the meter, Disp animates it up to val; other modes do nothing.
    /// </summary>
    public void DoProc(int mode, int val = 0)
    {
        switch (mode)
        {
            case CommDef.jskProc.Init:
                InitData();
                break;
            case CommDef.jskProc.Disp:
                maxVal = val;
                DispData();
                break;
        }
    }
}
