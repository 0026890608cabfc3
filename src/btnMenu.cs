/*
 * Maps each menu button handler to a fixed mode number from 0 to 4, which is passed to BtnFunc of
 * the menuCtrl found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnMenu : MonoBehaviour
{
	menuCtrl mCtrl;

	void Start( )
	{
		// menuCtrl must sit on the same GameObject, and a handler called before Start finds it
		// unset.
		mCtrl = gameObject .GetComponent< menuCtrl>( );
	}

	public void HomeBtn( )
	{
		mCtrl .BtnFunc( 0 );
	}
	public void RestartBtn( )
	{
		mCtrl .BtnFunc( 1 );
	}
	public void ClsMenuBtn( )
	{
		mCtrl .BtnFunc( 2 );
	}
	public void VolBtn( )
	{
		mCtrl .BtnFunc( 3 );
	}
	public void EndBtn( )
	{
		mCtrl .BtnFunc( 4 );
	}
}
