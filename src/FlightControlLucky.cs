/*
 * Spawns a single blue raven from the pool six seconds after start and hides the get-ready object
 * at three seconds, with no repeating spawns.
 */
using UnityEngine;

public class FlightControlLucky : MonoBehaviour
{
    public static FlightControlLucky instance;

    [Header("Set flight paths:")]
    public FlightPath[] Flights;

    [Header("Set GET READY gameobject:")]
    public GameObject getReady;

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
        // Invoke rather than InvokeRepeating, so only this one raven is spawned per scene.
        Invoke("SpawnRaven", 6f);

        Invoke("GetReady", 3f);
    }

    void SpawnRaven()
    {
        GameObject spawnedBlue = PoolRavenBlue.current.GetPooledObject();
        spawnedBlue.SetActive(true);
    }

    void GetReady()
    {
        getReady.SetActive(false);
    }
}
