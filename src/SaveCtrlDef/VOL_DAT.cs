/*
 * Mute flags and volumes in two arrays of VDEF.DNUM entries, indexed by VDEF slots.
 */
using System.Xml.Serialization;
using UnityEngine;
using CommDef;

namespace SaveCtrlDef
{
    public class VOL_DAT
    {
        public bool[]   mute = new bool[VDEF.DNUM];
        public int[]    vol = new int[VDEF.DNUM];
    };
}
