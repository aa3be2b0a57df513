/*
 * Spawns ravens from object pools on two repeating timers, blue and red, each with its own start
 * delay and interval, and hides the get-ready object after 3 seconds. Every greenRate-th blue tick
 * takes a green raven from its own pool instead of a blue one.
 */
using UnityEngine;

public class FlightControl : MonoBehaviour
{
    public static FlightControl instance;

    [Header("Set flight paths:")]
    public FlightPath[] Flights;

    [Header("Set GET READY gameobject:")]
    public GameObject getReady;

    [Space]
    public int greenCounter;
    public int greenRate = 1000;

    [Space]
    public float invokeStartBlue = 3f;
    public float invokeStartRed = 3f;
    public float invokeRepeatBlue = 1.85f;
    public float invokeRepeatRed = 2f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("SpawnBlueRaven", invokeStartBlue, invokeRepeatBlue);
        InvokeRepeating("SpawnRedRaven", invokeStartRed, invokeRepeatRed);

        Invoke("GetReady", 3f);
    }

    void SpawnBlueRaven()
    {
        greenCounter++;

        // With greenRate 1000, ticks 1000, 2000 and so on spawn green; greenRate must not be 0,
        // because integer modulo by zero throws.
        if(greenCounter % greenRate == 0)
        {
            GameObject spawnedGreen = PoolRavenGreen.current.GetPooledObject();
            spawnedGreen.SetActive(true);
        }
        else
        {
            // Pulled objects are only activated here, so their own scripts must set position and
            // motion on enable.
            GameObject spawnedBlue = PoolRavenBlue.current.GetPooledObject();
            spawnedBlue.SetActive(true);
        }        
    }

    void SpawnRedRaven()
    {
        GameObject spawnedRed= PoolRavenRed.current.GetPooledObject();
        spawnedRed.SetActive(true);
    }

    void GetReady()
    {
        getReady.SetActive(false);
    }
}
