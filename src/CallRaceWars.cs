/*
 * Loads a named scene and keeps a race mode string in a static field that other scripts read.
 */
using UnityEngine;

public class CallRaceWars : MonoBehaviour
{
    public static string mode;
    public string levelName = "RaceWars";

    public void Load(string levelName)
    {

        Application.LoadLevel(levelName);
    }

    public void SetMode(string newMode)
    {
        mode = newMode;

    }

}
