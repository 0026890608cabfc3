/*
 * Compares a finished game's score with the saved record for its mode and parameter, saves the
 * score if it beats the record, and shows a looping pulse on the new-record message.
 */
using UnityEngine;
using DG.Tweening;

public class RcdUpdate : MonoBehaviour
{
    [SerializeField] private RectTransform rectMsg;

    private GameController gc;
    private svmJsk sv;
    private Tween twn;

    public void SetUp(GameController GC)
    {
        gc = GC;
        sv = gc.svJ;
    }

    public void Init()
    {
        DispResult(false);
    }

    public void Hantei(int gMode, int para, bool goodFlg, int newPer)
    {
        // Saved data is loaded before the old record is read.
        sv.Data_Load();
        bool isRcd;

        int oldPer = sv.Get_JskDat(gMode, para);
        // Only a good result strictly above the old value counts; a tie keeps the old record and
        // shows no message.
        if (goodFlg && newPer > oldPer)
        {
            sv.Set_JskDat(newPer, gMode, para);
            sv.Data_Save();
            isRcd = true;
        } else
        {
            isRcd = false;
        }

        DispResult(isRcd);
    }

    public void DispResult(bool flg)
    {
        rectMsg.gameObject.SetActive(flg);

        if (flg)
        {
            gc.sp.PlayEffect_Eff("oth", CommDef.SE_OTH.Result);
            // SetLoops(-1) repeats forever, so the tween is kept in twn for DispResult(false) to
            // stop.
            twn = rectMsg.DOPunchScale(Vector3.one * 0.1f, 5f, 3).SetLoops(-1);
        } else
        {
            gc.tw.TweenStop(twn);
        }
    }
}
