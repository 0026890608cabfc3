/*
 * Coordinates the three character models. SetUp finds mdl1 to mdl3, gives each a pants material
 * and fills the reaction table, and Set_GMode fixes how many models take part. The public calls
 * then pass each action to the first mdlNum models. A reaction takes a voice line and an animator
 * trigger from rDef by success or failure. DoSerifu plays the voice, or shows a speech bubble in
 * BadW mode, then starts lip sync when the line asks for it. Set_GMode must run before the
 * display, motion and start calls, since mdlNum is zero until then.
 */
using System;
using System.Linq;
using UnityEngine;

public class mdlAll : MonoBehaviour
{
    //=================================================================================
    //　メンバ変数
    //=================================================================================
    private GameController gc;
    private mdlCtrl[] mdlc = new mdlCtrl[3];    // ｶｽﾀﾑ1,2,3
    private blinkCtrl bc;                   // 目ﾊﾟﾁ制御
    private mthCtrl mth;                    // 口ﾊﾟｸ制御
    private SerifuRead sr;                  // ｾﾘﾌ読み込み
    private ReactionDef[] rDef;             // ﾘｱｸｼｮﾝ定義
    private int gmode;                      // 対話ﾓｰﾄﾞ
    private int gmodeSub;
    private int mdlNum;                     // 使用ﾓﾃﾞﾙ数
    /// <summary>
    /// Indexed by the SrfKbn value passed to DoSerifu. The key picks the voice set, and the same
    /// kbn is also passed to SerifuRead for the text.
    /// </summary>
    private string[] voiKeyList = { "sta", "thS", "thE", "aOK", "aNG", "rOK", "rNG" };
    /// <summary>
    /// Set by mdlDisp; EveryProc runs blinking only while the models are shown.
    /// </summary>
    private bool dispFlg;

    //=================================================================================
    //　公開関数
    //=================================================================================
    /// <summary>
    /// 前準備
    /// </summary>
    /// <param name="GC"></param>
    public void SetUp(GameController GC)
    {
        gc = GC;

        bc = new blinkCtrl();
        mth = GetComponent<mthCtrl>();
        sr = new SerifuRead();

        bc.SetUp(gc);
        sr.SetUp();

        Pants p = GetComponent<Pants>();

        int[] rndIdx;
        // Indices 0 to 4 go through ShuffleArray, and the first three pick each model's material
        // from the five in Pants.
        rndIdx = Enumerable.Range(0, 5).ToArray();
        gc.uty.ShuffleArray(rndIdx);

        for (int i = 0; i < 3; i++)
        {
            mdlc[i] = GameObject.Find($"mdl{i + 1}").GetComponent<mdlCtrl>();
            mdlc[i].SetUp(gc);
            mdlc[i].SetPants(p.matPants[rndIdx[i]]);
        }

        Set_MotionDefine();
    }

    /// <summary>
    /// 管理関連の初期化(ﾌｪｰﾄﾞｱｳﾄ後)
    /// </summary>
    public void mdlInit()
    {
        mdlDisp(false);
    }

    /// <summary>
    /// 常時処理
    /// </summary>
    public void EveryProc()
    {
        if (!dispFlg) return;

        bc.EveryProc();
    }

    /// <summary>
    /// ｶｽﾀﾑ表示ｏｎ/ｏｆｆ
    /// </summary>
    /// <param name="flg"></param>
    public void mdlDisp(bool flg)
    {
        // Showing touches only the mdlNum active models, but hiding always covers all three, so
        // models left over from a mode with more models are hidden too.
        int max = flg ? mdlNum : 3;
        for(int i = 0; i < max; i++)
        {
            mdlc[i].mdlDisp(flg);
        }
        dispFlg = flg;
    }

    /// <summary>
    /// ゲーム内容に応じたﾓﾃﾞﾙ配置／設定
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="para"></param>
    public void Set_GMode(int mode, int para)
    {
        gmode    = mode;
        gmodeSub = para;

        // Multi mode uses two models when para is 0 and three otherwise; every other mode uses one
        // model.
        mdlNum = (gmode.Equals(CommDef.Gm.Multi)) ? (gmodeSub.Equals(0) ? 2 : 3) : 1;

        for(int i = 0; i < mdlNum; i++)
        {
            mdlc[i].Set_GMode(gmode, gmodeSub);
        }
    }

    /// <summary>
    /// ｶｽﾀﾑの視線
    /// </summary>
    public void mdlSisen()
    {
        for(int i = 0; i < mdlNum; i++)
        {
            mdlc[i].mdlSisen();
        }
    }

    /// <summary>
    /// 瞬き
    /// </summary>
    /// <param name="val"></param>
    public void EyeBlink(float val)
    {
        for(int i = 0; i < mdlNum; i++)
        {
            mdlc[i].EyeBlink(val);
        }
    }

    /// <summary>
    /// ﾓﾃﾞﾙ配置
    /// </summary>
    public void mdlPosition()
    {
        mdlc[0].mdlPosition();
    }

    /// <summary>
    /// 仕草のスピードを変更
    /// </summary>
    /// <param name="mode"></param>
    public void SetMtnSpeed(int mode)
    {
        // mode  0：ﾉｰﾏﾙ 1：間違い 2：特別 3：未使用
        float spd = mode.Equals(0) ? 0.5f : (mode.Equals(1) ? 1.0f : ( mode.Equals(2) ? 1.5f : 2.0f));

        for(int i = 0; i < mdlNum; i++)
        {
            mdlc[i].SetMtnSpeed(spd);
        }
    }

    public void DoMotionV2(int mKbn, bool flg)
    {
        // flg true takes slot 0, the success line and trigger; false takes slot 1. Example: mKbn 1
        // with flg false gives R_Bad and trig_RNG.
        int sKbn  = rDef[mKbn].Srf[flg ? 0 : 1];
        DoSerifu(sKbn);

        string tgtnm = rDef[mKbn].Trig[flg ? 0 : 1];
        for (int i = 0; i < mdlNum; i++)
        {
            // No Row is passed, so each model's mdlCtrl.DoMotion picks a random Row.
            mdlc[i].DoMotion(tgtnm);
            mdlc[i].Face_Change(flg);
        }
    }

    public void DoMotion(string trigName, float Row)
    {
        for (int i = 0; i < mdlNum; i++)
        {
            mdlc[i].DoMotion(trigName, Row);
        }
    }

    /// <summary>
    /// Unlike DoMotion, this targets one model by index and ignores mdlNum.
    /// </summary>
    public void DoMotionV3(int mdlNo, string trigName, float Row)
    {
        mdlc[mdlNo].DoMotion(trigName, Row);
    }

    /// <summary>
    /// ｾﾘﾌを喋る
    /// </summary>
    public void DoSerifu(int kbn)
    {
        string key = voiKeyList[kbn];
        // The same random idx chooses the voice clip, passed as idx + 1, and the line from
        // SerifuRead, so both refer to one line.
        int max = gc.sp.Ret_VoiceNum(key);
        int idx = gc.uty.RandomValue(max, 0);

        // 「何か重要なものを失くした...」の時はﾌｷﾀﾞｼを出す
        if (gmode.Equals(CommDef.Gm.BadW))
        {
            gc.fk.DispFuki(true);
        }
        else
        {
            gc.sp.PlayEffect_Voi(key, idx + 1);
        }

        // ｾﾘﾌ＆ﾘﾋﾟﾝｸｽﾙｰ
        CommDef.Serifu res = sr.Ret_Serifu(kbn, idx);

        // Lip sync starts at once and uses the line's own per-character delay.
        if (res.Paku)
        {
            mth.LipSync(res.Word, 0.0f, res.delay);
        }
    }

    //=================================================================================
    //　非公開関数
    //=================================================================================
    private void Set_MotionDefine()
    {
        // ReactionDef is a struct, so the arrays are assigned through rDef[i] directly, which
        // changes the stored element in place.
        rDef = new ReactionDef[2];

        for (int i = 0; i < 2; i++)
        {
            rDef[i].Srf = new int[2];
            rDef[i].Trig = new string[2];
        }

        int idx = 0;
        // SrfKbn kinds are indices into voiKeyList: A_Good is aOK, A_Bad aNG, R_Good rOK, R_Bad rNG.
        rDef[idx].Srf[0] = CommDef.SrfKbn.A_Good;     // ﾕｰｻﾞｰ正解時のｾﾘﾌ   陽気
        rDef[idx].Srf[1] = CommDef.SrfKbn.A_Bad;      //　　　　　　間違い  いかり/ 悲しみ
        rDef[idx].Trig[0] = "trig_OK";
        rDef[idx].Trig[1] = "trig_NG";

        idx = 1;
        rDef[idx].Srf[0] = CommDef.SrfKbn.R_Good;     // 母音、子音、長音師匠 陽気
        rDef[idx].Srf[1] = CommDef.SrfKbn.R_Bad;      //                      困惑
        rDef[idx].Trig[0] = "trig_ROK";
        rDef[idx].Trig[1] = "trig_RNG";
    }

    /// <summary>
    /// Animation終了ｲﾍﾞﾝﾄ
    /// </summary>
    /// <param name="mdlNo"></param>
    public void OnReactionEnd(int mdlNo)
    {
        mdlc[mdlNo].Face_Default();
    }

    /// <summary>
    /// 画面ﾌｪｰﾄﾞ完了後のほぼ最後に呼ぶ
    /// </summary>
    public void DoStart()
    {
        // ｽﾀｰﾄ時のｾﾘﾌを喋らせる
        DoSerifu(CommDef.SrfKbn.Start);

        // ｽﾀｰﾄ時のﾎﾟｰｽﾞと表情
        for(int i = 0; i < mdlNum; i++)
        {
            mdlc[i].DoStartPose();
        }
    }

    /// <summary>
    /// Index 0 of each array is the success case and index 1 the failure case, as DoMotionV2 reads
    /// them.
    /// </summary>
    public struct ReactionDef
    {
        public int[] Srf;
        public string[] Trig;
    }
}
