using System.Collections.Generic;
using UnityEngine;

public class PoolRavenRed : MonoBehaviour
{
    // singleton
    public static PoolRavenRed current;

    // variables to pour the GO in the pool
    [Header("Set object options:")]
    public GameObject objectToPool;
    public bool expandable;
    public int amountToPool = 10;

    // another list, they all need to be different sadface
    List<GameObject> pooledObjects = new List<GameObject>();

    void Awake()
    {
        // singleton
        current = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // prepool (list that will hold the raven objects)
        for (int i = 0; i < amountToPool; i++)
        {
            GameObject item = Instantiate(objectToPool);
            item.SetActive(false);
            pooledObjects.Add(item);
            // Items start inactive and are parented under the pool, so disabling the pool disables
            // all of them.
            item.transform.parent = transform;
        }
    }

    // get pooled objects (this pools it)
    public GameObject GetPooledObject()
    {
        // loop through for the pooled objects and try to find one that is not active, then return it
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // Availability is based on activeInHierarchy, so ravens under a disabled pool look
            // free.
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        // option to create objects when no (else)
        if (expandable)
        {
            // Growth happens only when expandable is set; otherwise an exhausted pool makes
            // callers get null.
            GameObject obj = Instantiate(objectToPool);
            pooledObjects.Add(obj);

            obj.transform.parent = transform; // important parenting lol
            return obj;
        }
        // null return
        return null;
    }
}
