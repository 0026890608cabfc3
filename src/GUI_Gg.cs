/*
 * Holds the stroke sprites that Genga and Rule_2 pick by index.
 */
using UnityEngine;

public class GUI_Gg : MonoBehaviour
{
    [SerializeField] public Sprite[] ImgG = new Sprite[15];
}
