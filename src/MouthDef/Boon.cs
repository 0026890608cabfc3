/*
 * Integer codes 0 to 4 for A, I, U, E and O, with No following as 5.
 */
using UnityEngine;

namespace MouthDef
{
    public static class Boon
    {
        public const int A = 0;
        public const int I = 1;
        public const int U = 2;
        public const int E = 3;
        public const int O = 4;
        public const int No = 5;
    }
}
