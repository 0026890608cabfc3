/*
 * Runs a rain-and-night scene. Rain_Start starts the rain particles and sound, shows the night
 * background at once and arms a thunder effect that Kaminari fires when polled. Chg_Weather stops
 * the rain, fades the night image out over 5 seconds and fades out the BGM.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BadWeather : MonoBehaviour
{
    [SerializeField] private AudioSource adsAme;           // 雨降り
    [SerializeField] private ParticleSystem psAme;
    [SerializeField] private Image imgBG_Yoru;              // 夜背景

    private GameController gc;

    private const float kamiTime = 10.0f;                   // 雷遅延
    private float ktime;
    private bool kamiFlg;
    private Tween twnYoru;                                  // 夜明けﾌｪｰﾄﾞ

    public void SetUp(GameController GC)
    {
        gc = GC;
    }

    /// <summary>
    /// 雨・夜
    /// </summary>
    public void Rain_Start()
    {
        psAme.Play();
        adsAme.Play();
        Chg_AsaYoru(true);

        ktime = 0f;
        kamiFlg = true;
    }

    /// <summary>
    /// 終了
    /// </summary>
    public void Rain_Stop()
    {
        adsAme.Stop();
        psAme.Stop();
        kamiFlg = false;
    }

    /// <summary>
    /// Meant to be called repeatedly. It does nothing until Rain_Start sets kamiFlg, then plays the
    /// thunder effect whenever TimeCheck, given ktime by reference and the 10 s kamiTime, reports
    /// the interval reached.
    /// </summary>
    public void Kaminari()
    {
        if (!kamiFlg) return;

        if (gc.uty.TimeCheck(ref ktime, kamiTime))
        {
            gc.sp.PlayEffect_Eff("kam", 0);
        }
    }

    /// <summary>
    /// 終了
    /// </summary>
    public void Chg_Weather()
    {
        Rain_Stop();
        Chg_AsaYoru(false);

        gc.sp.Snd.FadeOut(CommDef.AKbn.BGM, 5.0f);
    }


    private void Chg_AsaYoru(bool yoruFlg)
    {
        if(yoruFlg)
        {
            // Night is turned on instantly, but Chg_AsaYoru(false) fades it out over 5 seconds; a
            // fade still running is stopped first.
            gc.tw.TweenStop(twnYoru, false);
            Chg_AsaYoruSub(1.0f);
        }
        else
        {
            twnYoru = DOVirtual.Float(1.0f, 0.0f, 5.0f, value => Chg_AsaYoruSub(value));
        }
    }

    /// <summary>
    /// Only the alpha of the night image changes: 1 shows it fully and 0 hides it.
    /// </summary>
    private void Chg_AsaYoruSub(float alpha)
    {
        imgBG_Yoru.color = new Color(1f, 1f, 1f, alpha);
    }
}
