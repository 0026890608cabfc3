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
        /// Slot indices 0 to 3 into the VOL_DAT arrays.
        /// </summary>
        public const int BGM  = 0;
        public const int EFF  = BGM + 1;
        public const int GUI  = EFF + 1;
        public const int VOI  = GUI + 1;
    }
}
