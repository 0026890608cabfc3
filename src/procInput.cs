using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Receives the Input System actions (click, pointer position, space) and hands them to procMain.
/// </summary>
public class procInput : MonoBehaviour
{
	GameController gc;

	void Start( )
	{
		// Looks up the object named "GMC" once at start, as procDbg does.
		gc = GameObject.Find( "GMC" ).GetComponent<GameController>( );
	}

	//左ボタン  押した時と離した時
	public void OnClick( InputAction.CallbackContext context )
	{
		if ( context .started )
		{
			gc .main .OnLeftBtnPress( );
		}
		else if ( context .canceled )
		{
			gc .main .OnLeftBtnRelease( );
		}
	}

	//ポインタの位置 ( ドラッグ )
	public void OnPoint( InputAction.CallbackContext context )
	{
		if ( context .performed )
		{
			gc .main .OnDragProc( context .ReadValue< Vector2>( ) );
		}
	}

	public void OnSpace( InputAction.CallbackContext context )
	{
		if ( context .performed )
		{
			gc .main .OnSpaceKeyPress( );
		}
	}
}
