/*
 * Controls one character model. It stores the game mode it is given and turns requests from mdlAll
 * into Animator parameters through procAnim, face blend shapes through ParamCtrl and gaze through
 * SisenCtrl. SetUp must run first, since it fetches those three components from the same
 * GameObject. A face is set by clearing the staged values, staging this model's expression by
 * mdlNo and then writing all of them at once.
 */
using System;
using UnityEngine;

public class mdlCtrl : MonoBehaviour
{
    //=================================================================================
    //　ｺﾝﾎﾟｰﾈﾝﾄ参照
    //=================================================================================
    [SerializeField] private GameObject mdl;            // ｹﾞｲﾑ本体
    /// <summary>
    /// Takes 0, 1 or 2. It picks the face set in Face_Change and Face_Default, and only model 0 is
    /// repositioned by mdlPosition.
    /// </summary>
    [SerializeField] private int mdlNo;                 // 出題位置
    [SerializeField] private Renderer rd_body;

    //=================================================================================
    //　メンバ変数
    //=================================================================================
    private GameController gc;
    private ParamCtrl pc;
    private procAnim anim;
    private SisenCtrl sc;

    private int gmode;
    private int gmodeSub;

    //=================================================================================
    //　公開関数
    //=================================================================================
    public void SetUp(GameController GC)
    {
        gc = GC;

        pc = GetComponent<ParamCtrl>();
        anim = GetComponent<procAnim>();
        sc = GetComponent<SisenCtrl>();
    }

    /// <summary>
    /// ｶﾞｲﾄﾞのﾊﾟﾝﾂ設定
    /// </summary>
    /// <param name="matPants"></param>
    public void SetPants(Material matPants)
    {
        // Renderer.materials returns a copy of the array, so the edited copy must be assigned back
        // for slot 0 to change.
        var tMat = rd_body.materials;

        tMat[0] = matPants;
        rd_body.materials = tMat;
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

    }

    /// <summary>
    /// ﾓﾃﾞﾙの表示on/off
    /// </summary>
    public void mdlDisp(bool flg)
    {
        mdl.SetActive(flg);
    }

    /// <summary>
    /// ゲーム内容に応じたﾓﾃﾞﾙ配置
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="para"></param>
    public void Set_GMode(int mode, int para)
    {
        gmode    = mode;
        gmodeSub = para;
    }

    /// <summary>
    /// ｶｽﾀﾑの視線
    /// </summary>
    public void mdlSisen()
    {
        // Passes the stored mode, so Set_GMode must come first.
        sc.Set_Sisen(gmode);
    }

    /// <summary>
    /// 瞬き
    /// </summary>
    /// <param name="val"></param>
    public void EyeBlink(float val)
    {
        pc.EyeBlink(val);
    }

    /// <summary>
    /// ﾓﾃﾞﾙの配置
    /// </summary>
    public void mdlPosition()
    {
        // Only model 0 is placed; the other models keep their scene position and scale.
        if (!mdlNo.Equals(0)) return;

        if(gmode.Equals(CommDef.Gm.Multi))
        {
            mdl.transform.position = new Vector3(28f, -5f, 0f);
            mdl.transform.localScale = Vector3.one * 6.0f;
        }
        else if(gmode.Equals(CommDef.Gm.BadW))
        {
            mdl.transform.position = new Vector3(-50f, -2.2f, 0f);
            mdl.transform.localScale = Vector3.one * 4.0f;
        }
        else
        {
            mdl.transform.position = new Vector3(0f, -5f, 0f);
            mdl.transform.localScale = Vector3.one * 6.0f;
        }
    }

    /// <summary>
    /// Animationのｽﾋﾟｰﾄﾞ制御
    /// </summary>
    /// <param name="spd"></param>
    public void SetMtnSpeed(float spd)
    {
        // Sets the tehataSpd Animator float; mdlAll passes values from 0.5 to 2.0.
        anim.SetPara_Float("tehataSpd", spd);
    }

    /// <summary>
    /// Motionを起動するﾄﾘｶﾞｰと0ｰ3のModeをｾｯﾄ
    /// </summary>
    /// <param name="trigName"></param>
    /// <param name="Row"></param>
    public void DoMotion(string trigName, float Row = -1.0f)
    {
        // A negative Row, the default, lets gc.uty.RandomValue(3, 0) choose the Row parameter. Row
        // is set before the trigger, so both are in place when the Animator next evaluates
        // transitions.
        anim.SetPara_Float("Row", (Row < 0) ? gc.uty.RandomValue(3, 0) : Row);
        anim.SetPara_Trigger(trigName);
    }

    public void Face_Change(bool flg)
    {
        // Clearing first means only the expressions staged below stay non-zero once ChgBlendShape
        // writes every entry.
        pc.ClearFaceData();

        // Example: model 2 with flg false stages brw_Angry 80 and eye_Sorrow 100. A mdlNo outside
        // 0 to 2 ends up with a neutral face.
        switch (mdlNo)
        {
            case 0:     // ﾕｰｻﾞ・・困惑/の陽気
                if (flg)
                {
                    pc.SetFaceData(MdlParaDef.FaceList.fEnum.all_Joy, 60.0f);
                }
                else
                {
                    pc.SetFaceData(MdlParaDef.FaceList.fEnum.all_Sorrow, 100.0f);
                }

                break;
            case 1:     // Baff・・わるさの必死


                if (flg)
                {
                    pc.SetFaceData(MdlParaDef.FaceList.fEnum.mth_Joy, 40.0f);
                }
                else
                {
                    pc.SetFaceData(MdlParaDef.FaceList.fEnum.mth_Sorrow, 100.0f);
                }

                break;
            case 2:     // 丸線・・ｲｷｲｷの無表情

                if (flg)
                {
                    pc.SetFaceData(MdlParaDef.FaceList.fEnum.eye_Joy, 80.0f);
                    pc.SetFaceData(MdlParaDef.FaceList.fEnum.mth_Joy, 100.0f);
                }
                else
                {
                    pc.SetFaceData(MdlParaDef.FaceList.fEnum.brw_Angry, 80.0f);
                    pc.SetFaceData(MdlParaDef.FaceList.fEnum.eye_Sorrow, 100.0f);
                }
                break;
        }

        pc.ChgBlendShape();
    }

    public void Face_Default()
    {
        pc.ClearFaceData();

        // Model 0 has no case, so its default face is all zeros.
        switch (mdlNo)
        {
            case 1:     // Baff
                pc.SetFaceData(MdlParaDef.FaceList.fEnum.eye_Sorrow, 100.0f);
                break;
            case 2:     // 丸線
                pc.SetFaceData(MdlParaDef.FaceList.fEnum.mth_Joy, 60.0f);
                break;
        }
        pc.ChgBlendShape();
    }

    public void DoStartPose()
    {
        // Row is randomized before the Start state plays; PlayByStateName restarts that state only
        // when it is not already current.
        anim.SetPara_Float("Row", gc.uty.RandomValue(3, 0));

        anim.PlayByStateName("Start");
        Face_Default();
    }
}
