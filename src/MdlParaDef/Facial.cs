/*
 * Six expression codes, numbered in order from Smile = 0 to Sprise = 5.
 */
using UnityEngine;

namespace MdlParaDef
{
    public static class Facial
    {
        public const int Smile  = 0;
        public const int Happy  = 1;
        public const int Angry  = 2;
        public const int Sollow = 3;
        public const int Shy    = 4;
        public const int Sprise = 5;
    };
}
