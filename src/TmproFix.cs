using UnityEngine;

public class TmproFix : MonoBehaviour
{
    Renderer rndr;
    // Start is called before the first frame update
    void Awake()
    {
        rndr = GetComponent<Renderer>();
        // Puts this renderer on the "Top" sorting layer so it draws above sprites. That layer must
        // exist.
        rndr.sortingLayerName = "Top";
    }
}
