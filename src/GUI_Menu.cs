/*
 * Holds the pause menu panels and buttons that menuCtrl shows and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Menu : MonoBehaviour
{
	public GameObject pnlMenu;
	public GameObject pnlVol;
	public GameObject btnMenu;
	public GameObject[ ] btns = new GameObject[ 5 ];
}
