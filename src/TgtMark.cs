/*
 * Shows a pulsing marker at one of several preset horizontal spots. SetUp must run first: it
 * caches the marker's RectTransform, hides it and fills the position table. Set_SubMode picks row
 * 0 or 1 of that table. Disp resets scale and alpha, places the marker at the chosen column with y
 * 330, shows it and starts two endless tweens with a sound. Erase stops both tweens and hides the
 * marker.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;

public class TgtMark : MonoBehaviour
{
    [SerializeField]
    Transform tranMark;
    [SerializeField]
    GameObject goMaru;
    [SerializeField]
    Image imgMaru;

    float[,] pos_X = new float[2, 3];

    const float pos_Y = 330f;

    GameController gc;

    RectTransform rectMaru;
    Tween twnMark;
    Tween twnMaru;
    int smode;

    public void SetUp(GameController GC)
    {
        gc = GC;

        rectMaru = goMaru.GetComponent<RectTransform>();

        Erase();
        Set_MarkPos();
    }

    public void Set_SubMode(int subMode)
    {
        // Any non-zero sub mode maps to row 1.
        smode = subMode.Equals(0) ? 0 : 1;
    }

    /// <summary>
    /// Row 0 holds two spots (400, −110) and leaves its third at 0; row 1 holds three (90, −310,
    /// 490).
    /// </summary>
    void Set_MarkPos()
    {
        //mode = 0
        int idx = 0;
        pos_X[idx, 0] = 400; pos_X[idx, 1] = -110;

        //mode =1
        idx = 1;
        pos_X[idx, 0] = 90; pos_X[idx, 1] = -310; pos_X[idx, 2] = 490;
    }

    /// <summary>
	/// 初期値の設定
	/// </summary>
    void Init()
    {
        // A zero-duration scale clears any size left by an earlier shake.
        tranMark.DOScale(Vector3.one, 0f);
        SetOpacity(imgMaru, 1f);
    }

    /// <summary>
    /// 基本表示
    /// </summary>
    public void Disp(int dispPlace)
    {
        Init();

        // Example: row 1 with dispPlace 2 puts the marker at (490, 330).
        rectMaru.anchoredPosition = new Vector2(pos_X[smode, dispPlace], pos_Y);
        goMaru.SetActive(true);

        DoAction();
    }

    /// <summary>
    /// 消去
    /// </summary>
    public void Erase()
    {
        gc.tw.TweenStop(twnMark);
        gc.tw.TweenStop(twnMaru);
        goMaru.SetActive(false);
    }

    /// <summary>
    /// マーカー表示
    /// </summary>
    void DoAction()
    {
        gc.sp.PlayEffect_Eff("oth", 1);

        // SetLoops(-1) repeats the shake until Erase stops it.
        twnMark = tranMark.DOShakeScale(2, 0.5f, 5, 90, true).SetLoops(-1);

        // The alpha rises from 0 to 1 each second and, with the default restart loop, jumps back
        // to 0 on each repeat.
        twnMaru = DOVirtual.Float(0f, 1f, 1f, value =>
        {
            SetOpacity(imgMaru, value);
        }).SetEase(Ease.OutSine).SetLoops(-1);
    }

    public void SetOpacity(Image img, float alpha)
    {
        // Keeps the RGB of the image and replaces only the alpha.
        Color color = img.color;
        img.color = new Color(color.r, color.g, color.b, alpha);
    }
}
