/*
 * One group of home buttons that forwards presses and back presses to homeCtrl with its serialized
 * baseKbn, and swaps button sprite and scale on focus. Init must run before any event, since it
 * takes homeCtrl from GameController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class homeSub : MonoBehaviour
{
	/// <summary>
	/// Only the first bNum entries are reset by Def_Button.
	/// </summary>
	[ SerializeField ] GameObject[ ] stBtn = new GameObject[ 10 ];
	[ SerializeField ] int baseKbn;
	[ SerializeField ] int bNum;

	GameController gc;
	homeCtrl home;

	public void Init( GameController GC )
	{
		gc = GC;
		home = gc .home;
	}

	//ボタンフォーカスその他
	public void Btn_FocusIn( int idx )
	{
		// sprBtn[1] is the focused sprite and sprBtn[0] the normal one; only a group with baseKbn
		// 0 grows to 1.1 on focus, while Btn_FocusOut scales every group back to 1 over 0.1 s.
		stBtn[ idx ] .GetComponent< Image>( ) .sprite = gc .guicm .sprBtn[ 1 ];
		gc .sp .PlayEffect_Gui( "gui" , CommDef.gEff.Cur );
		//base kbn のゲームとルール
		if ( baseKbn .Equals( 0 ) )
		{
			//大きく
			stBtn[ idx ] .gameObject .transform .DOScale( 1.1f , 0.1f );
		}
	}

	public void Btn_FocusOut( int idx )
	{
		stBtn[ idx ] .GetComponent< Image>( ) .sprite = gc .guicm .sprBtn[ 0 ];
		//元の大きさ
		stBtn[ idx ] .gameObject .transform .DOScale( 1 , 0.1f );
	}

	//ボタンフォーカスその他
	public void Def_Button( )
	{
		for ( int i = 0 ; i < bNum ; i++ )
		{
			Btn_FocusOut( i );
		}
	}

	//この画面の表示
	public void Disp( bool flg )
	{
		gameObject .SetActive( flg );
	}

	//ボタンイベント
	public void OnBtn( int idx )
	{
		home .BtnProc( baseKbn , idx );
	}

	//戻るボタンイベント
	public void OnRetBtn( )
	{
		home .RetBtnProc( baseKbn );
	}
}
