using System.Collections.Generic;
using UnityEngine;

public class PoolRavenGreen : MonoBehaviour
{
    // singleton
    public static PoolRavenGreen current;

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
            // Items are created inactive, so they count as free until a caller turns them on.
            item.transform.parent = transform;
        }
    }

    // get pooled objects (this pools it)
    public GameObject GetPooledObject()
    {
        // loop through for the pooled objects and try to find one that is not active, then return it
        for(int i = 0; i < pooledObjects.Count; i++)
        {
            // An item counts as taken only while it is active in the hierarchy; deactivating this
            // pool frees every item.
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        // option to create objects when no (else)
        if(expandable)
        {
            // A new item is added only when every item is in use and expandable is set; otherwise
            // the method returns null.
            GameObject obj = Instantiate(objectToPool);
            pooledObjects.Add(obj);

            obj.transform.parent = transform; // important parenting lol
            return obj;
        }
        // null return
        return null;
    }
}
