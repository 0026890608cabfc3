/*
 * Keeps mute flags and volume levels in a serializable SaveData and saves or loads them through
 * SaveUty under a fixed file name. Data_Load replaces svData with the loaded object, or fills in
 * defaults when loading fails. Get_VolDat and Set_VolDat copy values element by element between
 * svData and a VOL_DAT.
 */
using System;

using UnityEngine;

public class SaveManager1
{
	const string filePath = "SaveData1.bytes";	//ファイル名
	SaveUty su;

	/// <summary>
	/// Marked Serializable so that SaveUty can store it; both arrays have SaveCtrlDef.VDEF.DNUM
	/// slots.
	/// </summary>
	[ Serializable ]
	public class SaveData
	{
		//設定したいデータ
		public bool[] mute = new bool[ SaveCtrlDef.VDEF.DNUM ];			//音量OFF
		public int[] vol = new int[ SaveCtrlDef.VDEF.DNUM ];			//音量
	}

	public SaveData svData;	//取得用

	public SaveManager1( )
	{
		su = new SaveUty( );
		su .SetPath( filePath );
		svData = new SaveData( );
	}

	public void Data_Save( )
	{
		su .Save( svData );
	}

	public void Data_Load( )
	{
		object so = new object( ); 
		if ( su .Load( ref so ) )
		{
			// The as cast yields null if the loaded object is not a SaveData.
			svData = so as SaveData;	//変換して入れてる。UnBoxing
		}
		else  //初期値とか仕込んで置く
		{
			// On a failed load svData keeps the instance made in the constructor and gets
			// defaults: every slot unmuted, slot 0 at volume 1 and slots 1 to 3 at 6.
			for ( int i = 0 ; i < SaveCtrlDef.VDEF.DNUM ; i++ )
			{
				svData.mute[ i ] = false;
			}
			//音量
			svData.vol[ 0 ] = 1;
			svData.vol[ 1 ] = 6;
			svData.vol[ 2 ] = 6;
			svData.vol[ 3 ] = 6;
		}
	}

	//音量の設定と取得
	public SaveCtrlDef.VOL_DAT Get_VolDat( )
	{
		SaveCtrlDef.VOL_DAT vd = new SaveCtrlDef.VOL_DAT( );
		//音量
		for ( int i = 0 ; i < SaveCtrlDef.VDEF.DNUM ; i++ )
		{
			vd.mute[ i ] = svData.mute[ i ];
			vd.vol[ i ] = svData.vol[ i ];
		}
		return ( vd );
	}

	public void Set_VolDat( SaveCtrlDef.VOL_DAT vd )
	{
		//音量
		for ( int i = 0 ; i < SaveCtrlDef.VDEF.DNUM ; i++ )
		{
			svData.mute[ i ] = vd.mute[ i ];
			svData.vol[ i ] = vd.vol[ i ];
		}
	}
}
