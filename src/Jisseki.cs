/*
 * Shows three pages of progress meters and switches between them with three buttons. Init must run
 * first: it stores the controller, builds the two button colours and initialises the meters.
 * DispInit loads saved data and opens page 0. Choosing a page shows only that page's panel and
 * highlights its button. It then resets the page's meters and starts them one after another, 0.2
 * seconds apart, each filling to its saved value.
 */
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;

public class Jisseki : MonoBehaviour
{
    [SerializeField]
    GameObject[] basePnl = new GameObject[3];
    [SerializeField]
    Image[] imgBtn = new Image[3];
    [SerializeField]
    JissekiSub[] jsks1 = new JissekiSub[6];
    [SerializeField]
    JissekiSub[] jsks2 = new JissekiSub[4];
    [SerializeField]
    JissekiSub[] jsks3 = new JissekiSub[4];

    const string iroCd_Btn1 = "FFAFF6";
    const string iroCd_Btn2 = "83FB97";
    /// <summary>
    /// iro[0] colours the unselected buttons and iro[1] the selected one; Init builds both from the
    /// hex codes with full alpha.
    /// </summary>
    Color[] iro = new Color[2];

    GameController gc;

	public void Init(GameController GC)
	{
        gc = GC;
        iro[0] = gc.uty.ChangeRgbToColor(iroCd_Btn1, 255);
        iro[1] = gc.uty.ChangeRgbToColor(iroCd_Btn2, 255);

        // Only the first CommDef.jskNum count of each array is initialised, while DataInit and
        // DataDisp walk whole arrays, so each count must match the array length set in the
        // Inspector.
        for (int ii = 0; ii < CommDef.jskNum.Pg1; ii++)
        {
            jsks1[ii].Init(gc);
        }

        for (int ii = 0; ii < CommDef.jskNum.Pg2; ii++)
        {
            jsks2[ii].Init(gc);
        }

        for (int ii = 0; ii < CommDef.jskNum.Pg3; ii++)
        {
            jsks3[ii].Init(gc);
        }

    }
    public void DispInit()
    {
        gc.svJ.Data_Load();

        OnBtnPressProc(0);
    }

    void DataInit(int idx)
    {
        // Any index other than 0 or 1 falls through to the third page.
        JissekiSub[] arrJsks = idx.Equals(0) ? jsks1 :
                       idx.Equals(1) ? jsks2 : jsks3;

        foreach (var sub in arrJsks)
        {
            sub.DoProc(CommDef.jskProc.Init);
        }
    }

    /// <summary>
	/// データの表示
	/// </summary>
    void DataDisp(int idx)
    {
        DataInit(idx);

        JissekiSub[] arrJsks = idx.Equals(0) ? jsks1 :
                       idx.Equals(1) ? jsks2 : jsks3;

        float dispDelay = 0;
        float span = 0.2f;
        // list is read by meter index, so it needs at least as many entries as the page has
        // meters.
        List<int> list = gc.svJ.Get_JskDatGrp(idx);
        for(int ii = 0; ii < arrJsks.Length; ii++)
        {
            // Example: with six meters the starts are delayed by 0, 0.2, 0.4, 0.6, 0.8 and 1.0
            // seconds.
            DataDispSub(arrJsks[ii], dispDelay, list[ii]);
            dispDelay += span;
        }
    }

    void DataDispSub(JissekiSub tgt, float delay, int val)
    {
        // Passing tgt and val as parameters gives each delayed call its own copies; a lambda
        // written in the loop body would capture the shared loop counter instead.
        DOVirtual.DelayedCall(delay, () => {
            tgt.DoProc(CommDef.jskProc.Disp, val);
        });
    }

    #region ボタン関連処理

    /// <summary>
	/// ボタンを押したときの処理
	/// </summary>
    public void OnBtnPress(int idx)
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.gEff.Pich);

        OnBtnPressProc(idx);
    }

    void OnBtnPressProc(int idx)
    {
        // Exactly one panel stays active, and its button takes iro[1]; the others take iro[0].
        for (int ii = 0; ii < 3; ii++)
        {
            bool flg = ii.Equals(idx)? true : false;
            basePnl[ii].SetActive(flg);

            int iro_no = ii.Equals(idx) ? 1 : 0;
            imgBtn[ii].color = iro[iro_no];
        }

        DataDisp(idx);
    }

    public void On100Eff()
    {
        gc.sp.PlayEffect_Eff("oth", 3);
    }

    /// <summary>
    /// ホーム画面へ
    /// </summary>
    public void ReturnHome()
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.gEff.Pich);

        // The switch to the home screen waits half a second after the click sound.
        DOVirtual.DelayedCall(0.5f, () => {
            gc.HomeDispMain(false);
        });
    }

    #endregion
}
