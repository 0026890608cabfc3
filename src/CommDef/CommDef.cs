/*
 * Shared integer constants and small data structs used across the program as array indices, state
 * codes and sound-effect numbers; nothing here has behavior. Most classes number their entries
 * upward from zero so values can index arrays directly. SE_GUI is defined in terms of gEff, so
 * renumbering gEff changes those aliases as well.
 */
using UnityEngine;


namespace CommDef
{
    public static class Df
    {
		public const int UTY_OFF = 0;
		public const int UTY_ON  = 1;
        /// <summary>
        /// Scale factor for turning a 0–255 color channel into Unity's 0–1 float range: 128 *
        /// COLBASE is about 0.502 and 255 * COLBASE is exactly 1.
        /// </summary>
        public const float COLBASE  = 1.0f / 255.0f;
		public const int ANS_DIV    = 50;

        public const int KANA_MAX = 49;
	};

   public static class Mtn
    {
        public const int Res_Ans = 0;
        public const int Res_End = 1;
        /// <summary>
        /// Size equals the number of codes above it, so it can size an array indexed by them;
        /// adding a code means raising Size.
        /// </summary>
        public const int Size = 2;
    }
    // サウンド関連
    //--------------------------
    public static class AKbn
	{
		public const int	BGM  = 0;
		public const int	GUI  = 1;
		public const int	EFF  = 2;
		public const int	VOI1 = 3;
		/// <summary>
		/// SIZE is derived from VOI1, so it is 4 and covers indices 0 to 3; a kind added after VOI1
		/// needs SIZE moved to follow it.
		/// </summary>
		public const int	SIZE = VOI1 + 1;
	}
    //--------------------------
    public static class kBoot
    { 
        public const int    Play = 0;
        public const int    Rule = 1;
    };
    //--------------------------
    public static class gpKbn
    {
		public const int	Init     = 0;
		public const int	SetPara  = 1;
        public const int    Start    = 2;
		public const int	Click    = 3;
        public const int    Next     = 4;
        public const int    Next2    = 5;
        public const int    Next3    = 6;
        public const int    ChkEnd   = 7;
        public const int    HataE    = 8;
        public const int    Rslt1    = 9;
        public const int    Close    = 10;
        /// <summary>
        /// Num is 11, the count of steps Init through Close, so it can size a per-step table.
        /// </summary>
        public const int    Num      = 11;
    };

  	//--------------------------
  	public  static class tSpd  // Text
	{
		public const int	Low = 0;
		public const int	Nml = 1;
 		public const int	Fast = 2;
        public const int    Fast2 = 3;
    };
   	//--------------------------
   	public  static class gEff
	{
		/// <summary>
		/// Numbering starts at 1, so Cli1 = 8 is the largest value and a zero-based array indexed
		/// directly by these needs nine slots.
		/// </summary>
		public const int	Pi = 1;
	    public const int	Pa = 2;
        public const int    Pa2= 3;
        public const int    Ka = 4;
        public const int    Pich = 5;
        public const int    Cur = 6;
        public const int    Puyo = 7;
        public const int    Cli1 = 8;
    };
    //--------------------------
    // gui の効果音 ( gEff の番号 = gui_XX のファイル番号 )
    public  static class SE_GUI
    {
        /// <summary>
        /// These resolve to gEff values, so Decision is 8 and Pause is 1.
        /// </summary>
        public const int    Decision    = gEff.Cli1;
        public const int    DecisionSub = gEff.Puyo;
        public const int    Pause       = gEff.Pi;
        public const int    CommonEx    = gEff.Ka;
    };
    // oth の効果音 ( other_XX のファイル番号 )
    public  static class SE_OTH
    {
        public const int    Result = 3;
    };
    public  static class hataEff
    {
        public const int    Basa = 1;
        public const int    Sa = 2;
    };
    //--------------------------
    public static class jskProc
    {
        public const int    Init  = 0;
        public const int    Disp  = 1;
    };
    public static class jskNum
    {
        public const int Pg1 = 6;
        public const int Pg2 = 4;
        public const int Pg3 = 4;
    };
    //--------------------------
    public static class Gstat  
	{
		public const int	None = -1;
		public const int	Home = 0;
 		public const int	Play = 1;
        public const int    Rule = 2;
		public const int	Jsk  = 3;
        public const int    Pause= 4;
        public const int    Num  = 5;
    };

    public static class uib
    {
        /// <summary>
        /// Codes 0 to 3 match Gstat's Home through Jsk, but 4 is Kana here while Gstat uses 4 for
        /// Pause.
        /// </summary>
        public const int    None = -1;
        public const int    Home = 0;
        public const int    Play = 1;
        public const int    Rule = 2;
        public const int    Jsk  = 3;
        public const int    Kana = 4;
    };
    public static class SrfKbn
    {
        public const int Start  = 0;
        public const int Tht_S  = 1;
        public const int Tht_E  = 2;
        public const int A_Good = 3;
        public const int A_Bad  = 4;
        public const int R_Good = 5;
        public const int R_Bad  = 6;
    };
  	//--------------------------
    // begin paramList.
    public struct paraList
    { 
        public int     para1;
        public int     iPara;
        public string  sPara;
    };

    public struct KanaDat
    {
        public string   KCode;
        public string   KName;
        public string   GCode;
        public string   trigName;
        public float    Row;
    };

    public struct Serifu
    {
        public string   Word;
        public bool     Paku;
        public float    delay;
    };

    public struct WordDat
    {
        public string WCode;
        public string Word;
    };

    public static class Gm
    {
	    /// <summary>
	    /// Each value is one more than the previous, giving 0 to 5; inserting an entry shifts every
	    /// one after it.
	    /// </summary>
	    public const int	Moji  = 0;
	    public const int	Word  = Moji + 1;
        public const int    HSpd  = Word + 1;
        public const int    Roll  = HSpd + 1;
        public const int    Multi = Roll + 1;
        public const int    BadW  = Multi + 1;
    };
}
