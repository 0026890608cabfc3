/*
 * Produces lip-sync values for a face. LipSync turns a kana string into a list of mouth shapes and
 * builds a DOTween sequence that, for each character, tweens one position axis of one of two proxy
 * objects up to 100 and back. GetMotionValue reads those positions back as weights, and ParamCtrl
 * copies them onto the face each LateUpdate while IsLipSync reports true. The sequence sets
 * syncFlg at its start and clears it at its end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class mthCtrl : MonoBehaviour
{
    //=================================================================================
    //　ｺﾝﾎﾟｰﾈﾝﾄ参照
    //=================================================================================
    [SerializeField] private GameObject mth1;               // ｼｪｲﾌﾟｷｰ
    [SerializeField] private GameObject mth2;

    //=================================================================================
    //　変数／定数
    //=================================================================================
    private const float MAX_VAL = 100.0f;

    /// <summary>
    /// Kana map to mouth shapes 0..4 (a, i, u, e, o) or 5 (hold). Any character not listed,
    /// such as the small kana missing from the table, throws KeyNotFoundException in Set_BoonIdx.
    /// </summary>
    public Dictionary<string, int> dic = new Dictionary<string, int>()
    {
        { "あ", 0}, { "い", 1 }, { "う", 2 }, { "え", 3 }, { "お", 4 },
        { "か", 0 }, { "き", 1 }, { "く", 2 }, { "け", 3 }, { "こ", 4 },
        { "さ", 0 }, { "し", 1 }, { "す", 2 }, { "せ", 3 }, { "そ", 4 },
        { "た", 0 }, { "ち", 1 }, { "つ", 2 }, { "て", 3 }, { "と", 4 },
        { "な", 0 }, { "に", 1 }, { "ぬ", 2 }, { "ね", 3 }, { "の", 4 },
        { "は", 0 }, { "ひ", 1 }, { "ふ", 2 }, { "へ", 3 }, { "ほ", 4 },
        { "ま", 0 }, { "み", 1 }, { "む", 2 }, { "め", 3 }, { "も", 4 },
        { "や", 0 }, { "N1", 1 }, { "ゆ", 2 }, { "N2", 3 }, { "よ", 4 },
        { "ら", 0 }, { "り", 1 }, { "る", 2 }, { "れ", 3 }, { "ろ", 4 },
        { "が", 0 }, { "ぎ", 1 }, { "ぐ", 2 }, { "げ", 3 }, { "ご", 4 },
        { "ざ", 0 }, { "じ", 1 }, { "ず", 2 }, { "ぜ", 3 }, { "ぞ", 4 },
        { "だ", 0 }, { "ぢ", 1 }, { "づ", 2 }, { "で", 3 }, { "ど", 4 },
        { "ば", 0 }, { "び", 1 }, { "ぶ", 2 }, { "べ", 3 }, { "ぼ", 4 },
        { "ぱ", 0 }, { "ぴ", 1 }, { "ぷ", 2 }, { "ぺ", 3 }, { "ぽ", 4 },
        { "わ", 0 }, { "を", 4 }, { "ん", 5 },
        { "ゃ", 0 }, { "ゅ", 2 }, { "ょ", 4 }, { "っ", 2 },
        { "、", 5 }, { "。", 5 }, { "ー", 5 }
    };

    private int[] iSrf;         // Silhouetの軸・・0/X➝Y➝Z➝SX➝SY➝XYｸﾘｯﾌﾟ
    /// <summary>
    /// Read by ParamCtrl through IsLipSync to decide whether to overwrite the mouth weights.
    /// </summary>
    private bool syncFlg;

    //=================================================================================
    //　公開関数
    //=================================================================================
    

    /// <summary>
    /// ﾘｯﾌﾟｼﾝｸ
    /// </summary>
    /// <param name="moji"></param>
    /// <param name="mojiDelay"></param>
    public void LipSync(string moji, float startDelay = 0.0f, float mojiDelay = 0.06f)
    {
        Set_BoonIdx(moji);

        // Each character takes mojiDelay in total, half rising to 100 and half returning. Example:
        // the default 0.06 gives 0.03 s per half.
        float tmp_MD = mojiDelay / 2.0f;

        Sequence seq = DOTween.Sequence();

        seq.AppendCallback(() => { syncFlg = true; });    // 開始ﾌﾗｸﾞをon

        seq.AppendInterval(startDelay);

        // Each character's shape is checked while the sequence is built, so the sequence holds
        // only callbacks and waits. A value matching no Boon constant adds nothing.
        for (int i = 0; i < iSrf.Length; i++)
        {
            if (iSrf[i].Equals(MouthDef.Boon.A))
            {
                // 動かすのはX軸
                seq.AppendCallback(() => { mth1.transform.DOMoveX(MAX_VAL, tmp_MD); });
                // The DOMove tweens run on their own; the interval after each callback keeps the
                // sequence in step with them.
                seq.AppendInterval(tmp_MD);
                seq.AppendCallback(() => { mth1.transform.DOMoveX(0.0f, tmp_MD); });
                seq.AppendInterval(tmp_MD);
            }
            else if (iSrf[i].Equals(MouthDef.Boon.I))
            {
                // 動かすのはY軸
                seq.AppendCallback(() => { mth1.transform.DOMoveY(MAX_VAL, tmp_MD); });
                seq.AppendInterval(tmp_MD);
                seq.AppendCallback(() => { mth1.transform.DOMoveY(0.0f, tmp_MD); });
                seq.AppendInterval(tmp_MD);
            }
            else if (iSrf[i].Equals(MouthDef.Boon.U))
            {
                // 動かすのはZ軸
                seq.AppendCallback(() => { mth1.transform.DOMoveZ(MAX_VAL, tmp_MD); });
                seq.AppendInterval(tmp_MD);
                seq.AppendCallback(() => { mth1.transform.DOMoveZ(0.0f, tmp_MD); });
                seq.AppendInterval(tmp_MD);
            }
            else if (iSrf[i].Equals(MouthDef.Boon.E))
            {
                // 動かすのはscaleX軸
                seq.AppendCallback(() => { mth2.transform.DOMoveX(MAX_VAL, tmp_MD); });
                seq.AppendInterval(tmp_MD);
                seq.AppendCallback(() => { mth2.transform.DOMoveX(0.0f, tmp_MD); });
                seq.AppendInterval(tmp_MD);
            }
            else if (iSrf[i].Equals(MouthDef.Boon.O))
            {
                // 動かすのはscaleY軸
                seq.AppendCallback(() => { mth2.transform.DOMoveY(MAX_VAL, tmp_MD); });
                seq.AppendInterval(tmp_MD);
                seq.AppendCallback(() => { mth2.transform.DOMoveY(0.0f, tmp_MD); });
                seq.AppendInterval(tmp_MD);
            }
            else if (iSrf[i].Equals(MouthDef.Boon.No))
            {
                // 動かさない
                seq.AppendInterval(mojiDelay);
            }
        }

        // Example: あい with no start delay and 0.06 per character runs 0.12 s of shapes, then this
        // 0.08 s tail, so syncFlg is true for about 0.2 s.
        seq.AppendInterval(tmp_MD + 0.05f);

        seq.AppendCallback(() => { syncFlg = false; });    // 終了ﾌﾗｸﾞをoff
    }

    /// <summary>
    /// 対象口ﾊﾟ値ｹﾞｯﾂ
    /// </summary>
    /// <param name="tgt"></param>
    /// <returns></returns>
    public float GetMotionValue(int tgt)
    {
        // 0・・X   1・・Y   2・・Z   3・・SX  4・・SY
        switch (tgt)
        {
            // Reads world positions, matching the DOMove tweens in LipSync; any tgt other than A,
            // I, U or E returns mth2's y.
            case MouthDef.Boon.A:
                return mth1.transform.position.x;
            case MouthDef.Boon.I:
                return mth1.transform.position.y;
            case MouthDef.Boon.U:
                return mth1.transform.position.z;
            case MouthDef.Boon.E:
                return mth2.transform.position.x;
            default:
                return mth2.transform.position.y;
        }
    }

    /// <summary>
    /// 口の表示on/offｹﾞｯﾂ
    /// </summary>
    /// <returns></returns>
    public bool IsLipSync()
    {
        return syncFlg;
    }


    //=================================================================================
    //　非公開関数
    //=================================================================================

    /// <summary>
    /// 文字列から指定順の配列を作る
    /// </summary>
    /// <param name="moji"></param>
    private void Set_BoonIdx(string moji)
    {
        // Array.Resize allocates on the first call and resizes after that, so iSrf always has one
        // entry per character. An empty string gives no entries, and LipSync then only waits.
        Array.Resize(ref iSrf, moji.Length);

        for(int i = 0; i < moji.Length; i++)
        {
            // Each character is looked up on its own; for example, きょ gives shapes 1 then 4.
            iSrf[i] = dic[moji.Substring(i, 1)];
        }
    }
}
