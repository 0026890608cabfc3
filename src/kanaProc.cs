/*
 * Shows or hides the kana list panel, remembers whether it is shown, and routes kana button
 * presses according to the boot mode.
 */
using UnityEngine;

public class kanaProc : MonoBehaviour
{
    private GameController gc;
    private Rule_3 r3;

    private int bootMode;
    private bool kanaDispFlg;

    public void SetUp(GameController GC)
    {
        gc = GC;
        // Reaches Rule_3 through procMain's RuleMain, which must already be set when SetUp runs.
        r3 = gc.main.rm.r3;
    }

    public void Init()
    {
        Disp_KanaList(false);
    }

    public void SetBootMode(int mode)
{
        bootMode = mode;
    }

    public void Disp_KanaList(bool disp)
    {
        kanaDispFlg = disp;
        gc.guicm.BaseObj[CommDef.uib.Kana].SetActive(kanaDispFlg);
    }

    public bool Is_KanaListDisp()
    {
        return kanaDispFlg;
    }

    //ボタン制御
    public void KanaBtn(string code)
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.SE_GUI.Decision);
        // In Play mode a press only plays the sound; any other boot mode sends the code to Rule_3.
        if (!bootMode.Equals(CommDef.kBoot.Play)) r3.OnKanaSelect(code);
    }
}
