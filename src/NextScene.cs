/*
 * Every frame, checks both ready buttons and loads levelName once neither is interactable.
 */
using UnityEngine;
using UnityEngine.UI;
public class NextScene : MonoBehaviour
{
    public string levelName;
    public Button readybutton1;
    public Button readybutton2;

    // Update is called once per frame
    void Update()
    {
        if (!readybutton1.interactable && !readybutton2.interactable)
        {
            Application.LoadLevel(levelName);
        }

    }


}
