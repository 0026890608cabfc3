/*
 * Keeps the visible UI, the background music and the background images in step with the game state
 * read from GameController. Init must run first to store the controller. Chg_UI switches the first
 * four base UI objects so that only the one matching the state stays active, sets the kana list
 * object from its own flag, and then calls Chg_Bgm and Chg_BackImage. Chg_Bgm turns the state, and
 * in play also the game mode, into a bgm file name, and leaves the music alone when that name is
 * empty. Chg_BackImage does nothing during pause. Otherwise it hides every background piece before
 * enabling the set for the current state and mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DispChange : MonoBehaviour
{
	/// <summary>
	/// Indexes into sprBk; imgBk[0] is the only image whose sprite is chosen from these three.
	/// </summary>
	public static class Img { public const int Nml = 0, Black = 1, Star = 2; }

	/// <summary>
	/// Slot 0 takes its sprite from sprBk, while slots 1 and 2 keep their own sprite and are only
	/// shown or hidden.
	/// </summary>
	[ SerializeField ] Image[ ] imgBk = new Image[ 3 ] ;
	/// <summary>
	/// The three gauge canvases are enabled together, and only in the Multi mode.
	/// </summary>
	[ SerializeField ] GameObject[ ] goCvsMulti = new GameObject[ 3 ];
	/// <summary>
	/// Overlay canvas shown only in the BadW mode, together with imgBk[1].
	/// </summary>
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
		// Pause maps to the same index as None, and any unlisted state falls back to None as well.
		int idx = (	( g .Equals( CommDef.Gstat.None ) )	? CommDef.uib.None : 
					( g .Equals( CommDef.Gstat.Home ) )	? CommDef.uib.Home : 
					( g .Equals( CommDef.Gstat.Play ) )	? CommDef.uib.Play : 
					( g .Equals( CommDef.Gstat.Rule ) )	? CommDef.uib.Rule : 
					( g .Equals( CommDef.Gstat.Jsk ) )	? CommDef.uib.Jsk : 
					( g .Equals( CommDef.Gstat.Pause ) ) ? CommDef.uib.None : CommDef.uib.None );
		// Only indices 0 to 3 are switched here; the Kana base object is set after the loop, so
		// its own flag decides its final state.
		for ( int i = 0 ; i < 4 ; i++ )
		{
			sf = ( ( i .Equals( idx ) )? true : false );
			gc .guicm .BaseObj[ i ] .SetActive( sf );
		}
		//カナ一覧
		sf = gc.main.kp.Is_KanaListDisp( );
		gc.guicm.BaseObj[ CommDef.uib.Kana ].SetActive( sf );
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
			case CommDef.Gstat.None : fname = ""; break;
			case CommDef.Gstat.Home : fname = "00_home"; break;
			case CommDef.Gstat.Play : 
				g = gc.GetGameMode( );
				// In play the track depends on the mode, so Word gives "02_mode2"; an unlisted
				// mode falls back to "01_mode1".
				fname = ( ( g.Equals( CommDef.Gm.Moji ) )? "01_mode1" :		//まぜカナ
							( g.Equals( CommDef.Gm.Word ) )? "02_mode2" :		//たいぴんぐカナ
							( g.Equals( CommDef.Gm.HSpd ) )? "03_mode3" :		//ぜんぶレンシュー
							( g.Equals( CommDef.Gm.Roll ) )? "04_mode4" :		//回転カナ
							( g.Equals( CommDef.Gm.Multi ) )? "05_mode5" :		//もーどう
							( g.Equals( CommDef.Gm.BadW ) )? "06_mode6" :		//大荒れの海
						"01_mode1" ) ; break;
			case CommDef.Gstat.Rule : fname = "01_mode1"; break;
			case CommDef.Gstat.Jsk : fname = "01_mode1"; break;
			case CommDef.Gstat.Pause : fname = ""; break;
			default : fname = "00_home"; break;
		}
		// None and Pause give an empty name, so the current bgm keeps playing and PlayBgm is not
		// called.
		k = fname.Length;
		if ( k .Equals( 0 ) )
		{
			return;
		}
		gc .sp .Snd .PlayBgm( fname );
	}

	//Back Image
	public void Chg_BackImage( )
	{
		int k = gc.GetGameState( );

		//ポーズ以外
		if ( k.Equals( CommDef.Gstat.Pause ) )
		{
			// During pause the background from before the pause stays on screen untouched.
			return;
		}

		//Init
		goCvsUmi .SetActive( false );
		// Every piece is hidden first, so each branch below only has to switch on what it needs.
		goCvsMulti[ 0 ] .SetActive( false );
		goCvsMulti[ 1 ] .SetActive( false );
		goCvsMulti[ 2 ] .SetActive( false );
		imgBk[ 0 ] .gameObject .SetActive( false );
		imgBk[ 1 ] .gameObject .SetActive( false );
		imgBk[ 2 ] .gameObject .SetActive( false );

		//ゲーム以外 ( -1 は非表示 )
		if ( !k.Equals( CommDef.Gstat.Play ) )
		{
			// None leaves everything hidden, while Home, Rule and Jsk show imgBk[0] with the
			// normal sprite.
			if ( k.Equals( CommDef.Gstat.None ) )
			{
				return ;
			}
			imgBk[ 0 ] .sprite = sprBk[ Img.Nml ];
			imgBk[ 0 ] .gameObject .SetActive( true );
			return ;
		}

		//ゲーム
		int md = gc.GetGameMode( );
		// Moji, Word, HSpd and any unlisted mode share the default branch, which picks the sprite
		// by mode: Word gets Black, HSpd gets Star and the rest get Nml.
		switch ( md )
		{
			//まぜカナ
			case CommDef.Gm.Moji :
			//たいぴんぐカナ
			case CommDef.Gm.Word :
			//ぜんぶレンシュー
			case CommDef.Gm.HSpd :
			default :
			{
				if ( md.Equals( CommDef.Gm.Word ) )
				{
					imgBk[ 0 ] .sprite = sprBk[ Img.Black ];
				}
				else if ( md.Equals( CommDef.Gm.HSpd ) )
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
			case CommDef.Gm.Roll :
			{
				// Roll shows imgBk[2] alone, with whatever sprite it already holds.
				imgBk[ 2 ] .gameObject .SetActive( true );
			} break;

			//もーどう
			case CommDef.Gm.Multi :
			{
				imgBk[ 0 ] .sprite = sprBk[ Img.Nml ];
				imgBk[ 0 ] .gameObject .SetActive( true );
				//三連ゲージ
				goCvsMulti[ 0 ] .SetActive( true );
				goCvsMulti[ 1 ] .SetActive( true );
				goCvsMulti[ 2 ] .SetActive( true );
			} break;

			//大荒れの海
			case CommDef.Gm.BadW :
			{
				// BadW shows imgBk[1] together with the sea canvas.
				imgBk[ 1 ] .gameObject .SetActive( true );
				//海
				goCvsUmi .SetActive( true );
			} break;
		}
	}

}
