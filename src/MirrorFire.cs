/*
 * Same aim-and-shoot flow as the other shooters, drawing arrows from PoolScriptSingle: holding in
 * the bottom quarter of the screen turns this object by an angle taken from the finger and shows
 * the marker, and releasing inside that band fires a pooled arrow with the shooter's pose and a
 * randomized sound. Shooting unlocks three seconds after Start.
 */
using UnityEngine;

public class MirrorFire : MonoBehaviour
{
    [Header("Set main camera (better performance):")]
    public Camera mainCamera;

    [Header("Set point arrow prefab:")]
    public GameObject pointArrowPrefab;

    Vector2 fingerPos;
    float diffX, diffY;

    AudioSource audSource;

    Rect clickBounds;

    bool canYouShoot;

    void Awake()
    {
        audSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        // deactivate the arrow prefab
        pointArrowPrefab.SetActive(false);

        // set bounds
        clickBounds = new Rect(0f, 0f, Screen.width, Screen.height / 4);

        Invoke("CanYouPlay", 3f);
    }

    void Update()
    {
        if (Time.timeScale == 1)
        {
            // mouse hold
            if (Input.GetMouseButton(0) && clickBounds.Contains(Input.mousePosition))
                FingerDrag();

            // mouse release
            if (Input.GetMouseButtonUp(0))
                FingerRelease();
        }
    }

    void FingerDrag()
    {
        fingerPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);

        // calculate rotation
        diffX = transform.position.x - fingerPos.x;
        diffY = transform.position.y - fingerPos.y;
        // Atan2 takes x first, so the angle is measured from the y axis: with the shooter at (0,0)
        // and the finger at (-2,-2), diffX and diffY are both 2 and the angle is 45 degrees; it is
        // not negated, so z becomes +45 where Fire sets -45.
        float angle = Mathf.Rad2Deg * Mathf.Atan2(diffX, diffY);

        // get rotation
        transform.rotation = Quaternion.Euler(0f, 0f, angle);

        // activate prefab
        pointArrowPrefab.SetActive(true);
    }

    void FingerRelease()
    {
        if (canYouShoot)
        {
            // deactivate prefab
            pointArrowPrefab.SetActive(false);

            if (!clickBounds.Contains(Input.mousePosition))
                return;

            // take arrow from pool (use getpool to test if theres an arrow available to shoot)
            GameObject arrow = PoolScriptSingle.current.GetPooledObject();
            // An empty, non-expandable pool yields null, and the release then fires nothing.
            if (arrow == null)
                return;

            // set position and rotation from the shooter
            arrow.transform.position = transform.position;
            arrow.transform.rotation = transform.rotation;

            // activate the arrow
            arrow.SetActive(true);

            // randomize sound
            float randomPitch = Random.Range(1f, 1.15f);
            audSource.pitch = randomPitch;
            float randomVolume = Random.Range(0.75f, 1f);
            audSource.PlayOneShot(audSource.clip, randomVolume);
        }
        else if (!canYouShoot)
        {
            pointArrowPrefab.SetActive(false);
        }
    }

    void CanYouPlay()
    {
        canYouShoot = true;
    }
}
