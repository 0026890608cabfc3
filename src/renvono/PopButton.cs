/*
 * Adds a short DOTween shrink-and-return scale punch to every click of a UI button. The click
 * handler kills any running tween and restores the scale recorded in Start before it begins a new
 * one, so rapid clicks do not compound the shrink.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
namespace renvono
{

    /// <summary>
    /// ボタンを与えると、小さくなって、戻ってくるアニメーションを付ける。
    /// </summary>
    public class PopButton : Button
    {
        //
        //	Pushed event.
        //

        //---------------------------------------------------------------------
        //  UnityEngine.UI.Button
        //---------------------------------------------------------------------
        void Start()
        {
            base.Start();

            // This is captured only once, so a later change of scale made elsewhere is undone by
            // the next click that interrupts a tween.
            orgSize = transform.localScale;
            onClick.AddListener(
            () =>
            {
                // 前Tweenがあって、即座に押されてしまった時、前のTweenを消して、状況を戻す。
                if (tweener != null)
                {
                    tweener.Kill();
                    tweener = null;
                    transform.localScale = orgSize;
                }
                // Punch of -0.2 per axis over 0.2 s, with one vibration and elasticity 1: a scale
                // of 1 dips toward 0.8 and then returns.
                tweener = transform.DOPunchScale(Vector3.one * -0.2f, 0.2f, 1, 1f)
                    .SetEase(Ease.OutExpo);
            }
            );
        }

        //---------------------------------------------------------------------
        //  ローカル変数
        //---------------------------------------------------------------------
        Tweener   tweener;
        Vector3   orgSize;
    }
}
