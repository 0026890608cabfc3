/*
 * Shows a speech bubble. DispFuki activates it, gives it a punch-scale wobble and reveals its text
 * one character at a time, then hides it after 5 s (long) or 1 s (short); Init hides the bubble.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Fukidasi : MonoBehaviour
{
    //=================================================================================
    //　ｺﾝﾎﾟｰﾈﾝﾄ参照
    //=================================================================================
    [SerializeField] private Transform tranFuki;
    [SerializeField] private TextMeshPro txtFuki;

    private GameController gc;
    private const string Moji = "......";

    public void SetUp(GameController GC)
    {
        gc = GC;
    }

    public void Init()
    {
        Disp(false);
    }

    private void Disp(bool flg)
    {
        tranFuki.gameObject.SetActive(flg);
    }

    /// <summary>
    /// ふきだし演出
    /// </summary>
    public void DispFuki(bool longFlg)
    {
        float delay = (longFlg) ? 5.0f : 1.0f;
        float pch = 0.05f;

        Sequence seq = DOTween.Sequence();

        seq.AppendCallback(() => {
            Disp(true);

            // Punches by 0.05 on X and Y and 0.025 on Z, vibrating 10 times, for as long as the
            // bubble stays up.
            tranFuki.DOPunchScale(new Vector3(pch, pch, pch / 2.0f), delay, 10, 1.0f);
            textDisp();

        });
        // Both callbacks hang off one sequence, so the hide comes exactly delay seconds after the
        // show.
        seq.AppendInterval(delay);
        seq.AppendCallback(() => {
            Disp(false);
        });
    }

    /// <summary>
    /// Reveals one more character every 0.1 s up to six. The loop runs this 3 times at 0.6 s each,
    /// 1.8 s in all, so the 1 s short bubble hides partway through the second pass.
    /// </summary>
    private void textDisp()
    {
        float delay = 0.1f;
        Sequence seq = DOTween.Sequence();

        seq.AppendInterval(delay);
        seq.AppendCallback(() => {
            txtFuki.maxVisibleCharacters = 1;
        });

        seq.AppendInterval(delay);
        seq.AppendCallback(() => {
            txtFuki.maxVisibleCharacters = 2;
        });

        seq.AppendInterval(delay);
        seq.AppendCallback(() => {
            txtFuki.maxVisibleCharacters = 3;
        });

        seq.AppendInterval(delay);
        seq.AppendCallback(() => {
            txtFuki.maxVisibleCharacters = 4;
        });

        seq.AppendInterval(delay);
        seq.AppendCallback(() => {
            txtFuki.maxVisibleCharacters = 5;
        });

        seq.AppendInterval(delay);
        seq.AppendCallback(() => {
            txtFuki.maxVisibleCharacters = 6;
        });

        seq.SetLoops(3);
    }
}
