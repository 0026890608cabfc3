/*
 * Controls a scope view made of a reticle on a canvas, a mirrored second reticle and a scope
 * camera positioned from two transforms. SetUp fills the wave range tables once. Scope_Disp resets
 * the flags and shows the reticle. Each EveryProc call restarts the reticle sway and the three
 * wave tweens when they have finished, then mirrors the reticle and moves the camera. Dragging
 * stops the sway and moves the reticle within LIM_DIS of centre; beyond that it pans tranScMv
 * inside fixed bounds, and releasing restarts the sway. CloseProc hides the reticle and stops the
 * stored tweens.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using DG.Tweening;


public class ScopeCtrl : MonoBehaviour
{
    [SerializeField]
    Transform tranWave;
    [SerializeField]
    Transform tranScMv;
    [SerializeField]
    Transform tranCam;
    [SerializeField]
    RectTransform rectScope;
    [SerializeField]
    RectTransform rectScope2;
    [SerializeField]
    Camera camScp;
    [SerializeField]
    Camera camMain;
    [SerializeField]
    RectTransform CanvasRect;

    const int BW_RDM = 5;
    /// <summary>
    /// Wave positions are kept as integers ×100 and divided by 100 after the random pick, so −5000,
    /// 261 and −844 mean −50, 2.61 and −8.44, the same as defPos_Scp.
    /// </summary>
    const int POSDEF_CAM_X = -5000;
    const int POSDEF_CAM_Y = 261;
    const int POSDEF_CAM_Z = -844;
    const int ROTDEF_CAM_Z = 0;
    const int SBNMIN_CAM_X = 100;
    const int SBNMAX_CAM_X = 600;
    const int SBNMIN_CAM_Y = 90;
    const int SBNMAX_CAM_Y = 450;
    const int SBNMIN_CAM_Z = 500;
    const int SBNMAX_CAM_Z = 1500;

    /// <summary>
    /// Sway amplitudes: Ret_BureValue scales these by 100 and divides by 100 again, so the reticle
    /// sways up to 40 units in x and 20 in y.
    /// </summary>
    const int SBN_BURE_Y = 20;
    const int SBN_BURE_X = 40;

    /// <summary>
    /// Radius around centerPos inside which a drag moves the reticle itself.
    /// </summary>
    const float LIM_DIS = 50;

    GameController gc;
    bool scDisp;
    Tween twnFn_X;
    Tween twnFn_Y;
    Sequence seqFn_Z;
    Tween twnBr_X;
    Tween twnBr_Y;

    /// <summary>
    /// Each plus flag flips whenever a new tween of its axis starts, so successive legs alternate
    /// between the two range bands.
    /// </summary>
    bool plus_X;
    bool plus_Y;
    bool plus_Z;
    bool plusBr_X;
    bool plusBr_Y;
    bool bureOK;
    bool scpDragFlg;
    /// <summary>
    /// Once Set_DefWave sets this, EveryProc never chooses a big wave until Init clears it again.
    /// </summary>
    bool nmlWaveLock;

    Vector3 defPos_Scp;
    WaveRange[] wRange_X = new WaveRange[4];
    WaveRange[] wRange_Y = new WaveRange[4];
    WaveRange[] wRange_Z = new WaveRange[4];
    /// <summary>
    /// centerPos is the reticle's resting point; maePos is the last accepted pointer position in
    /// CanvasRect local space.
    /// </summary>
    Vector2 centerPos;
    Vector2 maePos;

    public struct WaveRange
    {
        public int Min;
        public int Max;
    }

    public void SetUp(GameController GC)
    {
        gc = GC;

        //波のループ設定
        Set_RangeValue();
    }

    public void Init()
    {
        plus_Y = true;
        plus_X = true;
        plus_Z = true;
        plusBr_X = true;
        plusBr_Y = true;
        bureOK = true;
        scpDragFlg = false;
        nmlWaveLock = false;

        defPos_Scp = new Vector3(-50, 2.61f, -8.44f);
        centerPos = new Vector2(0, 0);
        maePos = Vector2.zero;
    }

    public void Scope_Disp()
    {
        Init();

        scDisp = true;
        Scope_DispCtrl();
    }

    public void Scope_Erase()
    {
        scDisp = false;
        Scope_DispCtrl();
    }

    public void Scope_DispCtrl()
    {
        rectScope.gameObject.SetActive(scDisp);
    }

    /// <summary>
    ///every処理
    /// </summary>
    public void EveryProc()
    {
        scopeBure_Proc();

        //連動型波の開始条件
        bool nmlFlg = false;

        //デフォルトの波ロック中は全てゼロ
        if (!nmlWaveLock)
        {
            // A big wave can only be chosen when gc.tw.TweenCheck reports false for twnFn_Y, so
            // big waves start with a new Y leg; X and Z then drop their running tweens to follow.
            if (!gc.tw.TweenCheck(twnFn_Y))
            {
                nmlFlg = gc.uty.RandomBoot(BW_RDM);
            }
        }

        waveShake_Y(nmlFlg);
        waveShake_X(nmlFlg);
        waveShake_Z(nmlFlg);

        //逆レティクル
        Vector2 tgtVec = rectScope.anchoredPosition;
        // The second reticle mirrors the first through the origin, e.g. (12, −5) gives (−12, 5).
        rectScope2.anchoredPosition = new Vector2(tgtVec.x * -1, tgtVec.y * -1);

        //スコープカメラ位置
        Vector3 pos1 = tranWave.position;
        Vector3 pos2 = tranScMv.position;
        // Example: tranWave at (−50, 2.61) and tranScMv at (1, −0.5) put the camera at (−49, 2.11,
        // −8.44); z stays fixed.
        camScp.transform.position = new Vector3(pos1.x + pos2.x, pos1.y + pos2.y, -8.44f);
    }

    /// <summary>
	/// スコープドラッグ開始
	/// </summary>
    public void ScopeDrag_Start()
    {
        // Mouse.current is null when no mouse is present, and then no drag starts.
        var mouse = Mouse.current;
        if (mouse == null)
        {
            return;
        }
        Vector2 ms_vec2 = mouse.position.ReadValue();

        // A drag only begins when gc.uty.IsPointerOverUIObject accepts the press position for
        // "Scope".
        if (!gc.uty.IsPointerOverUIObject(ms_vec2, "Scope"))
        {
            return;
        }

        scpDragFlg = true;
        maePos = ChgPositionVal(ms_vec2);
        // Stopping the sway keeps its tweens from moving the reticle while the pointer drives it.
        scopeBure_Stop();
    }

    /// <summary>
    /// スコープドラッグ中
    /// </summary>
    public void ScopeDraging(Vector2 vec2)
    {
        if (!scpDragFlg)
        {
            return;
        }

        // Both points are in CanvasRect local space, so diff uses the same units as
        // anchoredPosition.
        Vector2 nowPos = ChgPositionVal(vec2);
        Vector2 diff = nowPos - maePos;

        if (diff.Equals(Vector2.zero))
        {
            return;
        }

        Vector2 tgtPos = rectScope.anchoredPosition;
        tgtPos += diff;

        // If the move would carry the reticle past LIM_DIS, the reticle stays put and tranScMv
        // moves by 5% of the drag instead, e.g. diff (20, 0) moves it 1 unit in x.
        if (Vector2.Distance(tgtPos, centerPos) > LIM_DIS)
        {
            diff *= 0.05f;
            Vector3 scMvPos = tranScMv.position;
            Vector3 put_pos = new Vector3(scMvPos.x + diff.x, scMvPos.y + diff.y, scMvPos.z);

            if (!Chk_AllowRange(put_pos))
            {
                // This return skips the maePos update, so the next diff is measured from the last
                // accepted point.
                return;
            }

            tranScMv.position = put_pos;
        }

        else
        {
            rectScope.anchoredPosition = tgtPos;
        }

        maePos = nowPos;
    }

    /// <summary>
	/// スコープドラッグ終了
	/// </summary>
    public void ScopeDrag_End()
    {
        scpDragFlg = false;
        scopeBure_Start();
    }

    /// <summary>
    /// 移動可能範囲かどうか
    /// </summary>
    bool Chk_AllowRange(Vector3 vec)
    {
        // Allowed box is x from −6 to 6 and y from −6 to 5, bounds included; z is not checked.
        bool flg = true;
        if (vec.x < -6 || vec.x > 6)
        {
            flg = false;
        }

        if (vec.y < -6 || vec.y > 5)
        {
            flg = false;
        }

        return flg;
    }


    /// <summary>
	/// 座標系の変換
	/// </summary>
    Vector2 ChgPositionVal(Vector2 vec2)
    {
        Vector2 retVec = Vector2.zero;
        // camMain is passed as the camera for the screen-to-canvas conversion.
        RectTransformUtility.ScreenPointToLocalPointInRectangle
       (
           CanvasRect,
           vec2,
           camMain,
           out retVec
       );

        return retVec;
    }

    #region 常時振動関連

    /// <summary>
	/// スコープ振動（縦方向）
	/// </summary>
    void scopeBure_Y()
    {
        // While the previous leg still runs nothing starts, so one leg follows another and each
        // new leg reverses direction.
        if (gc.tw.TweenCheck(twnBr_Y))
        {
            return;
        }

        plusBr_Y = !plusBr_Y;
        float endVal = Ret_BureValue(1, plusBr_Y);
        float span = 3f;
        // A Y leg takes 3 seconds and an X leg 1 second; a loop count of 1 plays each once.
        twnBr_Y = rectScope.DOAnchorPosY(endVal, span).SetEase(Ease.InSine).SetLoops(1, LoopType.Yoyo);
    }

    /// <summary>
	/// スコープ振動（横方向）
	/// </summary>
    void scopeBure_X()
    {
        if (gc.tw.TweenCheck(twnBr_X))
        {
            return;
        }

        plusBr_X = !plusBr_X;
        float endVal = Ret_BureValue(0, plusBr_X);
        float span = 1f;
        twnBr_X = rectScope.DOAnchorPosX(endVal, span).SetEase(Ease.InSine).SetLoops(1, LoopType.Yoyo);
    }

    float Ret_BureValue(int mode, bool muki)
    {
        int val = mode.Equals(0) ? SBN_BURE_X : SBN_BURE_Y;
        val *= SBNMIN_CAM_X;

        // Example: X with muki true picks between 0 and 4000, and dividing by 100 gives 0 to 40.
        return (muki ? gc.uty.RandomValue(val, 0) : gc.uty.RandomValue(0, val * -1)) / 100f;
    }

    /// <summary>
    /// Scope揺れ開始
    /// </summary>
    void scopeBure_Start()
    {
        bureOK = true;
    }

    /// <summary>
    /// Scope揺れ処理
    /// </summary>
    void scopeBure_Proc()
    {
        if (!bureOK)
        {
            return;
        }

        scopeBure_Y();
        scopeBure_X();
    }

    /// <summary>
    /// Scope揺れ停止
    /// </summary>
    void scopeBure_Stop()
    {
        // With bureOK false, scopeBure_Proc starts no new legs until ScopeDrag_End.
        bureOK = false;
        gc.tw.TweenStop(twnBr_X);
        gc.tw.TweenStop(twnBr_Y);
    }

    #endregion



    #region 標準波

    /// <summary>
    /// 波リズムを決める（波の位置）
    /// </summary>
    void waveShake_Y(bool bigWave)
    {
        if (gc.tw.TweenCheck(twnFn_Y))
        {
            return;
        }

        // The ease is chosen from the flag before it flips.
        Ease ease = plus_Y ? Ease.InOutSine : Ease.OutCubic;
        plus_Y = !plus_Y;
        int idx = Ret_WaveDatIdx(bigWave, plus_Y);
        // Example: index 0 picks between 171 and 261, a world y of 1.71 to 2.61.
        float endVal = gc.uty.RandomValue(wRange_Y[idx].Max, wRange_Y[idx].Min) / 100f;
        float delay = 1f;

        twnFn_Y = tranWave.DOMoveY(endVal, delay).SetEase(ease);
    }

    void waveShake_X(bool bigWave)
    {
        // A big wave stops the running X tween and starts a new one at once; otherwise a running
        // tween is left to finish.
        if (bigWave)
        {
            gc.tw.TweenStop(twnFn_X);
        }

        else if (gc.tw.TweenCheck(twnFn_X))
        {
            return;
        }

        plus_X = !plus_X;

        int idx = Ret_WaveDatIdx(bigWave, plus_X);

        float endVal = gc.uty.RandomValue(wRange_X[idx].Max, wRange_X[idx].Min) / 100f;
        float delay = 1f;

        twnFn_X = tranWave.DOMoveX(endVal, delay).SetEase(Ease.InSine);
    }

    void waveShake_Z(bool bigWave)
    {
        if (bigWave)
        {
            gc.tw.TweenStop(seqFn_Z);
        }

        else if (gc.tw.TweenCheck(seqFn_Z))
        {
            return;
        }

        plus_Z = !plus_Z;

        int idx = Ret_WaveDatIdx(bigWave, plus_Z);

        // Example: index 3 picks between 500 and 1500, a roll of 5 to 15 degrees.
        int putVal = gc.uty.RandomValue(wRange_Z[idx].Max, wRange_Z[idx].Min);
        float endVal = putVal / 100f;
        float delay = 1f;

        // The sequence lasts one second: callbacks at 0 s and 1 s start the roll out and the roll
        // back as separate 1-second tweens, which the sequence does not hold.
        seqFn_Z = DOTween.Sequence();
        seqFn_Z.AppendCallback(() =>
        {
            tranCam.DORotate(new Vector3(0, 0, endVal), delay).SetEase(Ease.InSine);
        });

        seqFn_Z.AppendInterval(delay);
        seqFn_Z.AppendCallback(() =>
        {
            tranCam.DORotate(Vector3.zero, delay).SetEase(Ease.InSine);
        });
    }

    /// <summary>
    /// 波の抽選方法を返す
    /// </summary>
    int Ret_WaveDatIdx(bool bigWave, bool plusFlg)
    {
        //同時
        if (!bigWave && plusFlg)
        {
            return 0;
        }
        else if (bigWave || plusFlg)
        {
            return (bigWave && plusFlg) ? 2 : 3;
        }

        return 1;
    }

    #endregion

    /// <summary>
    /// 割合計算
    /// </summary>
    void Set_RangeValue()
    {
        // Index 0 is the narrow band just below the rest value, 1 just above, 2 the wide band
        // below and 3 the wide band above, e.g. Y gives 171–261, 261–351, −189–171 and 351–711.
        int idx = 0;
        wRange_Y[idx].Min = POSDEF_CAM_Y - SBNMIN_CAM_Y;
        wRange_Y[idx].Max = POSDEF_CAM_Y;

        idx = 1;
        wRange_Y[idx].Min = POSDEF_CAM_Y;
        wRange_Y[idx].Max = POSDEF_CAM_Y + SBNMIN_CAM_Y;

        idx = 2;
        wRange_Y[idx].Min = POSDEF_CAM_Y - SBNMAX_CAM_Y;
        wRange_Y[idx].Max = POSDEF_CAM_Y - SBNMIN_CAM_Y;

        idx = 3;
        wRange_Y[idx].Min = POSDEF_CAM_Y + SBNMIN_CAM_Y;
        wRange_Y[idx].Max = POSDEF_CAM_Y + SBNMAX_CAM_Y;

        //--X
        idx = 0;
        wRange_X[idx].Min = POSDEF_CAM_X - SBNMIN_CAM_X;
        wRange_X[idx].Max = POSDEF_CAM_X;

        idx = 1;
        wRange_X[idx].Min = POSDEF_CAM_X;
        wRange_X[idx].Max = POSDEF_CAM_X + SBNMIN_CAM_X;

        idx = 2;
        wRange_X[idx].Min = POSDEF_CAM_X - SBNMAX_CAM_X;
        wRange_X[idx].Max = POSDEF_CAM_X - SBNMIN_CAM_X;

        idx = 3;
        wRange_X[idx].Min = POSDEF_CAM_X + SBNMIN_CAM_X;
        wRange_X[idx].Max = POSDEF_CAM_X + SBNMAX_CAM_X;

        //--Z
        idx = 0;
        wRange_Z[idx].Min = 0 - SBNMIN_CAM_Z;
        wRange_Z[idx].Max = 0;

        idx = 1;
        wRange_Z[idx].Min = 0;
        wRange_Z[idx].Max = SBNMIN_CAM_Z;

        idx = 2;
        wRange_Z[idx].Min = 0 - SBNMAX_CAM_Z;
        wRange_Z[idx].Max = 0 - SBNMIN_CAM_Z;

        idx = 3;
        wRange_Z[idx].Min = SBNMIN_CAM_Z;
        wRange_Z[idx].Max = SBNMAX_CAM_Z;

    }

    public void Set_DefWave()
    {
        // The lock lasts until Init runs again through Scope_Disp.
        nmlWaveLock = true;
    }

    #region リセット
    public void CloseProc()
    {
        Scope_Erase();
        Stop_AllTwn();
    }

    void Stop_AllTwn()
    {
        gc.tw.TweenStop(twnFn_X);
        gc.tw.TweenStop(twnFn_Y);
        gc.tw.TweenStop(seqFn_Z);
        gc.tw.TweenStop(twnBr_X);
        gc.tw.TweenStop(twnBr_Y);
    }
    #endregion
}
