/*
 * Only logs: SaveTime logs once per call, and SwitchTime, when run as a coroutine, logs an update
 * every 6.5 seconds without end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Time_Controller : MonoBehaviour {

    private bool night;

    [SerializeField] private GameObject[] extraLights;


    void Start()
    {
    }
	
    public void SaveTime()
    {
         Debug.Log("TimeSaved");
    }

    IEnumerator SwitchTime()
    {
        while(true)
        {
            Debug.Log("Update Time");
          
            yield return new WaitForSeconds(6.5f);
        }
    }

    void Update ()
    {
    }
}
