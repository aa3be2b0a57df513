using UnityEngine;

public class TimeController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Restores normal speed when the scene starts, in case an earlier scene left time paused
        // or scaled.
        if(Time.timeScale != 1f)
        {
            Time.timeScale = 1f;
        }
    }
}
