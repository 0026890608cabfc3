using System;
using UnityEngine;
using VRM;

public class SisenCtrl : MonoBehaviour
{
    //=================================================================================
    //　インスペクタ設定
    //=================================================================================
    [SerializeField] private Transform[] tranCam = new Transform[3];    // 視線移動先

    [SerializeField] private int mdlNo;                 // 出題位置
    [SerializeField] private VRMLookAtHead vrmLAH;

    public void Set_Sisen(int mode)
    {
        int idx;

        // Only model 0 changes its gaze by mode: Multi uses target 1, BadW target 2, anything
        // else target 0. Other models always use target 0.
        if (mdlNo.Equals(0))
        {
            idx = mode.Equals(CommDef.Gm.Multi)  ?  1 :
                 (mode.Equals(CommDef.Gm.BadW) ?  2 :  0);
        }
        else
        {
            idx = 0;
        }

        vrmLAH.Target = tranCam[idx];
    }
}
