using System;
using UnityEngine;
using UnityEngine.UI;

public class DispChange : MonoBehaviour
{
	public static class Img { public const int Nml = 0, Black = 1, Star = 2; }

	[ SerializeField ] Image[ ] imgBk = new Image[ 3 ] ;
	[ SerializeField ] GameObject[ ] goCvsMulti = new GameObject[ 3 ];
	[ SerializeField ] GameObject goCvsUmi;
	[ SerializeField ] Sprite[ ] sprBk = new Sprite[ 3 ];

	GameController gc;

	public void Init( GameController GC )
	{
		gc = GC;
	}

	//画面切り替えによるUIや音楽の表示
	public void Chg_UI( )
	{
		bool sf;
		//UI
		int g = gc.GetGameState( );
		// Game states 0 to 3 each select one of the four base panels; -1, 4 and any other value
		// give -1, so every panel is hidden.
		int idx = (	( g .Equals( -1 ) )	? -1 : 
					( g .Equals( 0 ) )	? 0 : 
					( g .Equals( 1 ) )	? 1 : 
					( g .Equals( 2 ) )	? 2 : 
					( g .Equals( 3 ) )	? 3 : 
					( g .Equals( 4 ) ) 	? -1 : -1 );
		// Exactly one panel in BaseObj 0 to 3 ends up active, the one whose index matches idx.
		for ( int i = 0 ; i < 4 ; i++ )
		{
			sf = ( ( i .Equals( idx ) )? true : false );
			gc .guicm .BaseObj[ i ] .SetActive( sf );
		}
		//カナ一覧
		sf = gc.main.kp.Is_KanaListDisp( );
		// The kana list panel, BaseObj 4, follows its own flag and ignores the game state.
		gc.guicm.BaseObj[ 4 ].SetActive( sf );
		//Bgm
		Chg_Bgm( );
		//Back Image
		Chg_BackImage( );
	}

	public void Chg_Bgm( )
	{
		string fname;
		int g;
		int k = gc.GetGameState( );
		switch ( k )
		{
			// An empty name means no change, so the current BGM keeps playing for state -1 and the
			// pause state 4.
			case -1 : fname = ""; break;
			case 0 : fname = "00_home"; break;
			case 1 : 
				g = gc.GetGameMode( );
				// Modes 0 to 5 map to tracks 01 to 06; an unknown mode falls back to the mode-1
				// track.
				fname = ( ( g.Equals( 0 ) )? "01_mode1" :		//まぜカナ
							( g.Equals( 1 ) )? "02_mode2" :		//たいぴんぐカナ
							( g.Equals( 2 ) )? "03_mode3" :		//ぜんぶレンシュー
							( g.Equals( 3 ) )? "04_mode4" :		//回転カナ
							( g.Equals( 4 ) )? "05_mode5" :		//もーどう
							( g.Equals( 5 ) )? "06_mode6" :		//大荒れの海
						"01_mode1" ) ; break;
			case 2 : fname = "01_mode1"; break;
			case 3 : fname = "01_mode1"; break;
			case 4 : fname = ""; break;
			default : fname = "00_home"; break;
		}
		k = fname.Length;
		// Returns before calling PlayBgm, so an empty file name is never loaded.
		if ( k .Equals( 0 ) )
		{
			return;
		}
		gc .sp .Snd .PlayBgm( fname );
	}

	//Back Image
	public void Chg_BackImage( )
	{
		// Pause (state 4) leaves the background as it was, so the game scene stays visible behind
		// the menu.
		int k = gc.GetGameState( );

		//ポーズ以外
		if ( k.Equals( 4 ) )
		{
			return;
		}

		//Init
		goCvsUmi .SetActive( false );
		goCvsMulti[ 0 ] .SetActive( false );
		goCvsMulti[ 1 ] .SetActive( false );
		goCvsMulti[ 2 ] .SetActive( false );
		imgBk[ 0 ] .gameObject .SetActive( false );
		imgBk[ 1 ] .gameObject .SetActive( false );
		imgBk[ 2 ] .gameObject .SetActive( false );

		//ゲーム以外 ( -1 は非表示 )
		if ( !k.Equals( 1 ) )
		{
			// State -1 shows no background at all.
			if ( k.Equals( -1 ) )
			{
				return ;
			}
			imgBk[ 0 ] .sprite = sprBk[ Img.Nml ];
			imgBk[ 0 ] .gameObject .SetActive( true );
			return ;
		}

		//ゲーム
		int md = gc.GetGameMode( );
		switch ( md )
		{
			//まぜカナ
			case 0 :
			//たいぴんぐカナ
			case 1 :
			//ぜんぶレンシュー
			case 2 :
			// Modes 0 to 2 and any unknown mode share this branch and differ only in the sprite on
			// imgBk 0.
			default :
			{
				if ( md.Equals( 1 ) )
				{
					imgBk[ 0 ] .sprite = sprBk[ Img.Black ];
				}
				else if ( md.Equals( 2 ) )
				{
					imgBk[ 0 ] .sprite = sprBk[ Img.Star ];
				}
				else
				{
					imgBk[ 0 ] .sprite = sprBk[ Img.Nml ];
				}
				imgBk[ 0 ] .gameObject .SetActive( true );
			} break;

			//回転カナ
			case 3 :
			{
				// Mode 3 uses imgBk 2 as it is and never changes its sprite.
				imgBk[ 2 ] .gameObject .SetActive( true );
			} break;

			//もーどう
			case 4 :
			{
				imgBk[ 0 ] .sprite = sprBk[ Img.Nml ];
				imgBk[ 0 ] .gameObject .SetActive( true );
				//三連ゲージ
				goCvsMulti[ 0 ] .SetActive( true );
				goCvsMulti[ 1 ] .SetActive( true );
				goCvsMulti[ 2 ] .SetActive( true );
			} break;

			//大荒れの海
			case 5 :
			{
				// Mode 5 uses imgBk 1 with its current sprite and adds the sea canvas.
				imgBk[ 1 ] .gameObject .SetActive( true );
				//海
				goCvsUmi .SetActive( true );
			} break;
		}
	}

}
