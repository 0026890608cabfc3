/*
 * Runs the kana-table rule page: the player picks a kana, sees it enlarged, sees its strokes in
 * Genga panels and watches the character perform its motion, with replay and return buttons
 * afterwards. Each step is timed with DOTween sequences, so UI changes happen after fixed delays
 * rather than at once. kanaProc.KanaBtn starts a showing through OnKanaSelect, GenProc advances
 * the Genga highlight by one stroke, and TehataEndProc ends a showing and brings the buttons back.
 * repFlg tells a first showing from a replay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Rule_3 : MonoBehaviour
{
    [SerializeField] public GameObject pnlBtn;
    [SerializeField] public GameObject pnlSel;
    [SerializeField] public GameObject pnlMtn;
    [SerializeField] public GameObject goPage;



    /// <summary>
    /// Anchored positions of the selected kana: first the origin while it is enlarged, then the
    /// offset it slides to.
    /// </summary>
    private Vector2[] POS_SEL = {
        new Vector2(0f, 0f),
        new Vector2(510f, -100f),
    };

    private GameController gc;
    private kanaProc kp;
    private KanaRead kr;
    private Genga gen;
    private RectTransform rectSel;

    private string nowCode;
    private CommDef.KanaDat kDat;

    private bool repFlg;

    public void SetUp(GameController GC)
    {
        gc = GC;
        kr = gc.kr;
        // gc.main.kp is read once here, so it must already be assigned when SetUp runs.
        kp = gc.main.kp;
        gen = GameObject.Find("Genga").GetComponent<Genga>();
        rectSel = pnlSel.GetComponent<RectTransform>();

        // Genga is set up here, before Init calls gen.Init.
        gen.SetUp(gc);
    }

    public void Init()
    {
        gen.Init();
        DispInit();
    }

    private void DispInit()
    {
        Disp_BtnPanel(false);
        Disp_SelKana(false);
        Disp_Genga(false);
    }

    public void DispChange_R3()
    {
        // The kana list is hidden at once and shown again 3.5 s later, after the character has
        // started, so no kana can be picked in between.
        Chg_KanaList(false);
        kp.SetBootMode(CommDef.kBoot.Rule);

        Sequence taS = DOTween.Sequence();
        taS.AppendInterval(0.5f);
        taS.AppendCallback(() =>
        {
            kp.Init();
            goPage.SetActive(true);

            // The character is positioned, shown and started at low motion speed before the list
            // reappears.
            gc.mdlAll.Set_GMode(0, (int)PERFORMANCE.Right);
            gc.mdlAll.mdlPosition();
            gc.mdlAll.mdlDisp(true);
            gc.mdlAll.SetMtnSpeed(CommDef.tSpd.Low);
            gc.mdlAll.DoStart();
        });
        taS.AppendInterval(3f);
        taS.AppendCallback(() =>
        {
            Chg_KanaList(true);
        });
    }
    
    private void ReturnProc()
    {
        // Return waits 0.2 s, then shows the kana list and hides the kana, stroke and button
        // panels.
        DOVirtual.DelayedCall(0.2f, ()=>
        {
            Chg_KanaList(true);
            DispInit();
        });
    }

    public void OnKanaSelect(string code)
    {
        nowCode = code;
        // A new pick counts as a first showing, so the closing line is spoken when it ends.
        repFlg = false;
        kDat = kr.Ret_KanaData(code);

        // Timeline from the click: at 0.2 s the list and menu button are hidden and the kana and
        // strokes are shown; at 1.7 s the stroke panel and the opening line appear; at 2.2 s the
        // motion starts with the kana's trigger and row.
        Sequence taS = DOTween.Sequence();
        taS.AppendInterval(0.2f);
        taS.AppendCallback(() =>
        {
            kp.Disp_KanaList(false);
            gc.menu.MenuBtnDisp(false);
            Disp_SelKana(true, kDat.KName);
            gen.GengaSet(kDat.GCode);
        });
        taS.AppendInterval(1.5f);
        taS.AppendCallback(() =>
        {
            Disp_Genga(true);
            gc.mdlAll.DoSerifu(CommDef.SrfKbn.Tht_S);
        });
        taS.AppendInterval(0.5f);
        taS.AppendCallback(() =>
        {
            gc.mdlAll.DoMotion(kDat.trigName, kDat.Row);
        });
    }

    private void RepeatProc()
    {
        // Set so that a replay ends without the closing line (Tht_E) being spoken again.
        repFlg = true;
        // Reloads the data from nowCode, the last kana picked.
        kDat = kr.Ret_KanaData(nowCode);

        Sequence taS = DOTween.Sequence();
        taS.AppendInterval(0.2f);
        taS.AppendCallback(() =>
        {
            gc.menu.MenuBtnDisp(false);
            Disp_BtnPanel(false);
            // GengaSet dims every panel and resets the focus to the first stroke, so the highlight
            // replays from the start.
            gen.GengaSet(kDat.GCode);
            gc.mdlAll.DoMotion(kDat.trigName, kDat.Row);
        });
    }

    public void TehataEndProc()
    {
        // The closing line is spoken only after a first showing; then the last stroke frame is
        // cleared, and the replay/return buttons and the menu button come back.
        if (!repFlg) gc.mdlAll.DoSerifu(CommDef.SrfKbn.Tht_E);
        gen.DoFocus(true);
        Disp_BtnPanel(true);
        gc.menu.MenuBtnDisp(true);
    }

    private void Disp_SelKana(bool disp, string KName="")
    {
        if(!disp)
        {
            pnlSel.SetActive(false);
            return;
        }

        // The kana is enlarged to 2x with a punch at the origin right away; after 1 s it shrinks
        // back to normal size and slides to POS_SEL[1] over 0.5 s.
        Sequence seq = DOTween.Sequence();
        seq.AppendCallback(() =>
        {
            pnlSel.GetComponentInChildren<Text>().text = KName;
            rectSel.DOScale(Vector2.one * 2f, 0f);
            rectSel.DOPunchScale(Vector2.one * 1.5f, 1f, 1);
            rectSel.DOAnchorPos(POS_SEL[0], 0f);
            pnlSel.SetActive(true);
        });
        seq.AppendInterval(1f);
        seq.AppendCallback(() =>
        {
            rectSel.DOScale(Vector2.one, 0.5f);
            rectSel.DOAnchorPos(POS_SEL[1], 0.5f);
        });
    }

    private void Chg_KanaList(bool flg)
    {
        kp.Disp_KanaList(flg);
    }

    private void Disp_BtnPanel(bool flg)
    {
        pnlBtn.SetActive(flg);
    }

    private void Disp_Genga(bool flg)
    {
        pnlMtn.SetActive(flg);
    }

    public void GenProc(string para)
    {
        // Each call lights the next stroke panel.
        gen.DoFocus(false);
    }

    public void CloseProc()
    {
        Chg_KanaList(false);
    }

    //ボタン制御
    public void RepeatBtn()
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.SE_GUI.Decision);
        RepeatProc();
    }

    public void ReturnBtn()
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.SE_GUI.Decision);
        ReturnProc();
    }



}

/// <summary>
/// The character's place when it performs; Right is the only one the kana table uses.
/// </summary>
public enum PERFORMANCE { Right }
