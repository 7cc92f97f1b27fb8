using UnityEngine;

public class VisibleIfMode : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
        // Hides this object unless the mistake-limited mode is selected.
        if (CallRaceWars.mode != "NoMistake")
        {

            gameObject.SetActive(false);

        }
    }

}
