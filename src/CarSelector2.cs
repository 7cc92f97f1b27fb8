/*
 * Shows one car at a time from a list of prefabs and records the chosen one as a player's car.
 * Start creates a hidden instance of each prefab at the selector's pose and shows the first. Next
 * and Previous step through the instances with wraparound. Ready marks the current one to survive
 * scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
public class CarSelector2 : MonoBehaviour
{
    public List<GameObject> carList1;
    List<GameObject> carList = new List<GameObject>();
    int index;
    // Start is called before the first frame update
    void Start()
    {
        foreach (GameObject car in carList1)
        {

            GameObject temp = Instantiate(car, transform.position, transform.rotation);

            temp.SetActive(false);
            carList.Add(temp);

        }
        // The first instance is shown at start, so carList1 must hold at least one prefab.
        carList[0].SetActive(true);

    }

    public void Next()
    {
        carList[index].SetActive(false);
        // Wraps around: with three cars, Next from index 2 goes to 0, and Previous from 0 goes to
        // 2.
        if (index == carList.Count - 1)
        {
            index = 0;
        }
        else
        {
            index++;
        }
        carList[index].SetActive(true);
    }

    public void Previous()
    {
        carList[index].SetActive(false);
        if (index == 0)
        {
            index = carList.Count - 1;
        }
        else
        {
            index--;
        }
        carList[index].SetActive(true);
    }

    public void Ready()
    {
        carList[index].AddComponent<DontDestroy>();
        // This tests the rotation quaternion's z component, not an angle: zero, as with no
        // rotation, fills player1, and any other value fills player2.
        if (transform.rotation.z == 0)
        {

            Players.player1 = carList[index];

        }
        else
        {
            Players.player2 = carList[index];
        }


    }
}
