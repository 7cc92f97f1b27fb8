/*
 * At random intervals, swaps the positions of button1 with button2 and button3 with button4. The
 * interval is drawn between minTime and maxTime seconds, and NoMistake mode narrows it to 2.5 to 3
 * seconds.
 */
using UnityEngine;

public class RandomExchange : MonoBehaviour
{
    public Transform button1;
    public Transform button2;
    public Transform button3;
    public Transform button4;
    public float minTime = 1;
    public float maxTime = 3.5f;

    float nextActionTime;
    // Start is called before the first frame update
    void Start()
    {
        // Resets time to normal speed when this scene starts.
        Time.timeScale = 1f;
        if (CallRaceWars.mode == "NoMistake")
        {
            minTime = 2.5f;
            maxTime = 3.0f;
        }
        // For example, with the defaults at Time.time 10, the first swap comes between 11 and 13.5
        // seconds.
        nextActionTime = Time.time + Random.Range(minTime, maxTime);

    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > nextActionTime)
        {
            Debug.Log(Time.time + "," + nextActionTime);

            // The next delay is drawn first and then offset from the current time.
            nextActionTime = Random.Range(minTime, maxTime);
            nextActionTime = nextActionTime + Time.time;

            var pos = button1.position;
            button1.position = button2.position;
            button2.position = pos;

            pos = button3.position;
            button3.position = button4.position;
            button4.position = pos;



        }
    }
}
