using System.Collections.Generic;
using UnityEngine;

public class PoolScriptSingle : MonoBehaviour
{
    // singleton
    public static PoolScriptSingle current;

    // variables to pour the GO in the pool
    [Header("Set object options:")]
    public GameObject objectToPool;
    public bool expandable;
    public int amountToPool = 10;
    
    // the arrows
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
            // All arrows start inactive, which is how the free check below marks them as
            // available.
            item.transform.parent = transform;
        }
    }

    // get pooled objects
    public GameObject GetPooledObject()
    {
        // loop through for the pooled objects and try to find one that is not active, then return it
        for(int i = 0; i < pooledObjects.Count; i++)
        {
            // An arrow is returned again as soon as it is deactivated, so whatever deactivates
            // arrows is what returns them to the pool.
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        // option to create objects when no (else)
        if(expandable)
        {
            // With expandable set to false, a burst of shots beyond amountToPool returns null and
            // the shooter fires nothing.
            GameObject obj = Instantiate(objectToPool);
            pooledObjects.Add(obj);
            obj.transform.parent = transform; // important parenting lol
            return obj;
        }
        // null return
        return null;
    }
}
