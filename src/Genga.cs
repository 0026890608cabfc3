/*
 * Shows the strokes of one kana in up to four panels and steps a highlight across them. SetUp must
 * run first: it finds each panel's frame and image children by numbered name and prepares two
 * white tints, one half-transparent and one opaque. GengaSet parses a dash-separated list of
 * 1-based sprite numbers, fills the panels from the highest index down and resets the focus
 * cursor. Each DoFocus call then lights the next panel downward and clears the previous panel's
 * frame; DoFocus(true) clears the last frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Genga : MonoBehaviour
{
    /// <summary>
    /// There are four panels, so a stroke code can list at most four numbers before the panel index
    /// goes out of range.
    /// </summary>
    [SerializeField] private GameObject[] pnlGg = new GameObject[4];

    public struct GengaObj
    {
        public GameObject goBase;
        public GameObject goWaku;
        public Image imgGg;
    }

    private const string NM_Waku = "wakuGg";
    private const string NM_Img = "imgGg";

    private GameController gc;
    private GUI_Gg gui_Gg;
    private GengaObj[] ggObj = new GengaObj[4];
    private Color[] colGg = new Color[2];
    /// <summary>
    /// ggNum is the stroke count of the current code; ggTrend is the panel DoFocus lights next,
    /// counting down to -1.
    /// </summary>
    private int ggNum;
    private int ggTrend;

    public void SetUp(GameController GC)
    {
        gc = GC;
        gui_Gg = GetComponent<GUI_Gg>();

        for(int i = 0; i < ggObj.Length; i++)
        {
            ggObj[i].goBase = pnlGg[i];
            // Children are named wakuGg1 to wakuGg4 and imgGg1 to imgGg4, so each name ends in the
            // panel index plus one.
            ggObj[i].goWaku = gc.uty.Get_Object(string.Format("{0}{1}", NM_Waku, i + 1), ggObj[i].goBase);
            ggObj[i].imgGg = gc.uty.Get_Object(string.Format("{0}{1}", NM_Img, i + 1), ggObj[i].goBase).GetComponent<Image>();
        }

        colGg[0] = new Color(1f, 1f, 1f, 0.5f);
        colGg[1] = new Color(1f, 1f, 1f, 1f);
    }

    public void Init()
    {
        for(int i = 0; i < ggObj.Length; i++)
        {
            ggObj[i].goWaku.SetActive(false);
            ggObj[i].goBase.SetActive(false);
            // Each panel starts dimmed at half alpha until DoFocus reaches it.
            ggObj[i].imgGg.color = colGg[(int)COLOR_GG.Back];
        }
    }

    public void DoFocus(bool DoEnd = false)
    {
        if(!DoEnd)
        {
            // Once every stroke is lit, ggTrend is -1 and further calls do nothing.
            if (ggTrend < 0) return;

            ggObj[ggTrend].goWaku.SetActive(true);
            ggObj[ggTrend].imgGg.color = colGg[1];

            // This clears the frame of the panel lit on the previous call; on the first call
            // ggTrend+1 equals ggNum, so there is no earlier panel. Example: for "3-7", the first
            // call lights panel 1, and the second lights panel 0 and clears panel 1's frame.
            if (!(ggTrend + 1).Equals(ggNum))
            {
                ggObj[ggTrend + 1].goWaku.SetActive(false);
            }

            ggTrend--;

        } else
        {
            // The end call clears only panel 0's frame, which is the last one lit once all strokes
            // have been shown.
            ggObj[0].goWaku.SetActive(false);
        }
    }

    public void GengaSet(string gcode)
    {
        int i;
        string[] ggSplit = gcode.Split('-');
        ggNum = ggSplit.Length;
        ggTrend = ggNum - 1;

        // The k-th stroke goes into panel ggNum-1-k, so the first stroke sits in the highest-index
        // panel, which DoFocus lights first. Example: "3-7" puts ImgG[2] in panel 1 and ImgG[6] in
        // panel 0.
        int j = ggNum - 1;
        Init();

        for(int k = 0; k < ggNum; k++)
        {
            ggObj[j].goBase.SetActive(true);
            // Numbers in the code are 1-based; int.Parse throws on a part that is not numeric.
            i = int.Parse(ggSplit[k]) - 1;
            ggObj[j].imgGg.sprite = gui_Gg.ImgG[i];
            j--;
        }

    }
}

/// <summary>
/// Indices into Genga's colGg: Back is the half-transparent look of a stroke not reached yet.
/// </summary>
public enum COLOR_GG { Back }
