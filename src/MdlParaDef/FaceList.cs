/*
 * Face names and an enum whose members line up with them by position, so (int)fEnum.mth_A, which
 * is 25, selects "Fcl_MTH_A" in fName. Adding a name means inserting the enum member at the same
 * position.
 */
using UnityEngine;

namespace MdlParaDef
{
    public class FaceList
    {
        public static string[] fName = new string[]{
            "Fcl_ALL_Fun","Fcl_ALL_Joy","Fcl_ALL_Sorrow","Fcl_ALL_Surprised",
            "Fcl_BRW_Angry","Fcl_BRW_Fun","Fcl_BRW_Joy","Fcl_BRW_Sorrow","Fcl_BRW_Surprised",
            "Fcl_EYE_Angry","Fcl_EYE_Close","Fcl_EYE_Close_R","Fcl_EYE_Close_L",
            "Fcl_EYE_Fun","Fcl_EYE_Joy","Fcl_EYE_Joy_R","Fcl_EYE_Joy_L","Fcl_EYE_Sorrow","Fcl_EYE_Surprised",
            "Fcl_MTH_Close","Fcl_MTH_Angry","Fcl_MTH_Fun","Fcl_MTH_Joy","Fcl_MTH_Sorrow","Fcl_MTH_Surprised",
            "Fcl_MTH_A","Fcl_MTH_I","Fcl_MTH_U","Fcl_MTH_E","Fcl_MTH_O"
        };
        
        public enum fEnum
        {
            all_Fun = 0,all_Joy,all_Sorrow,all_Surprised,
            brw_Angry,brw_Fun,brw_Joy,brw_Sorrow,brw_Surprised,
            eye_Angry,eye_Close,eye_Close_R,eye_Close_L,
            eye_Fun,eye_Joy,eye_Joy_R,eye_Joy_L,eye_Sorrow,eye_Surprised,
            mth_Close,mth_Angry,mth_Fun,mth_Joy,mth_Sorrow,mth_Surprised,
            mth_A,mth_I,mth_U,mth_E,mth_O,
            /// <summary>
            /// MAX_NUM is 30, equal to fName.Length, so it can size a per-face array.
            /// </summary>
            MAX_NUM,
        }
        public class faceDat
        {
            public int      Idx;
            public float    Val;
        };
    }
}
