/*
 * Runs a volume settings panel with four channels, each having a slider, a value text and a mute
 * button. Init loads saved settings into volDat. panelDisp reloads them, pushes them to the
 * sliders, icons and sound output, and shows the panel. Slider and mute changes edit volDat and
 * apply the volume at once; panelClose(true) or OnCloseProc copies volDat back and saves it.
 * Chg_SldVal sets NoSld while it writes a slider, so Chg_Volume returns early if it runs during
 * that write.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VolSetting : MonoBehaviour
{
    [SerializeField]
    public GameObject pnlBase;


    [SerializeField]
    public GameObject[] pnlMute = new GameObject[4];
    [SerializeField]
    public Slider[] sldVol = new Slider[4];
    [SerializeField]
    public Text[] txtVol = new Text[4];
    [SerializeField]
    public Sprite[] sprMute = new Sprite[2];


    GameController gc;
    SaveCtrlDef.VOL_DAT volDat;
    /// <summary>
    /// Default slider values per channel; the text shows ×10, so index 0 reads 10 and the others
    /// 60.
    /// </summary>
    int[] vDef = new int[4] { 1, 6, 6, 6 };

    [NonSerialized]
    public bool vSetDisp;
    bool NoSld;

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Init(GameController GC)
    {
        gc = GC;
        vSetDisp = false;

        volDat = new SaveCtrlDef.VOL_DAT();

        gc.sv1.Data_Load();
        CopyData(false);
    }

    /// <summary>
    /// panelDisp
    /// </summary>
    public void panelDisp()
    {
        vSetDisp = true;
        CopyData(false);
        DataSet();
        pnlBase.SetActive(true);
    }

    public void panelClose(bool dataSave = false)
    {
        // Without dataSave, edits stay in volDat and in the sound output but are not written; the
        // next panelDisp reloads the saved values and applies them again.
        if (dataSave)
        {
            CopyData(true);
            gc.sv1.Data_Save();
        }

        pnlBase.SetActive(false);
        vSetDisp = false;
    }

    public void OnCloseProc()
    {
        panelClose(true);

        // The game resumes only after the settings are saved.
        gc.GameResume();
    }

    /// <summary>
    /// Volume変更
    /// </summary>
    void VolumeSet(int idx)
    {
        // Maps the panel order (VDEF) to sound channels (AKbn), which swap EFF and GUI; indices 3
        // and above go to the voice channel.
        int sound = idx.Equals(SaveCtrlDef.VDEF.BGM) ? CommDef.AKbn.BGM :
                    idx.Equals(SaveCtrlDef.VDEF.EFF) ? CommDef.AKbn.EFF :
                    idx.Equals(SaveCtrlDef.VDEF.GUI) ? CommDef.AKbn.GUI : CommDef.AKbn.VOI1;

        //val * 0.1fとした値（標準の値に、掛ける）
        float volVal = volDat.mute[idx] ? 0 : volDat.vol[idx] * 0.1f;
        // Example: vol 6 unmuted gives 0.6, while muted gives 0 whatever the slider shows.
        gc.sp.Snd.defVolume(sound, volVal);
    }

    /// <summary>
    /// データ処理
    /// </summary>
    public void CopyData(bool ToSvData)
    {
        if (ToSvData)
        {
            gc.sv1.Set_VolDat(volDat);
        }

        else
        {
            volDat = gc.sv1.Get_VolDat();
        }
    }

    /// <summary>
    /// スライダー値の設定
    /// </summary>
    public void Chg_SldVal(int idx, int val)
    {
        NoSld = true;

        sldVol[idx].value = val;
        // Example: slider value 6 shows "60".
        txtVol[idx].text = string.Format("{0}", val * 10);

        NoSld = false;
    }

    /// <summary>
    /// スライダー変更
    /// </summary>
    public void Chg_Volume(int idx)
    {
        if (NoSld)
        {
            return;
        }

        volDat.vol[idx] = (int)sldVol[idx].value;
        txtVol[idx].text = string.Format("{0}", volDat.vol[idx] * 10);

        // Moving a slider clears that channel's mute and updates the icon.
        if (volDat.mute[idx])
        {
            volDat.mute[idx] = false;
            Chg_MuteIcon(idx);
        }

        VolumeSet(idx);
    }

    /// <summary>
    /// ミュート画像アイコン
    /// </summary>
    public void Chg_MuteIcon(int idx)
    {
        // sprMute[1] is the muted icon and sprMute[0] the unmuted one.
        int muteIdx = volDat.mute[idx] ? 1 : 0;
        pnlMute[idx].GetComponent<Image>().sprite = sprMute[muteIdx];
    }
    public void MuteBtn(int idx)
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.gEff.Pa);

        // Toggling mute keeps the stored volume, so unmuting restores the previous level.
        volDat.mute[idx] = !volDat.mute[idx];
        Chg_MuteIcon(idx);

        VolumeSet(idx);
    }

    /// <summary>
    /// ボリュームのデフォルト値
    /// </summary>
    public void Def_Volume()
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.gEff.Pa2);

        // pnlMute, sldVol, txtVol and vDef hold four entries, so DNUM must not exceed 4.
        for(int ii = 0; ii < SaveCtrlDef.VDEF.DNUM; ii++)
        {
            volDat.mute[ii] = false;
            volDat.vol[ii] = vDef[ii];

            Chg_MuteIcon(ii);
            // Going through Chg_SldVal keeps the slider write from re-entering the Chg_Volume
            // logic.
            Chg_SldVal(ii, vDef[ii]);
            VolumeSet(ii);
        }
    }

    void DataSet()
    {
        for (int ii = 0; ii < SaveCtrlDef.VDEF.DNUM; ii++)
        {
            Chg_MuteIcon(ii);
            Chg_SldVal(ii, volDat.vol[ii]);
            VolumeSet(ii);
        }
    }

    public void VolumeSetAll()
    {
        // Applies the current volDat to the sound output without touching the panel.
        for (int ii = 0; ii < SaveCtrlDef.VDEF.DNUM; ii++)
        {
            VolumeSet(ii);
        }
    }
}
