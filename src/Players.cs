/*
 * Holds the two chosen car objects in static fields shared between scenes.
 */
using UnityEngine;
public class Players : MonoBehaviour
{
    public static GameObject player1;
    public static GameObject player2;

}
