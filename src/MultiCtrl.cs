/*
 * Lays out two or three camera panels, each made of three objects in goMCum, goMBase and goMCvs.
 * SetUp must run first; it caches each base RectTransform and the RectTransform of the imgBG
 * object inside each canvas. Multi_OnOff shows or hides all nine objects together. Set_Position
 * then sizes and places the panels for a two-camera or a three-camera layout and moves each
 * background image by the opposite x offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiCtrl : MonoBehaviour
{
    const float size_H = 850f;
    /// <summary>
    /// Vertical offset for every background image; size_H is the height of every base panel.
    /// </summary>
    const float bi_posY = -90f;

    [SerializeField]
    GameObject[] goMCum = new GameObject[3];
    [SerializeField]
    GameObject[] goMBase = new GameObject[3];
    [SerializeField]
    GameObject[] goMCvs = new GameObject[3];

    RectTransform[] rectBase = new RectTransform[3];
    RectTransform[] rectBImg = new RectTransform[3];


    GameController gc;

    public void SetUp(GameController GC)
    {
        gc = GC;

        for (int ii = 0; ii < 3; ii++)
        {
            rectBase[ii] = goMBase[ii].GetComponent<RectTransform>();

            // Each canvas must contain an object named imgBG.
            var img = gc.uty.Get_Object("imgBG", goMCvs[ii]);
            rectBImg[ii] = img.GetComponent<RectTransform>();
        }

    }

    public void Multi_OnOff(bool flg)
    {
        for (int ii = 0; ii < 3; ii++)
        {
            goMCum[ii].SetActive(flg);
            goMBase[ii].SetActive(flg);
            goMCvs[ii].SetActive(flg);
        }
    }

    public void Set_Position(int mode)
    {
        //2点カメラ
        if (mode.Equals(0))
        {
            //カメラ0
            rectBase[0].sizeDelta = new Vector2(500, size_H);
            // Two 500-wide panels sit at x +250 and −250, and each background gets the opposite x,
            // for example base +250 with image −250.
            rectBase[0].anchoredPosition = new Vector2(250, 0);
            rectBImg[0].anchoredPosition = new Vector2(-250, bi_posY);

            //カメラ1
            rectBase[1].sizeDelta = new Vector2(500, size_H);
            rectBase[1].anchoredPosition = new Vector2(-250, 0);
            rectBImg[1].anchoredPosition = new Vector2(250, bi_posY);

            // Only mode 0 hides the third panel; any other mode value takes the three-camera
            // branch.
            goMBase[2].SetActive(false);
        }
        //3点カメラ
        else
        {
            //カメラ0
            rectBase[0].sizeDelta = new Vector2(380, size_H);
            // Panel 0 is centred and panel 1 sits at x −400, both 380 wide; panel 2 keeps its
            // Inspector size and position and is only made visible.
            rectBase[0].anchoredPosition = new Vector2(0, 0);
            rectBImg[0].anchoredPosition = new Vector2(0, bi_posY);

            //カメラ1
            rectBase[1].sizeDelta = new Vector2(380, size_H);
            rectBase[1].anchoredPosition = new Vector2(-400, 0);
            rectBImg[1].anchoredPosition = new Vector2(400, bi_posY);

            goMBase[2].SetActive(true);
        }

    }
}
