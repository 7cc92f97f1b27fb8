/*
 * Drives one racer in the race scene. At start it shows a copy of the stored car under this
 * object, then disables the four buttons for four seconds. Move moves the racer up or down and
 * counts net forward moves. In NoMistake mode each backward step spends one of three allowed
 * mistakes. Reaching 22 moves, or running out of mistakes, calls IWon, which shows the result and
 * disables the buttons again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 6.0f;
    private int moves = 0;
    private int mistakesAllowed = 3;
    public Button b1;
    public Button b2;
    public Button b3;
    public Button b4;
    public GameObject backButtons;
    public GameObject arrows;
    public Text mistakes;
    public Text wintext;
    public Text loseText;
    private float currentTime;
    private bool enableButton = true;


    //Set the players
    void Start()
    {
        // Racers below y = 0 take player1's car, and the others take player2's.
        if (transform.position.y < 0)
        {
            //We need to transform the current position of the player object to the car going to be used
            Players.player1.transform.position = this.transform.position;
            Players.player1.transform.rotation = this.transform.rotation;
            Players.player1.transform.localScale = new Vector3(0.5F, 0.5F, 0.5F);
            // The stored car stays hidden, and an active copy is parented here so it follows each
            // Translate.
            Players.player1.SetActive(false);
            //printing player

            GameObject cloneObject = Instantiate(Players.player1);
            cloneObject.SetActive(true);

            cloneObject.transform.parent = this.transform;
        }
        else
        {
            //printing player
            Players.player2.transform.position = this.transform.position;
            Players.player2.transform.rotation = this.transform.rotation;
            Players.player2.transform.localScale = new Vector3(0.5F, 0.5F, 0.5F);
            Players.player2.SetActive(false);
            GameObject cloneObject = Instantiate(Players.player2);
            cloneObject.SetActive(true);

            cloneObject.transform.parent = this.transform;
        }
        //At the start of the game, the buttons are disabled for a couple of seconds
        currentTime = Time.time;
        enableButtons(false);
        // enableButtons(false) cleared the latch, so it is set again to let Update's first
        // enableButtons(true) go through.
        enableButton = true;
        Debug.Log("buttons disabled");


    }

    void Update()
    {
        // After four seconds this runs every frame, but the latch lets only the first call act.
        if (Time.time - currentTime > 4)

        {
            enableButtons(true);
            Debug.Log("Buttons enabled");

        }

    }

    public void enableButtons(bool enabled)
    {

        // enableButton is a one-shot latch: each call that acts clears it, and only Start and IWon
        // set it again.
        if (enableButton)
        {

            b1.enabled = enabled;
            b2.enabled = enabled;
            b3.enabled = enabled;
            b4.enabled = enabled;
            enableButton = false;

        }

    }


    public void Move(float VerticalInput)
    {
        // Input that is not above zero, including zero, counts as a backward step. It does nothing
        // while no net forward moves remain.
        if (VerticalInput > 0)
        {

            moves++;

            transform.Translate(0, VerticalInput * speed, 0);
            Debug.Log(moves);

        }

        else if (moves > 0)
        {

            moves--;
            transform.Translate(0, VerticalInput * speed, 0);
            //Checking for mode

            if (CallRaceWars.mode == "NoMistake")
            {

                Debug.Log("Mistake Made");
                // Starting from three, the third backward step in NoMistake mode brings this to 0
                // and loses the race.
                mistakesAllowed--;
                mistakes.text = "Mistakes Allowed: " + mistakesAllowed;
                if (mistakesAllowed == 0)
                {
                    IWon(false);
                }

            }


        }
        //Checking if the player won

        if (moves >= 22)
        {

            IWon(true);
        }
    }

    void IWon(bool won)
    {

        Debug.Log("Won");
        wintext.color = Color.white;
        loseText.color = Color.white;
        if (won)
        {
            wintext.text = "Winner";
            loseText.text = "Loser";
        }
        else
        {
            wintext.text = "Loser";
            loseText.text = "Winner";
        }
        backButtons.SetActive(true);

        // The latch is set so the call below disables the buttons, and later Update calls find it
        // cleared.
        enableButton = true;
        enableButtons(false);

    }

}
