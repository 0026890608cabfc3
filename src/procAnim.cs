using System;
using System.Collections.Generic;
using UnityEngine;

public class procAnim : MonoBehaviour
{
    public Animator anim;
    public Dictionary<string, int> dicL = new Dictionary<string, int>();

    /// <summary>
    /// 管理関連の初期化(ﾌｪｰﾄﾞｱｳﾄ後)
    /// </summary>
    public void Init()
    {
    }

    /// <summary>
    /// 指定Layerを起動
    /// </summary>
    /// <param name="stateNm"></param>
    /// <param name="layerIdx"></param>
    public void PlayByStateName(string stateNm, int layerIdx = 0)
    {
        if(!CurrentAnimStateIs(stateNm, layerIdx))
        {
            anim.Play(stateNm, layerIdx, 0f);
        }
    }

    /// <summary>
    /// 指定Layerが現在であるか？
    /// </summary>
    /// <param name="tgtnm"></param>
    /// <returns></returns>
    public bool CurrentAnimStateIs(string tgtnm, int layerIdx = 0)
    {
        return anim.GetCurrentAnimatorStateInfo(layerIdx).IsName(tgtnm);
    }

    /// <summary>
    /// TriggerのＯＮ
    /// </summary>
    /// <param name="name"></param>
    public void SetPara_Trigger(string name)
    {
        anim.SetTrigger(name);
    }

    /// <summary>
    /// Trigger単品のReset
    /// </summary>
    /// <param name="name"></param>
    public void Reset_Trigger(string name)
    {
        anim.ResetTrigger(name);
    }

    /// <summary>
    /// 対象のTriggerをReset
    /// </summary>
    /// <param name="tgt"></param>
    public void Reset_AllTrigger(string tgt)
    {
        // Reset対象(Key名にtgtを含む)をすべてﾘｾｯﾄ
        foreach (AnimatorControllerParameter acp in anim.parameters)
        {
            string tgtnm = acp.name;
            if (tgtnm.Contains(tgt))
            {
                Reset_Trigger(tgtnm);
            }
        }
    }

    /// <summary>
    /// Parameter(float型)の変更
    /// </summary>
    /// <param name="name"></param>
    /// <param name="val"></param>
    public void SetPara_Float(string name, float val)
    {
        anim.SetFloat(name, val);
    }

    /// <summary>
    /// Animatorのﾚｲﾔｰ情報を取得
    /// </summary>
    private void GetLayerList()
    {
        // dicL is filled only here, so SetLayerValid and GetLayerIdx throw for a name until this
        // has run; a duplicate layer name throws on Add.
        for(int i = 0; i < anim.layerCount; i++)
        {
            dicL.Add(anim.GetLayerName(i), i);
        }
    }

    /// <summary>
    /// 指定のﾚｲﾔｰを有効化
    /// </summary>
    /// <param name="layerName"></param>
    public void SetLayerValid(string layerName, bool flg)
    {
        float val = flg ? 1.0f : 0.0f;

        anim.SetLayerWeight(dicL[layerName], val);
    }

    /// <summary>
    /// 指定ﾚｲﾔｰIdxの取得
    /// </summary>
    /// <param name="layerName"></param>
    /// <returns></returns>
    public int GetLayerIdx(string layerName)
    {
        return dicL[layerName];
    }
}
