using System.Collections.Generic;
using UnityEngine;

public class PoolRavenBlue : MonoBehaviour
{
    // singleton
    public static PoolRavenBlue current;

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
        if (current == null)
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
            // The parent is set after SetActive(false), so the item stays inactive no matter what
            // state the pool is in.
            item.transform.parent = transform;
        }
    }

    // get pooled objects (this pools it)
    public GameObject GetPooledObject()
    {
        // loop through for the pooled objects and try to find one that is not active, then return it
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // "Free" means inactive in the hierarchy, so turning off the pool object makes every
            // raven count as free.
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        // option to create objects when no (else)
        if (expandable)
        {
            // A grown item is returned while still active, not deactivated; the caller gets it in
            // whatever state the prefab was saved in.
            GameObject obj = Instantiate(objectToPool);
            pooledObjects.Add(obj);

            obj.transform.parent = transform; // important parenting lol
            return obj;
        }
        // null return
        return null;
    }
}
