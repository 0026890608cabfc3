/*
 * Runs the rule screens: five modes that share a title text. DispProc sets the game state to Rule,
 * refreshes the UI, hides every page and then shows the chosen one. Mode 1 first resets Rule_2's
 * stroke guide, and mode 4 hands the display over to Rule_3's kana table. SetUp must run before
 * Init or DispProc, because it takes both sub-controllers from this GameObject and sets them up.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RuleMain : MonoBehaviour
{
    [SerializeField] private GameObject[] goPage = new GameObject[5];
    [SerializeField] private GameObject goTitle;
    [SerializeField] private GameObject hrfHide;

    [System.NonSerialized] public Rule_2 r2;
    [System.NonSerialized] public Rule_3 r3;

    private GameController gc;
    private Text txtTitle;
    /// <summary>
    /// One title per mode; mode indexes both this array and goPage, so it must be 0 to 4.
    /// </summary>
    private string[] strTitle = { "かんたんな説明", "原画の種類", "濁点、半濁点", "長音", "カナ50音表" };

    public void SetUp(GameController GC)
    {
        gc = GC;
        r2 = GetComponent<Rule_2>();
        r3 = GetComponent<Rule_3>();
        txtTitle = goTitle.GetComponentInChildren<Text>();

        r2.SetUp(gc);
        r3.SetUp(gc);
    }

    public void Init()
    {
        // Clears the controller's end flag, then resets both sub-pages.
        gc.SetGameEnd(false);
        r2.Init();
        r3.Init();
    }

    public void DispProc(int mode)
    {
        gc.SetGameState((int)GameController.State.Rule);
        gc.Change_UI();
        DispChange(mode);
    }

    public void ReturnTop()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            // Rule is recorded as the previous state before home is rebuilt without its default
            // display.
            gc.SetGameStateMae((int)GameController.State.Rule);
            gc.HomeDispMain(false);
        });
    }

    private void DispChange(int mode)
    {
        for(int i = 0; i < goPage.Length; i++)
        {
            goPage[i].SetActive(false);
        }

        txtTitle.text = strTitle[mode];

        if (mode.Equals(1)) r2.Init();
        // Mode 4 activates no page here: hrfHide is turned off and Rule_3 handles its own display.
        // Every other mode fades its page in after 0.5 s.
        if(mode.Equals(4))
        {
            hrfHide.SetActive(false);
            r3.DispChange_R3();
        } else
        {
            hrfHide.SetActive(true);
            DOVirtual.DelayedCall(0.5f, () =>
            {
                DispByAlpha(mode);
            });
        }
    }

    private void DispByAlpha(int mode)
    {
        // Each page needs a CanvasGroup. Alpha is set to 0 before activation so the page never
        // appears fully visible, then it rises linearly to 1 over 1.5 s.
        CanvasGroup cvs = goPage[mode].GetComponent<CanvasGroup>();
        Sequence seq = DOTween.Sequence();
        cvs.alpha = 0f;
        goPage[mode].SetActive(true);
        DOVirtual.Float(0f, 1f, 1.5f, (value) => cvs.alpha = value)
        .SetEase(Ease.Linear);
    }

    public void CloseProc()
    {
        r2.CloseProc();
        r3.CloseProc();
    }
}
