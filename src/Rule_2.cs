/*
 * Shows the fifteen-entry stroke guide: one selectable frame per entry, a title and caption, and
 * the matching stroke sprite taken from the Genga object's GUI_Gg. Only one frame is lit at a
 * time, tracked by nowIdx, and GengaProc switches the old frame off and the new one on. SetUp
 * fills the text tables and must run before Init, which hides every frame and selects entry 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rule_2 : MonoBehaviour
{
    [SerializeField] private GameObject[] pnlWaku = new GameObject[15];
    [SerializeField] private Text[] txtGg = new Text[2];
    [SerializeField] private Image imgGg;

    private GameController gc;
    private GUI_Gg gui_Gg;
    private string[] strTitle = new string[15];
    private string[] strCap = new string[15];

    private int nowIdx;

    public void SetUp(GameController GC)
    {
        gc = GC;
        // Finds the sprite holder on the scene object named Genga, the same object that Rule_3
        // takes its Genga from.
        gui_Gg = GameObject.Find("Genga").GetComponent<GUI_Gg>();

        SetCaptionData();
    }

    public void Init()
    {
        foreach (GameObject goGg in pnlWaku)
        {
            goGg.SetActive(false);
            
        }

        // initFlg skips hiding the previous frame, since the loop above has just hidden all of
        // them.
        GengaProc(0, true);
    }

    public void GengaProc(int idx, bool initFlg = false)
    {
        // idx must be 0 to 14, the size of pnlWaku and of both text tables.
        if(!initFlg) pnlWaku[nowIdx].SetActive(false);
        nowIdx = idx;
        pnlWaku[idx].SetActive(true);
        txtGg[0].text = strTitle[idx];
        txtGg[1].text = strCap[idx];

        // Maps the guide entry to a sprite index: entries 0 and 1 map to themselves, entry 2 uses
        // sprite 14, and entries 3 to 14 shift down by one to sprites 2 to 13. Example: entry 5
        // shows ImgG[4], and entry 14 shows ImgG[13].
        int i = idx.Equals(0) ? 0 : idx.Equals(1) ? 1 : idx.Equals(2) ? 14 : idx - 1;
        imgGg.sprite = gui_Gg.ImgG[i];
    }

    public void CloseProc()
    {
    }

    private void SetCaptionData()
    {
        // Entry 2 is an extra variant of (2), so from entry 3 on, the title number equals the
        // index while the sprite index is one lower.
        strTitle[0] = "（１）";
        strTitle[1] = "（２）";
        strTitle[2] = "（逆２）";
        strTitle[3] = "（３）";
        strTitle[4] = "（４）";
        strTitle[5] = "（５）";
        strTitle[6] = "（６）";
        strTitle[7] = "（７）";
        strTitle[8] = "（８）";
        strTitle[9] = "（９）";
        strTitle[10] = "（１０）";
        strTitle[11] = "（１１）";
        strTitle[12] = "（１２）";
        strTitle[13] = "（１３）";
        strTitle[14] = "（１４）";

        // Captions break lines with Environment.NewLine inside the UI Text; the last two entries
        // describe the voiced and semi-voiced marks.
        strCap[0] = "ヨコ線。";
        strCap[1] = "タテ線。";
        strCap[2] = $"タテ線{System.Environment.NewLine}その２。";
        strCap[3] = "ナナメ線。";
        strCap[4] = $"逆ナナメ線。{System.Environment.NewLine}・ヌ{System.Environment.NewLine}・ヘ";
        strCap[5] = $"点。{System.Environment.NewLine}・ソ{System.Environment.NewLine}など。";
        strCap[6] = $"ヨコ２重線。{System.Environment.NewLine}・キ{System.Environment.NewLine}・ニ{System.Environment.NewLine}など。";
        strCap[7] = $"左下カド。{System.Environment.NewLine}・セ{System.Environment.NewLine}・ヒ{System.Environment.NewLine}など。";
        strCap[8] = $"右上カド。{System.Environment.NewLine}・カ{System.Environment.NewLine}・コ";
        strCap[9] = $"角度のついた右上カド。{System.Environment.NewLine}・ア{System.Environment.NewLine}・ヌ{System.Environment.NewLine}など。";
        strCap[10] = $"ハの字{System.Environment.NewLine}・ハ{System.Environment.NewLine}・ホ";
        strCap[11] = $"ナナメ２重。{System.Environment.NewLine}動きがある。{System.Environment.NewLine}・ク{System.Environment.NewLine}・タ";
        strCap[12] = $"タテ２重。{System.Environment.NewLine}・サ{System.Environment.NewLine}・リ{System.Environment.NewLine}など。";
        strCap[13] = "濁点。";
        strCap[14] = "半濁点。";
    }
}
