/*
 * Each time the raven is enabled, it picks one of Flights 0 to 3 from FlightControlLucky.instance
 * at random, starts on that path's first waypoint and follows it in FixedUpdate. There is no color
 * choice, and the default speed is 2.
 */
using UnityEngine;

public class RavenFlightLucky : MonoBehaviour
{
    private FlightPath selectedFlight;

    [Header("Set raven's flight speed:")]
    public float ravenSpeed = 2f;

    private int currentPoint = 1;
    private float approach = 0.2f;

    private void OnEnable()
    {        
         int myFlight = Random.Range(0, 4);
         selectedFlight = FlightControlLucky.instance.Flights[myFlight];
         transform.position = selectedFlight.pathSequence[0].position; 
    }

    private void OnDisable()
    {
        currentPoint = 1;
    }

    void Fly()
    {
        transform.position = Vector2.MoveTowards(transform.position, selectedFlight.pathSequence[currentPoint].position, Time.deltaTime * ravenSpeed);

        var distanceSquared = (transform.position - selectedFlight.pathSequence[currentPoint].position).sqrMagnitude;

        // Within 0.2 units the next waypoint becomes the target; the raven stays on the last one.
        if (distanceSquared < approach * approach && currentPoint < selectedFlight.pathSequence.Length - 1)
        {
            currentPoint++;
        }
    }

    private void FixedUpdate()
    {       
       Fly();
    }
}
