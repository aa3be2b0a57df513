/*
 * Handles touch input for a shooter that never turns: holding in the bottom quarter of the screen
 * only shows the aim marker, and releasing there takes an arrow from PoolScriptSingle, places it
 * at this object's position with this object's current rotation and plays the shot sound at random
 * pitch and volume. Shooting stays locked until CanYouPlay runs three seconds after Start.
 */
using UnityEngine;

public class FireStuck : MonoBehaviour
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

    void Start()
    {
        // deactivate the arrow prefab
        pointArrowPrefab.SetActive(false);

        // bounds
        clickBounds = new Rect(0f, 0f, Screen.width, Screen.height / 4);

        Invoke("CanYouPlay", 3f);
    }

    void Update()
    {
        // Exact comparison: any other scale, such as 0 while the billboard is up, blocks both
        // aiming and shooting.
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
        pointArrowPrefab.SetActive(true);
    }

    void FingerRelease()
    {
        if (canYouShoot)
        {
            // deactivate prefab
            pointArrowPrefab.SetActive(false);

            // Letting go outside the band cancels the shot, though the marker is already hidden.
            if (!clickBounds.Contains(Input.mousePosition))
                return;

            // take arrow from pool (use getpool to test if theres an arrow available to shoot)
            GameObject arrow = PoolScriptSingle.current.GetPooledObject();
            if (arrow == null)
                return;

            // set position and rotation from the shooter
            arrow.transform.position = transform.position;
            // FingerDrag never rotates this object, so every arrow leaves at the same angle.
            arrow.transform.rotation = transform.rotation;

            // activate the arrow
            arrow.SetActive(true);

            // random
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
