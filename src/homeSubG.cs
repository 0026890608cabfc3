/*
 * Shows one to three game-sub buttons and sets their captions for the chosen game mode.
 */
using UnityEngine;
using UnityEngine .UI;

public class homeSubG : MonoBehaviour
{
	[ SerializeField ] GameObject[ ] stBtn = new GameObject[ 3 ];
	/// <summary>
	/// The row is the game mode and the column the button; empty strings fill columns that btnNum
	/// hides.
	/// </summary>
	string[,] txtCap = new string[,]
	{
		{ "10問コース" , "20問コース" , "全カナ連続" } , 
		{ "10問コース" , "20問コース" , "文字入力" } , 
		{ "1.5倍速" , "2倍速" , "" } , 
		{ "回転１" , "回転２" , "" } , 
		{ "2人" , "3人" , "高難易度" } , 
		{ "大荒れの海" , "" , "" } , 
	};
	/// <summary>
	/// Number of visible buttons for each mode row; a mode outside 0 to 5 makes the lookup throw.
	/// </summary>
	int[] btnNum = new int[ ]{ 3 , 3 , 2 , 2 , 3 , 1 };

	public void BtnDispCtrl( int mode )
	{
		for ( int i = 0 ; i < 3 ; i++ )
		{
			// For example, mode 2 shows buttons 0 and 1 with the row 2 captions and hides button
			// 2.
			if ( i < btnNum[ mode ] )
			{
				stBtn[ i ] .SetActive( true );
				stBtn[ i ] .GetComponentInChildren< Text>( ) .text = txtCap[ mode , i ];
			}
			else
			{
				stBtn[ i ] .SetActive( false );
			}
		}
	}

}
