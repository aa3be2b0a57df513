using System.Collections.Generic;
using UnityEngine;

public class PoolSmoke : MonoBehaviour
{
    // this is just a creation of a smoke list so cheaper to produce; just a singlepooletemplate.

    // singleton
    public static PoolSmoke current;

    // variables to pour the GO in the pool
    [Header("Set object options:")]
    public GameObject objectToPool;
    public bool expandable;
    public int amountToPool = 10;

    // the smokes
    List<GameObject> pooledObjects = new List<GameObject>();

    void Awake()
    {
        // singleton
        if (current == null)
            current = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < amountToPool; i++)
        {
            GameObject item = Instantiate(objectToPool);
            item.SetActive(false);
            pooledObjects.Add(item);
            // Prepooled smoke starts inactive, so it is free until a caller activates it.
            item.transform.parent = transform;
        }
    }

    // get pooled objects
    public GameObject GetPooledObject()
    {
        // loop through and find one that is inactive and send it back
        for(int i = 0; i < pooledObjects.Count; i++)
        {
            // The first inactive item wins, so items near the front are reused the most.
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        // option to create objects when no (else)
        if(expandable)
        {
            // A new item is created only if every smoke object is active and expandable is set;
            // otherwise the method returns null.
            GameObject obj = Instantiate(objectToPool);
            pooledObjects.Add(obj);
            obj.transform.parent = transform; // important parenting
            return obj;
        }
        // null return
        return null;
    }
}
