/*
 * Preloads effect, voice and GUI clips from numbered resource names and plays them by key through
 * the procSound component on the SndCtrl object. The constructor must run before any playback,
 * because it fills each storage array with acStorage and sets default volumes per channel. Each
 * category pairs a dictionary that maps a key to a folder index, a File_List array of name
 * patterns whose fileCnt is counted during loading, and a Sound_List array of loaded clips.
 * Playback looks up the folder by key and picks a clip either by its 1-based number or at random
 * among indices below fileCnt. CyclePlay_Start repeats a random effect or voice on an endless
 * DOTween delayed call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SoundPlay
{
	public procSound Snd;
	/// <summary>
	/// Each folder pattern is probed for numbers 1 to 50, and clips numbered above that are never
	/// loaded.
	/// </summary>
	public const int MAX_FSIZE = 50;			//生成上限

	//外部
	public procTween tw;

	//本体
	GameController gc;

	//効果音ファイル					種類名 	名前
	public Dictionary< string , int > dicE = new Dictionary< string , int >
	{
		//答えを選択時の効果音
		{ "ans" , 0 }, {"hata" , 1 } , {"kam" , 2 } , {"oth" , 3 } ,
	};

	public const int Max_E = 4;
	/// <summary>
	/// dirName is a format pattern that takes the 1-based clip number as two digits; fileCnt starts
	/// at 0 and is raised by acStorage once for each clip found.
	/// </summary>
	public struct File_List
	{
		public File_List( string p1 , int p2 ) { dirName = p1; fileCnt = p2; } 
		public string dirName; public int fileCnt;
	}
	/// <summary>
	/// Order must match the dicE values, because a key's value is the index into this array and
	/// into eList.
	/// </summary>
	public File_List[ ] fList_E = new File_List[ Max_E ]
	{
		new File_List( "Ans/ans_{0:D2}" , 0 ) , 
		new File_List( "Hata/hata_{0:D2}"  , 0 ) ,
		new File_List( "Kaminari/Kami_{0:D2}" , 0 ) ,
		new File_List( "Other/other_{0:D2}" , 0 ) ,
	};	//外部

	//ボイスファイル
	public Dictionary< string , int > dicV = new Dictionary< string , int >
	{
		//ゲームスタート時のボイス	starT
		{ "sta" , 0 },
		//VS show 		ゲーム中の音声 start 		theHata start 
		{ "thS" , 1 }, 	{ "thE" , 2 } , 
		//VS 		ぽいんと アンサー 	ぽいんと　レスポンス
		{ "aOK" , 3 },	{ "aNG" , 4 },	{ "rOK" , 5 },	{ "rNG" , 6 },
	};

	public const int  Max_V = 7;
	public File_List[ ] fList_V = new File_List[ Max_V ]
	{
		new File_List( "01Start/start_{0:D2}" , 0 ) , new File_List( "02Tehata_S/thtS_{0:D2}"  , 0 ) ,
		new File_List( "03Tehata_E/thtE_{0:D2}" , 0 ) , 
		new File_List( "04Ans_OK/ansOK_{0:D2}" , 0 ) , new File_List( "05Ans_NG/ansNG_{0:D2}" , 0 ) , 
		new File_List( "06Res_OK/resOK_{0:D2}" , 0 ) , new File_List( "07Res_NG/resNG_{0:D2}" , 0 ) , 
	};

	//GUI音声
	public Dictionary< string , int > dicG = new Dictionary< string , int >
	{
		//gui
		{ "gui" , 0 },
	};
	public const int Max_G = 1;
	public File_List[ ] fList_G = new File_List[ Max_G ]
	{
		new File_List( "gui_{0:D2}" , 0 ) ,
	};

	//サウンドストレージ
	public struct Sound_List { public string[] fName; public AudioClip[] adName; }
	/// <summary>
	/// In acStorage each entry gets 50-slot arrays, where slot j holds clip number j+1 or stays
	/// null.
	/// </summary>
	public Sound_List[ ] eList = new Sound_List[ Max_E ];
	public Sound_List[ ] vList = new Sound_List[ Max_V ];
	public Sound_List[ ] gList = new Sound_List[ Max_G ];

	//全体管理
	public bool voicePlaying;
	public Tween twnCycle;

	public SoundPlay( GameController GC )
	{
		// Needs a scene object named SndCtrl that carries a procSound component.
		Snd = GameObject .Find( "SndCtrl" ) .GetComponent< procSound>( );
		Snd .InitData( );
		gc = GC;
		tw = new procTween( );

		//サウンドのみ登録
		acStorage( CommDef.AKbn.EFF , Max_E , fList_E , eList );
		// All three categories load here, once; a new dictionary key needs a matching File_List
		// entry within the Max size, or its lookups go out of range.
		acStorage( CommDef.AKbn.VOI1 , Max_V , fList_V , vList );
		acStorage( CommDef.AKbn.GUI , Max_G , fList_G , gList );

		//それぞれの音量
		Snd .defVolume( CommDef.AKbn.BGM , 0.2f );	//bgm
		// These defaults are stored in procSound, which also uses them as fade targets and reset
		// levels.
		Snd .defVolume( CommDef.AKbn.GUI , 0.6f );	//gui
		Snd .defVolume( CommDef.AKbn.EFF , 0.6f );	//effect
		Snd .defVolume( CommDef.AKbn.VOI1 , 0.6f ); //voice

	}

	/*
	以下承知ファイルとして管理
	・Resources > Sound > bgm / effect / voice あたりで分ける
	・意識するのはファイルの名前の書き方だけ
	・最大50個
	*/
	public void acStorage( int akbn , int maxSize , File_List[ ] fList , Sound_List[ ] sList )
	{
		int i;
		string fld;
		AudioClip adTest;

		// Every number from 1 to MAX_FSIZE is probed instead of stopping at the first miss. For
		// example, pattern "Ans/ans_{0:D2}" with j = 0 gives "Ans/ans_01", which is loaded from
		// the channel's folder.
		for ( i = 0 ; i < maxSize ; i ++ )	//フォルダ一覧
		{
			sList[ i ] .fName = new string[ MAX_FSIZE ];
			sList[ i ] .adName = new AudioClip[ MAX_FSIZE ];
			for ( int j = 0 ; j < MAX_FSIZE ; j ++ )
			{
				//フォルダ名
				fld = String .Format( fList[ i ] .dirName , j + 1 );

				//ファイルの読み込みテスト
				adTest = Snd .GetAudioClip( akbn , fld );

				//ファイルが見つかったらレジスト
				if ( adTest )
				{
					// fList[i] is an array element of a struct type, so the increment changes the
					// stored entry itself.
					fList[ i ] .fileCnt ++;
					sList[ i ] .fName[ j ] = fld;
					sList[ i ] .adName[ j ] = adTest;
				}
			}
		}
	}

	//効果音再生 特に指定ない場合 0 でランダム
	public void PlayEffect_Eff( string strE , int tgt )
	{
		int eVal = dicE[ strE ];
		// A tgt of 0 picks a random index from 0 to fileCnt-1, because the int Range excludes its
		// upper bound. Any other tgt is a 1-based number, so tgt 3 plays slot 2. An unknown key
		// throws KeyNotFoundException.
		int tVal = ( ( tgt.Equals( 0 ) ) ? UnityEngine .Random .Range( 0 , fList_E[ eVal ] .fileCnt ) : 
					tgt - 1 );
		Snd .PlayEffect( CommDef.AKbn.EFF , eList[ eVal ] .adName [ tVal ] );
	}

	//voice再生
	public void PlayEffect_Voi( string strV , int tgt )
	{
		int vVal = dicV[ strV ];
		int tVal = ( ( tgt.Equals( 0 ) ) ? UnityEngine .Random .Range( 0 , fList_V[ vVal ] .fileCnt ) : 
					tgt - 1 );
		Snd .PlayEffect( CommDef.AKbn.VOI1 , vList[ vVal ] .adName [ tVal ] );
	}
	public int Ret_VoiceNum( string strV )
	{
		// Number of voice clips found for that key during loading.
		return ( fList_V[ dicV[ strV ] ] .fileCnt );
	}

	public void PlayEffect_Gui( string strG , int tgt )
	{
		int gVal = dicG[ strG ];
		int tVal = ( ( tgt.Equals( 0 ) ) ? UnityEngine .Random .Range( 0 , fList_G[ gVal ] .fileCnt ) : 
					tgt - 1 );
		Snd .PlayEffect( CommDef.AKbn.GUI , gList[ gVal ] .adName [ tVal ] );
	}

	/// <summary>
	/// twn is passed by ref so the caller keeps the looping tween and can stop it later with
	/// CyclePlay_End. Any kind other than EFF plays voices. The call ignores time scale and loops
	/// forever, so the sound repeats every delay seconds even while time scale is 0.
	/// </summary>
	public void CyclePlay_Start( ref Tween twn , int adsKbn , string eKbn , float delay )
	{
		if ( adsKbn.Equals( CommDef.AKbn.EFF ) )
		{
			twn = DOVirtual .DelayedCall( delay , ( ) =>
			{
				PlayEffect_Eff( eKbn , 0 );
			} , ignoreTimeScale : true ) .SetLoops( -1 );
		}
		else
		{
			twn = DOVirtual .DelayedCall( delay , ( ) =>
			{
				PlayEffect_Voi( eKbn , 0 );
			} , ignoreTimeScale : true ) .SetLoops( -1 );
		}
	}

	public void CyclePlay_End( Tween twn )
	{
		tw .TweenStop( twn , false );
	}

	private bool CheckKPaku( string fname )
	{
		bool sf = true;
		if ( fname == "" )
		{
			sf = false;
		}
		return ( sf );
	}

}
