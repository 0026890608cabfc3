/*
 * Runs the home screen: the title, four button groups (top, game, rule and game sub) and the
 * pulsing captions on the Easy and Hard panels. Init must run first; it finds these objects under
 * the Home base UI object, initialises each homeSub and takes the homeSubG from the game-sub
 * group. Presses arrive from homeSub as BtnProc(group, index) and RetBtnProc(group). Moving
 * between top and game or rule runs DOTween sequences that move the title, wait TMove_Delay, reset
 * focus and then show the next group. The mode picked in the game group is kept in gMode and
 * passed with the sub choice to procMain.Start_Game.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class homeCtrl : MonoBehaviour
{
	/// <summary>
	/// Indexes into hSub, compared with the group number that BtnProc and RetBtnProc receive.
	/// </summary>
	private class hs { public const int Top = 0, Game = 1, Rule = 2, GSub = 3; }

	const float TMove_Delay = 0.5f;  //ホームの移動時間
	GameController gc;
	procMain pm;

	//home
	Vector2[ ] titlePos = new Vector2[ 2 ] { new Vector2( 0 , 50 ) , new Vector2( -300 , 250 ) };
	/// <summary>
	/// Paired with titlePos by index: index 0 is full scale at (0,50), index 1 is 0.7 scale at
	/// (-300,250).
	/// </summary>
	Vector3[ ] titleScl = new Vector3[ 2 ] { new Vector3( 1 , 1 , 1 ) , new Vector3( 0.7f , 0.7f , 0.7f ) };
	RectTransform rectTitle;
	RectTransform[ ] rectCap = new RectTransform[ 2 ];
	/// <summary>
	/// Looping punch tweens of the two captions, kept so that Pnl_FocusOut can stop them.
	/// </summary>
	Tween[ ] twnCap = new Tween[ 2 ];

	//Menubtn
	int btmIdx, gMode;

	//Group
	const int hsNum = 4;
	homeSub[ ] hSub = new homeSub[ hsNum ];

	//group2
	homeSubG hSubG;

	public void Init( GameController GC )
	{
		gc = GC;
		pm = gc .main;

		GameObject goB = gc .guicm .BaseObj[ CommDef.uib.Home ];

		//Title
		rectTitle = gc .uty .Get_Object( "baseTitle" , goB ) .GetComponent< RectTransform>( );

		//Group
		hSub[ hs.Top ] = gc .uty .Get_Object( "bbTop" , goB ) .GetComponent< homeSub>( );
		hSub[ hs.Game ] = gc .uty .Get_Object( "bbGame" , goB ) .GetComponent< homeSub>( );
		hSub[ hs.Rule ] = gc .uty .Get_Object( "bbRule" , goB ) .GetComponent< homeSub>( );
		hSub[ hs.GSub ] = gc .uty .Get_Object( "bbGameSub" , goB ) .GetComponent<	homeSub>( );

		hSub[ hs.Top ] .Init( gc );
		hSub[ hs.Game ] .Init( gc );
		hSub[ hs.Rule ] .Init( gc );
		hSub[ hs.GSub ] .Init( gc );

		// This is the same bbGameSub object as hSub[GSub], read here for its homeSubG component.
		hSubG = gc .uty .Get_Object( "bbGameSub" , goB ) .GetComponent< homeSubG>( );

		//Button3-2のEasyとHard
		GameObject goH = gc .uty .Get_Object( "bbGame" , goB );
		// i = 0 is the Easy panel and i = 1 the Hard panel; their captions are found as pnlTCap1
		// and pnlTCap2.
		for ( int i = 0 ; i < 2 ; i++ )
		{
			string p = (  ( i .Equals( 0 ) )? "pnlEasy" : "pnlHard" );
			GameObject goBtn = gc .uty .Get_Object( p , goH );
			//cvsの名前は pnlTCap1 か pnlTCap2 ( 変わりやすそうだから対応 )
			rectCap[ i ] = gc .uty .Get_Object( String .Format( "pnlTCap{0}" , ( i + 1 ) ) , goBtn ) .GetComponent< RectTransform>( );
		}
	}

	public void DispHome( bool defDisp )
	{
		//起動直後のみisdef に true が入って来ます
		if ( defDisp )
		{
			// Snaps the title to position 0 with zero duration and shows only the top group.
			Disp_Title( 0 , false );
			for ( int i = 0 ; i < hSub .Length ; i++ )
			{
				hSub[ i ] .Disp( ( i .Equals( hs.Top ) )? true : false );
			}
		}
		// Runs on every call, so all buttons lose focus even when the groups stay as they were.
		Def_Button( );
	}

	//全部開放
	void Def_Button( )
	{
		for ( int i = 0 ; i < hSub .Length ; i++ )
		{
			hSub[ i ] .Def_Button( );
		}
	}

	//Menu Cat 表示部分とサイズ
	void Disp_Title( int mode , bool DoMove )
	{
		// With dl = 0 the DOTween move and scale finish at once.
		float dl = ( ( DoMove == true )? TMove_Delay : 0 );

		rectTitle .DOAnchorPos( titlePos[ mode ] ,	dl , false );
		rectTitle .DOScale( titleScl[ mode ] , dl );
	}

	//ゲームパネルでの拡大
	public void Pnl_FocusIn( int idx )
	{
		// Punches the caption by 0.2 over 2 seconds with 3 vibrations and repeats it until
		// Pnl_FocusOut stops the tween.
		twnCap[ idx ] = rectCap[ idx ] .DOPunchScale( Vector3.one * 0.2f , 2 , 3 , 1f ) .SetLoops( -1 );
	}

	public void Pnl_FocusOut( int idx )
	{
		gc .tw .TweenStop( twnCap[ idx ] , false );
		// Zero-duration scale back to 1, because the stopped punch may leave the caption at any
		// scale.
		rectCap[ idx ] .DOScale( 1 , 0 );
	}


	//ボタン処理
	public void BtnProc( int kbn , int idx )
	{
		switch ( kbn )
		{
			case hs.Top :
			// Unknown group numbers are handled like the top group.
			default :
			{
				//Home Top
				OnTopBtn( idx );
			}
			break;
			case hs.Game :
			{
				//ゲームは入った事をキープしながら。SubMenuもmodeを引き継いでます
				gMode = idx;
				// gMode is kept so that a later press in the GSub group knows which mode it
				// belongs to.
				OnGameBtn( gMode );
			}
			break;
			case hs.GSub :
			{
				//サブメニュー
				OnGSubMenuBtn( gMode , idx );
			}
			break;
			case hs.Rule :
			{
				//ルール
				OnRuleBtn( idx );
			}
			break;
		}
	}

	void OnTopBtn( int idx )
	{
		// Index 0 in the top group does nothing, not even a sound.
		if ( idx .Equals( 0 ) )		//cancel >> 何もしない
		{
			return ;
		}
		gc .sp .PlayEffect_Gui( "gui" , CommDef.gEff.Puyo );

		btmIdx = idx;
		// Index 1 opens the game group, and any other nonzero index opens the rule group.
		int dispTgt = ( ( idx .Equals( 1 ) )? hs.Game : hs.Rule );	//1 is Game , 2 is Rule

		//カテゴリーを上にうめる
		Sequence s = DOTween .Sequence( );
		// Waits 0.3 s before moving the title and hiding the top group, then waits TMove_Delay for
		// the move before resetting buttons and showing the target group.
		s .AppendInterval( 0.3f );
		s .AppendCallback( ( ) =>
		{
			Disp_Title( 1 , true );
			hSub[ hs.Top ] .Disp( false );
		} );

		//UI移動分待つ
		s .AppendInterval( TMove_Delay );
		s .AppendCallback( ( ) =>
		{
			Def_Button( );
			hSub[ dispTgt ] .Disp( true );
		} );

	}

	//戻り
	public void RetBtnProc( int kbn )
	{
		gc .sp .PlayEffect_Gui( "gui" , CommDef.gEff.Pich );
		// From game or rule, the group hides and the title moves down first; the top group
		// reappears after TMove_Delay.
		if ( ( kbn .Equals( hs.Game ) ) || ( kbn .Equals( hs.Rule ) ) )	//ゲーム or ルール
		{
			//戻るはカテゴリーを下におろす
			Sequence s = DOTween .Sequence( );
			s .AppendCallback( ( ) =>
			{
				hSub[ kbn ] .Disp( false );
				Disp_Title( 0 , true );
			} );

			//UI移動分待つ
			s .AppendInterval( TMove_Delay );
			s .AppendCallback( ( ) =>
			{
				Def_Button( );
				hSub[ hs.Top ] .Disp( true );	//トップのみ表示
			} );
		}
		else if ( kbn .Equals( hs.GSub ) )				//ゲームサブ
		{
			// Going back from the game sub menu swaps the groups at once, without animation, and
			// gMode is kept.
			Def_Button( );
			hSub[ kbn ] .Disp( false );
			hSub[ hs.Game ] .Disp( true );
		}
	}

	//ゲームサブ
	private void OnGSubMenuBtn( int mode , int mode2 )
	{
		gc .sp .PlayEffect_Gui( "gui" , CommDef.gEff.Cli1 );

		//ゲーム開始
		pm .Start_Game( mode , mode2 );
	}

	//ゲームメニューへ移動
	private void OnGameBtn( int idx )
	{
		gc .sp .PlayEffect_Gui( "gui" , CommDef.gEff.Puyo );

		hSub[ hs.Game ] .Disp( false );
		hSub[ hs.GSub ] .Disp( true );
		// Chooses which sub buttons show, and their captions, for the chosen mode.
		hSubG .BtnDispCtrl( idx );
	}

	private void OnRuleBtn( int idx )
	{
		gc .sp .PlayEffect_Gui( "gui" , CommDef.gEff.Cli1 );

		//ルール画面へ
		pm .Start_Rule( idx );
	}

}
