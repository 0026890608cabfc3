using DG.Tweening;

/// <summary>
/// Tween helpers; both are safe on a tween that was never started.
/// </summary>
public class procTween
{
    /////動いていたら止める    complete が true なら最後の値にしてから止める
    public void TweenStop(Tween twn, bool complete = true)
    {
        if (twn.IsActive())
        {
            twn.Kill(complete);
        }
    }

    /////動いているか
    public bool TweenCheck(Tween twn)
    {
        return (twn.IsActive() && twn.IsPlaying());
    }
}
