/*
 * Drives a model's face blend shapes. Awake maps each expression in MdlParaDef.FaceList to its
 * blend shape index by name. Callers stage values with SetFaceData and write them all at once with
 * ChgBlendShape, while EyeBlink and ChgBlendShapeUnit write weights directly. Each LateUpdate
 * during lip sync, the five vowel mouth weights are copied from the values mthCtrl exposes.
 */
using System;
using UnityEngine;

// ﾓﾃﾞﾙのﾊﾟﾗﾒｰﾀｰ取得・管理
public class ParamCtrl : MonoBehaviour
{
    //=================================================================================
    //　ｺﾝﾎﾟｰﾈﾝﾄ参照
    //=================================================================================
    [SerializeField] private SkinnedMeshRenderer smrFace;
    

    //=================================================================================
    //　メンバ変数
    //=================================================================================
    private GameController gc;
    private mthCtrl mth;
    private string[] bsFace = new string[100];
    /// <summary>
    /// One entry per expression: Idx is the blend shape index found by name (-1 when the name is
    /// absent), and Val is the weight staged for the next ChgBlendShape.
    /// </summary>
    private MdlParaDef.FaceList.faceDat[] fDat = new MdlParaDef.FaceList.faceDat[(int)MdlParaDef.FaceList.fEnum.MAX_NUM];

    private int idx_MthA;
    private int idx_MthI;
    private int idx_MthU;
    private int idx_MthE;
    private int idx_MthO;
    private int idx_Eye;
    private int idx_Mayu;


    //=================================================================================
    //　公開関数
    //=================================================================================
    void Awake()
    {
        // Both objects are found by name, so a GameObject named GMC with a GameController and one
        // named mdlAll with an mthCtrl must exist when this Awake runs.
        gc = GameObject.Find("GMC").GetComponent<GameController>();
        mth = GameObject.Find("mdlAll").GetComponent<mthCtrl>();

        GetBlendShapeList(smrFace, bsFace);

        GetBlendShapeIndex(bsFace);

        // The indices are read once here, so GetBlendShapeIndex must already have filled fDat.
        idx_MthA = fDat[(int)MdlParaDef.FaceList.fEnum.mth_A].Idx;
        idx_MthI = fDat[(int)MdlParaDef.FaceList.fEnum.mth_I].Idx;
        idx_MthU = fDat[(int)MdlParaDef.FaceList.fEnum.mth_U].Idx;
        idx_MthE = fDat[(int)MdlParaDef.FaceList.fEnum.mth_E].Idx;
        idx_MthO = fDat[(int)MdlParaDef.FaceList.fEnum.mth_O].Idx;
        idx_Eye  = fDat[(int)MdlParaDef.FaceList.fEnum.eye_Close].Idx;
        idx_Mayu = fDat[(int)MdlParaDef.FaceList.fEnum.brw_Sorrow].Idx;
    }

    private void LateUpdate()
    {
        // LateUpdate runs after the Animator each frame, so during lip sync these mouth weights
        // replace whatever the animation set. Outside lip sync the mouth is left alone.
        if (!mth.IsLipSync()) return;

        smrFace.SetBlendShapeWeight(idx_MthA, mth.GetMotionValue(MouthDef.Boon.A));
        smrFace.SetBlendShapeWeight(idx_MthI, mth.GetMotionValue(MouthDef.Boon.I));
        smrFace.SetBlendShapeWeight(idx_MthU, mth.GetMotionValue(MouthDef.Boon.U));
        smrFace.SetBlendShapeWeight(idx_MthE, mth.GetMotionValue(MouthDef.Boon.E));
        smrFace.SetBlendShapeWeight(idx_MthO, mth.GetMotionValue(MouthDef.Boon.O));
    }


    /// <summary>
    /// BlendShape情報の取得
    /// </summary>
    /// <param name="smr"></param>
    /// <param name="bsList"></param>
    public void GetBlendShapeList(SkinnedMeshRenderer smr, string[] bsList)
    {
        var mesh = smr.sharedMesh;

        int numBlendShapes = mesh.blendShapeCount;
        for (int i = 0; i < numBlendShapes; i++)
        {
            bsList[i] = mesh.GetBlendShapeName(i);
        }
    }

    /// <summary>
    /// 表情Indexの作成
    /// </summary>
    public void GetBlendShapeIndex(string[] bsList)
    {
        for (int i = 0; i < (int)MdlParaDef.FaceList.fEnum.MAX_NUM; i++)
        {
            fDat[i] = new MdlParaDef.FaceList.faceDat();
            fDat[i].Idx = Array.IndexOf(bsList, MdlParaDef.FaceList.fName[i]);
        }
    }

    /// <summary>
    /// 瞬き
    /// </summary>
    public void EyeBlink(float val)
    {
        // The sorrow brow follows at half strength: val 100 gives eye 100 and brow 50.
        smrFace.SetBlendShapeWeight(idx_Eye, val);
        smrFace.SetBlendShapeWeight(idx_Mayu, (val / 2.0f));
    }

    /// <summary>
    /// 値クリア
    /// </summary>
    public void ClearFaceData()
    {
        // Clears only the staged values; the mesh keeps its weights until ChgBlendShape writes
        // them.
        foreach (var f in fDat) f.Val = 0.0f;
    }

    /// <summary>
    /// 値セット(ゲーム中)
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="val"></param>
    public void SetFaceData(int idx, float val)
    {
        fDat[idx].Val = val;
    }

    /// <summary>
    /// 値セット(ゲーム中)
    /// </summary>
    /// <param name="fpIdx"></param>
    /// <param name="val"></param>
    public void SetFaceData(MdlParaDef.FaceList.fEnum fpIdx, float val)
    {
        fDat[(int)fpIdx].Val = val;
    }

    /// <summary>
    /// Blend反映
    /// </summary>
    public void ChgBlendShape()
    {
        // Writes every entry, so expressions left at zero after ClearFaceData are also reset on
        // the mesh.
        foreach (var f in fDat)
        {
            ChgBlendShapeUnit(f.Idx, f.Val);
        }
    }

    /// <summary>
    /// 指定部位のみﾚｲﾔｰ反映
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="val"></param>
    public void ChgBlendShapeUnit(int idx, float val)
    {
        smrFace.SetBlendShapeWeight(idx, val);
    }

    /// <summary>
    /// Writes the weight without storing it in fDat, so the next ChgBlendShape overwrites it with
    /// the staged value.
    /// </summary>
    public void ChgBlendShapeUnit(MdlParaDef.FaceList.fEnum fpIdx, float val)
    {
        int idx = fDat[(int)fpIdx].Idx;

        smrFace.SetBlendShapeWeight(idx, val);
    }
}
