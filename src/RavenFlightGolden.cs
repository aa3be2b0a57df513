/*
 * Follows waypoints the same way as RavenFlight, but takes paths from FlightControlGolden.instance
 * and applies no tint. Blue picks Flights 0 or 1, red 2 or 3, and a raven with neither flag takes
 * Flights 4. OnEnable chooses the path and snaps to waypoint 0, FixedUpdate steps along it, and
 * OnDisable rewinds the index.
 */
using UnityEngine;

public class RavenFlightGolden : MonoBehaviour
{
    [Header("Check raven color:")]
    public bool isBlueRaven;
    public bool isRedRaven;

    private FlightPath selectedFlight;

    [Header("Set raven's flight speed:")]
    public float ravenSpeed = 0.3f;

    private int currentPoint = 1;
    private float approach = 0.2f;

    private void OnEnable()
    {
        if (isBlueRaven)
        {
            int myFlightBlue = Random.Range(0, 2);
            selectedFlight = FlightControlGolden.instance.Flights[myFlightBlue];
            transform.position = selectedFlight.pathSequence[0].position;

        }
        else if (isRedRaven)
        {
            // The integer Random.Range leaves out its upper bound, so only 2 or 3 can come out.
            int myFlightRed = Random.Range(2, 4);
            selectedFlight = FlightControlGolden.instance.Flights[myFlightRed];
            transform.position = selectedFlight.pathSequence[0].position;
        }
        else
        {
            selectedFlight = FlightControlGolden.instance.Flights[4];
            transform.position = selectedFlight.pathSequence[0].position;
        }
    }

    private void OnDisable()
    {
        // Rewinding to waypoint 1 makes a re-enabled raven fly its newly chosen path from the
        // beginning.
        currentPoint = 1;
    }

    void Fly()
    {
        transform.position = Vector2.MoveTowards(transform.position, selectedFlight.pathSequence[currentPoint].position, Time.deltaTime * ravenSpeed);

        var distanceSquared = (transform.position - selectedFlight.pathSequence[currentPoint].position).sqrMagnitude;

        // The next waypoint becomes the target within 0.2 units (0.04 squared), up to the last one.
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
