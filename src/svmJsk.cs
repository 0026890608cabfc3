using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Best results in percent, one per game mode and course, kept in a save file of their own.
/// </summary>
public class svmJsk
{
	const string filePath = "SaveData2.bytes";	//ファイル名
	/// <summary>
	/// Courses per game mode, as homeSubG.btnNum shows them: 14 records in all.
	/// </summary>
	int[ ] crsNum = new int[ ]{ 3 , 3 , 2 , 2 , 3 , 1 };
	SaveUty su;

	[ Serializable ]
	public class SaveData
	{
		public int[] per = new int[ 14 ];			//モード・コース毎の最高%
	}

	public SaveData svData;	//取得用

	public svmJsk( )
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
			svData = so as SaveData;
		}
		else  //記録なしは全部 0
		{
			svData = new SaveData( );
		}
	}

	//モードとコースの記録位置
	int Ret_Idx( int mode , int course )
	{
		int idx = course;
		for ( int i = 0 ; i < mode ; i++ )
		{
			idx += crsNum[ i ];
		}
		return ( idx );
	}

	public int Get_JskDat( int mode , int course )
	{
		return ( svData .per[ Ret_Idx( mode , course ) ] );
	}

	public void Set_JskDat( int val , int mode , int course )
	{
		svData .per[ Ret_Idx( mode , course ) ] = val;
	}

	//実績タブ毎の記録 ( タブ 0 はモード 0,1  タブ 1 は 2,3  タブ 2 は 4,5 )
	public List< int > Get_JskDatGrp( int grp )
	{
		List< int > lst = new List< int >( );
		for ( int mode = grp * 2 ; mode < grp * 2 + 2 ; mode++ )
		{
			for ( int course = 0 ; course < crsNum[ mode ] ; course++ )
			{
				lst .Add( Get_JskDat( mode , course ) );
			}
		}
		return ( lst );
	}
}
