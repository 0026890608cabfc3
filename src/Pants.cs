/*
 * Holds the five pants materials from which mdlAll picks one for each of its three models.
 */
using UnityEngine;

public class Pants : MonoBehaviour
{
    [SerializeField] public Material[] matPants = new Material[5];


}
