using UnityEngine;

public class Fire : MonoBehaviour
{
    [Header("Set main camera (better performance):")]
    public Camera mainCamera;

    [Header("Set point arrow GO:")]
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

    // Start is called before the first frame update
    void Start()
    {
        // deactivate the arrow prefab
        pointArrowPrefab.SetActive(false);

        // bounds
        clickBounds = new Rect(0f, 0f, Screen.width, Screen.height / 4);

        // Shooting stays off for 3 seconds of scaled time, so the countdown does not advance while
        // the intro board holds timeScale at 0.
        Invoke("CanYouPlay", 3f);
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while paused, so taps on the intro board or the end screen never aim or
        // fire.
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
        // The arguments are (x, y), not (y, x), so the angle is measured from the vertical. A
        // finger straight below the shooter gives 0 degrees; one below and to the right gives a
        // negative angle.
        float angle = Mathf.Rad2Deg * Mathf.Atan2(diffX, diffY);

        // get rotation
        transform.rotation = Quaternion.Euler(0f, 0f, -angle);

        // activate prefab
        pointArrowPrefab.SetActive(true);
    }

    void FingerRelease()
    {
        if (canYouShoot)
        {
            // deactivate prefab
            pointArrowPrefab.SetActive(false);

            // A release outside the bottom quarter cancels the shot, but the aim marker is already
            // hidden.
            if (!clickBounds.Contains(Input.mousePosition))
                return;

            // take arrow from pool (use getpool to test if theres an arrow available to shoot)
            GameObject arrow = PoolScriptSingle.current.GetPooledObject();
            // An empty, non-expandable pool means the shot is dropped silently.
            if (arrow == null)
                return;

            // set position and rotation from the shooter
            arrow.transform.position = transform.position;
            arrow.transform.rotation = transform.rotation;

            // activate the arrow
            arrow.SetActive(true);

            // random
            float randomPitch = Random.Range(1f, 1.15f);
            audSource.pitch = randomPitch;
            float randomVolume = Random.Range(0.75f, 1f);
            // PlayOneShot lets shots overlap; the pitch stays changed on the source until the next
            // shot sets it again.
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
