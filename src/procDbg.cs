/*
 * Finds the GameController on the object named GMC in Start and offers two input-action callbacks
 * that act only when the action reaches its performed phase.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

using DG.Tweening;

public class procDbg : MonoBehaviour
{
	[ SerializeField ] private int srfKbn;
	[ SerializeField ] private string trig;
	[ SerializeField ] private int mtnIdx;
	GameController gc;

	void Start( )
	{
		gc = GameObject.Find( "GMC" ).GetComponent<GameController>( );
	}
	
	public void DbgProc( InputAction.CallbackContext context )
	{
		if ( context .performed )
		{
		}
	}

	public void DbgProc2( InputAction.CallbackContext context )
	{
		if ( context.performed )
		{
		}
	}

}
