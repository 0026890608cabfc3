/*
 * Randomly blinks a model's eyes. Each time gc.uty.TimeCheck reports that blinkTime has passed on
 * bTime, EyeBlink may tween the value passed to gc.mdlAll.EyeBlink from the resting value set by
 * SetDef up to 100 in 0.1 s, and back over 0.3 s.
 */
using UnityEngine;

using DG.Tweening;

/// <summary>
/// JSモデル系の共通処理
/// </summary>
public class blinkCtrl
{
    GameController gc;
    Sequence seqEvery;

    float eyeDef;
    float bTime;

    const float blinkTime = 2f;

    public void SetUp(GameController GC)
    {
        gc = GC;
        bTime = 0;
    }

    public void EveryProc()
    {
        if (gc.uty.TimeCheck(ref bTime, blinkTime))
        {
            EyeBlink();
        }
    }

    public void SetDef(float defVal)
    {
        eyeDef = defVal;
    }

    /// <summary>
    /// 疑似まばたき効果
    /// </summary>
    void EyeBlink()
    {
        // gc.uty.RandomBoot(2) decides whether this timer tick blinks at all.
        if (!gc.uty.RandomBoot(2))
        {
            return;
        }

        seqEvery = DOTween.Sequence();
        seqEvery.AppendCallback(() =>
        {
            EyeBlink_Main(eyeDef, 100, 0.1f);
        });

        // The closing tween starts at 0 s and the opening at 0.1 s, just as the close ends.
        seqEvery.AppendInterval(0.1f);
        seqEvery.AppendCallback(() =>
        {
            EyeBlink_Main(100, eyeDef, 0.3f);
        });
    }

    void EyeBlink_Main(float sVal, float eVal, float delay)
    {
        DOVirtual.Float(sVal, eVal, delay, value =>
        {
            gc.mdlAll.EyeBlink(value);
        });
    }
}
