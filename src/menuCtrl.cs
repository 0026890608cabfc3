/*
 * Runs the in-game menu: showing and hiding the menu panel, setting which of its buttons are
 * visible, opening the volume panel, and passing button modes on to GameController. Init must run
 * first; it finds VolSetting on the volCtrl object, initialises it, applies all volumes and starts
 * with the menu hidden. menuDisp and vol.vSetDisp together tell callers whether any panel is open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class menuCtrl : MonoBehaviour
{
	GameController gc;
	GUI_Menu gui;
	VolSetting vol;

	bool menuDisp;

	public void Init( GameController GC )
	{
		gc = GC;
		gui = GetComponent< GUI_Menu>( );
		vol = GameObject .Find( "volCtrl" ) .GetComponent< VolSetting>( );

		vol .Init( GC );
		vol .VolumeSetAll( );

		//非表示
		HideMenu( );
	}

	public void BtnFunc( int mode )
	{
		// Every press plays the GUI sound first, including an unknown mode, which then does
		// nothing more.
		gc .sp .PlayEffect_Gui( "gui" , CommDef.gEff.Pa );
		switch ( mode )
		{
			case 0 :
			{
				//ホーム画面へ
				gc.HomeDisp( );
			}
			break;
			case 1 :
			{
				//ゲームを最初から
				gc .GameRestart( );
			}
			break;
			case 2 :
			{
				//閉じてゲーム画面へ
				gc .GameResume( );
			}
			break;
			case 3 :
			{
				//音量設定
				DispVolMenu( );
			}
			break;
			case 4 :
			{
				//ゲーム終了
				gc .uty .gameEnd( );
			}
			break;
		}
	}

	//メニューの表示非表示 >> メニューボタンから
	public void DispMenu( )
	{
		// The menu button hides while the panel is open, and HideMenu shows it again.
		MenuBtnDisp( false );

		gui.pnlMenu.SetActive( true );
		gui .pnlMenu .transform .DOPunchScale( ( Vector2.one * 0.2f ) , 0.5f , 3 , 1 );

		//タイムとスコア表示とヘルプ
		gc .Change_UI( );

		//ボタンの表示設定
		DispBtn( );

		//表示
		menuDisp = true;
	}

	public void MenuBtnDisp( bool flg )
	{
		gui.btnMenu.SetActive( flg );
	}

	//ボタンあらかじめ非表示
	private void DispBtn( )
	{
		// The buttons follow the state read from GetGameStateMae: Home hides btns[0], only Play
		// shows btns[1], and btns[2] and btns[3] hide only in Play after ChkGameEnd returns true.
		bool flg;

		//現在のゲーム画面取得
		int gState = gc.GetGameStateMae( );

		//最初から
		flg = ( gState.Equals( CommDef.Gstat.Home ) ) ? false : true;
		gui .btns[ 0 ] .SetActive( flg );

		//結果
		flg = ( gState.Equals( CommDef.Gstat.Play ) ) ? true : false;
		gui .btns[ 1 ] .SetActive( flg );

		//音量
		flg = ( gState.Equals( CommDef.Gstat.Play ) && gc .ChkGameEnd( ) ) ? false : true;
		gui .btns[ 2 ] .SetActive( flg );

		//ゲーム終了
		flg = ( gState.Equals( CommDef.Gstat.Play ) && gc .ChkGameEnd( ) ) ? false : true;
		gui .btns[ 3 ] .SetActive( flg );
	}

	public void HideMenu( )
	{
		MenuBtnDisp( true );

		gui.pnlMenu.SetActive( false );

		//メニュー以外の非表示
		menuDisp = false;
		// Tells panelClose whether the volume panel was showing.
		bool flg = ( ( NowVolPanelDisp( ) )? true : false );
		vol .panelClose( flg );	//Pauseの文字非表示
	}

	//ボリューム調整画面の表示
	public void DispVolMenu( )
	{
		// Only the menu panel hides here; menuDisp stays true, so NowPanelDisp still reports an
		// open panel.
		gui.pnlMenu.SetActive( false );

		vol .panelDisp( );
	}

	//いずれかのパネルが表示中かどうか
	public bool NowPanelDisp( )
	{
		return ( vol.vSetDisp || menuDisp );
	}

	public bool NowVolPanelDisp( )
	{
		return ( vol.vSetDisp );
	}
}
