using UnityEngine;

namespace SaveCtrlDef
{
    public static class VDEF
    {
        /// <summary>
        /// Slot count; the VOL_DAT arrays are sized from this value.
        /// </summary>
        public const int DNUM = 4;
        /// <summary>
        /// BGM works out to 1 and EFF, GUI and VOI to 6, so they are not 0 to 3 slot indices.
        /// </summary>
        public const int BGM  = 0 + 1;
        public const int EFF  = BGM + 5;
        public const int GUI  = EFF;
        public const int VOI  = GUI;
    }
}
