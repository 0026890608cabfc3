/*
 * Owns one AudioSource per sound channel (bgm, gui, effect, voice) and loads clips through
 * Resources from that channel's folder under sound. InitData makes only bgm loop. defVolume
 * records each channel's default level, which volumeReset, FadeOut and the default Fading overload
 * go back to. PlayBgm ignores a request for the track already playing; otherwise it restarts the
 * bgm source with the new clip at volume 0 and fades it up to its default. Fade tweens are stored
 * per channel so that volumeReset can kill them.
 */
using System;
using System.IO;
using UnityEngine;
using DG.Tweening;

public class procSound : MonoBehaviour
{
	/// <summary>
	/// Project path used only by SndFileExist, which checks the disk directly instead of going
	/// through Resources.
	/// </summary>
	const string RESFLD = "Assets/Resources/";	//存在確認用フォルダ
	const string SNDFLD_BASE = "sound/";
	[ SerializeField ] public AudioSource[ ] Ads = new AudioSource[ CommDef.AKbn.SIZE ];			//0 bgm , 1 gui , 2 effect , 3 voice
	/// <summary>
	/// Indexed by channel number, so the order must match the CommDef.AKbn values.
	/// </summary>
	string[] fld = new string[ ]
	{
		SNDFLD_BASE + "bgm/" , 
		SNDFLD_BASE + "gui/" , 
		SNDFLD_BASE + "effect/" , 
		SNDFLD_BASE + "voice/" ,
	};

	//Out const
	string playingBgm;	//現在再生中のbgm

	//defaultのvolumeを保存
	float[ ] defVol = new float[ CommDef.AKbn.SIZE ];

	//トゥイーンストレージ
	Tweener[ ] twnFade = new Tweener[ CommDef.AKbn.SIZE ];

	//Init
	public void InitData( )
	{
		// An empty name means no bgm is tracked, so the next PlayBgm call always starts its track.
		playingBgm = "";

		//bgmを流し続ける
		Ads[ CommDef.AKbn.BGM ].loop = true;
		Ads[ CommDef.AKbn.GUI ].loop = false;
		Ads[ CommDef.AKbn.EFF ].loop = false;
		Ads[ CommDef.AKbn.VOI1 ].loop = false;
	}
	
	//デフォルトの音量を取得
	public void defVolume( int kbn , float vol )
	{
		defVol[ kbn ] = vol;
		Ads[ kbn ].volume = defVol[ kbn ];
	}

	//音量を戻す
	public void volumeReset( int kbn )
	{
		//動いていたら殺す
		if ( ( twnFade[ kbn ] .IsActive( ) )
			&& ( twnFade[ kbn ] .IsPlaying( ) ) )
		{
			// Kill(true) completes the fade before killing it, and the volume is then set to the
			// default anyway.
			twnFade[ kbn ] .Kill( true );
		}
		//volumeを元に戻す
		Ads[ kbn ].volume = defVol[ kbn ];
	}

	//SEフォルダから直接読み込み
	public void PlayEffect( int kbn , AudioClip adClip )
	{
		//鳴らす
		Ads[ kbn ].PlayOneShot( adClip );
	}

	//SEをフォルダから取得
	public void PlayEffectOnLoad( int kbn , string fname )
	{
		//鳴らす
		Ads[ kbn ].PlayOneShot( GetAudioClip( kbn , fname ) ) ;
	}

	//プレイ中かどうか
	public bool CheckPlayng( int akbn )
	{
		return ( Ads[ akbn ].isPlaying );
	}

	//Clip Get
	public AudioClip GetAudioClip( int akbn , string fname )
	{
		// For example, the GUI channel with "gui_01" loads "sound/gui/gui_01"; a missing resource
		// returns null.
		return ( Resources.Load< AudioClip>( fld[ akbn ] + fname ) );
	}

	public void StopSound( int kbn )
	{
		// Stopping an idle channel does nothing, so playingBgm is cleared only when the bgm source
		// was playing.
		if ( !Ads[ kbn ].isPlaying )
		{
			return;
		}
		//サウンド停止
		Ads[ kbn ].Stop( );

		if ( kbn.Equals( CommDef.AKbn.BGM ) )
		{
			playingBgm = "";
		}
	}

	//すべてのサウンドを止める。
	public void StopAllSound( )
	{
		for ( int i = 0 ; i < CommDef.AKbn.SIZE ; i++ )
		{
			// The GUI channel is skipped, so its sounds keep playing.
			if ( i.Equals( CommDef.AKbn.GUI ) == true )	//guiだけ止めない
			{
				continue;	
			}
			else
			{
				StopSound( i );
			}
		}
	}

	//フェード
	public void Fading( int kbn , float vol , float delay )
	{
		twnFade[ kbn ] = Ads[ kbn ] .DOFade( vol , delay );
	}

	public void Fading( int kbn , float delay )
	{
		twnFade[ kbn ] = Ads[ kbn ] .DOFade( defVol[ kbn ] , delay );
	}

	//ボリューム下げ
	public void FadeOut( int kbn , float delay )
	{
		// Resets to the default level first, so the fade always starts from it.
		Ads[ kbn ].volume = defVol[ kbn ];

		twnFade[ kbn ] = Ads[ kbn ].DOFade( 0 , delay );
	}
	//bgmの再生
	public void PlayBgm( string fname , float FadeDelay = 0 )
	{
		//同じBgmは何もしない
		if ( fname .Equals( playingBgm ) )
		{
			return;
		}

		//停止中のBgm再生
		StopSound( CommDef.AKbn.BGM );

		//Play
		Ads[ CommDef.AKbn.BGM ].clip = GetAudioClip( CommDef.AKbn.BGM , fname );
		Ads[ CommDef.AKbn.BGM ].Play( );

		//音量を上げる
		Ads[ CommDef.AKbn.BGM ].volume = 0;
		// The source starts at volume 0 and fades to the default over FadeDelay; with the default
		// of 0 the volume reaches its level at once.
		Fading( CommDef.AKbn.BGM , defVol[ CommDef.AKbn.BGM ] , FadeDelay );
		
		playingBgm = fname;
	}

	//フォルダの存在確認
	public bool SndFileExist( int akbn , string fname )
	{
		string fldAll = ( RESFLD + fld[ akbn ] + fname );
		// Only .mp3 files pass this check.
		fldAll += ".mp3";
		return ( File.Exists( fldAll ) );
	}

}
