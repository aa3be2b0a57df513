/*
 * Moves a raven along a waypoint path taken from FlightControl.instance. On enable, the color flag
 * picks the path (blue gets Flights 0 or 1, red 2 or 3, green 4) and places the raven on that
 * path's first waypoint. Each physics step, Fly moves the raven toward its current waypoint. The
 * sprite takes FadeToNight's color whenever that instance exists.
 */
using UnityEngine;

public class RavenFlight : MonoBehaviour
{
    [Header("Check raven color:")]
    public bool isBlueRaven;
    public bool isRedRaven;
    public bool isGreenRaven;
    [Header("Set raven's sprite renderer:")]
    public SpriteRenderer spriteRenderer;

    private FlightPath selectedFlight;

    [Header("Set raven's flight speed:")]
    public float ravenSpeed = 0.3f;

    /// <summary>
    /// Starts at 1 because OnEnable already puts the raven on waypoint 0, and OnDisable sets it
    /// back to 1.
    /// </summary>
    private int currentPoint = 1;
    private float approach = 0.2f;

    private void OnEnable()
    {
        if (isBlueRaven)
        {
            int myFlightBlue = Random.Range(0, 2);
            selectedFlight = FlightControl.instance.Flights[myFlightBlue];
            transform.position = selectedFlight.pathSequence[0].position;

        }
        else if (isRedRaven)
        {
            int myFlightRed = Random.Range(2, 4);
            selectedFlight = FlightControl.instance.Flights[myFlightRed];
            transform.position = selectedFlight.pathSequence[0].position;
        }
        else if (isGreenRaven)
        {
            selectedFlight = FlightControl.instance.Flights[4];
            transform.position = selectedFlight.pathSequence[0].position;
        }
    }

    private void OnDisable()
    {
        currentPoint = 1;
    }

    void Fly()
    {
        // Because this runs from FixedUpdate, Time.deltaTime is the fixed step: speed 0.3 with a
        // 0.02 s step moves 0.006 units, never past the target. The Vector2 result sets z to 0.
        transform.position = Vector2.MoveTowards(transform.position, selectedFlight.pathSequence[currentPoint].position, Time.deltaTime * ravenSpeed);

        var distanceSquared = (transform.position - selectedFlight.pathSequence[currentPoint].position).sqrMagnitude;

        // Comparing squared lengths avoids a square root. With approach 0.2, a waypoint counts as
        // reached within 0.2 units (0.04 squared). The raven stays at the last one.
        if (distanceSquared < approach * approach && currentPoint < selectedFlight.pathSequence.Length - 1)
        {
            currentPoint++;
        }
    }

    private void FixedUpdate()
    {
       Fly(); 

        if (FadeToNight.instance)
        {
            spriteRenderer.color = FadeToNight.instance.spriteColor;
        }
    }
}
