/*
 * Keeps a pool of hidden copies of objectToPool, created in Start as children of this object. Once
 * Flappy.instance.startFlag is set, Update reactivates one copy every spawnRate seconds at a fixed
 * x and a height picked at random from yPositions. GetPooledObject returns the first inactive
 * copy, or grows the pool by one when expandable is set, or returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PoolTube : MonoBehaviour
{
    public static PoolTube instance = null;

    [Header("Set object options:")]
    public GameObject objectToPool;
    public int amountToPool = 10;
    public bool expandable;

    [Header("Pipes options:")]
    public float roof = 1;
    public float floor = -1;
    public float spawnRate = 2;
    /// <summary>
    /// Collects frame time only while the game is started and is reset to zero on each spawn. With
    /// spawnRate 2, a pipe appears about every two seconds.
    /// </summary>
    private float timeSinceLastSpawn;
    private float xPosition = 1;
    List<float> yPositions = new List<float> { 0.3f, 0.2f, 0.1f, 0, -0.1f, -0.2f, -0.3f };


    List<GameObject> pooledObjects = new List<GameObject>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        for (int i = 0; i < amountToPool; i++)
        {
            GameObject obj = Instantiate(objectToPool);
            obj.SetActive(false);
            pooledObjects.Add(obj);
            obj.transform.parent = transform;
        }
    }

    void Update()
    {
        if (Flappy.instance.startFlag)
        {
            timeSinceLastSpawn += Time.deltaTime;
            if (timeSinceLastSpawn >= spawnRate)
            {
                timeSinceLastSpawn = 0f;
                // Integer Random.Range excludes its upper bound, so every height can come out.
                float yPosition = yPositions[Random.Range(0, yPositions.Count)];
                var pipe = GetPooledObject();
                if (pipe == null)
                {
                    // With every copy active and the pool not expandable, this spawn is dropped.
                    // The timer is already reset, so the next try waits a full interval.
                    return;
                }
                pipe.SetActive(true);
                pipe.transform.position = new Vector2(xPosition, yPosition);
                pipe.transform.rotation = Quaternion.identity;
            }
        }
    }
    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        if (expandable)
        {
            GameObject obj = Instantiate(objectToPool);
            pooledObjects.Add(obj);
            obj.transform.parent = transform;
            return obj;
        }
        return null;
    }
}
