/*
 * Runs an endless day/night loop on the alpha of three sprite renderers. After a 3-second delay it
 * holds them opaque for dayPeriod seconds, fades them out over fadeOutTime, holds them transparent
 * for nightPeriod, then fades them back in over fadeInTime. Every write goes through the shared
 * spriteColor field, so its Inspector RGB is kept and only alpha changes. SetToDay snaps all three
 * to opaque, but the coroutine keeps running and its later writes replace that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeToNight : MonoBehaviour
{
    public static FadeToNight instance;

    [Header("Set sprites to fade:")]
    public SpriteRenderer bush;
    public SpriteRenderer scoreboard;
    public SpriteRenderer sky;

    private bool cloudFlag;
    private bool firstFlag;

    [Space]
    public Color spriteColor = Color.white;

    [Space]
    [Header("Fade options:")]
    public float fadeInTime = 1f;
    public float fadeOutTime = 1f;
    public float dayPeriod = 10f;
    public float nightPeriod = 15f;

    void Awake()
    {
        // Only the first instance to wake becomes the static reference; later ones leave it
        // unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Started by name, so renaming FadeCycle breaks this call without a compile error.
        StartCoroutine("FadeCycle");
    }

    private IEnumerator FadeCycle()
    {
        yield return new WaitForSeconds(3f);

        while (true)
        {
            //DAY
            float fade = 1f;
            spriteColor.a = fade;
            bush.color = spriteColor;
            scoreboard.color = spriteColor;
            sky.color = spriteColor;

            yield return new WaitForSeconds(dayPeriod);

            // The timer starts after the day wait, so the fade is measured from its own start.
            float startTime = Time.time;

            while (fade > 0f) // from 1f to 0f
            {
                // Lerp clamps its t to 0..1, so fade reaches exactly 0 once elapsed time hits
                // fadeOutTime and the loop ends; with fadeOutTime 1, 0.25 s in gives alpha 0.75.
                fade = Mathf.Lerp(1f, 0f, (Time.time - startTime) / fadeOutTime);
                spriteColor.a = fade;

                bush.color = spriteColor;
                scoreboard.color = spriteColor;
                sky.color = spriteColor;

                yield return null;
            }


            if (!firstFlag)
            {
                firstFlag = true;
            }


            //NIGHT
            fade = 0f;
            spriteColor.a = fade;
            bush.color = spriteColor;
            scoreboard.color = spriteColor;
            sky.color = spriteColor;

            yield return new WaitForSeconds(nightPeriod);

            startTime = Time.time;

            while (fade < 1f) // from 0f to 1f
            {
                // Mirrors the fade-out: with fadeInTime 1, 0.5 s in gives alpha 0.5, and clamping
                // ends the loop at exactly 1.
                fade = Mathf.Lerp(0f, 1f, (Time.time - startTime) / fadeInTime);
                spriteColor.a = fade;

                bush.color = spriteColor;
                scoreboard.color = spriteColor;
                sky.color = spriteColor;

                yield return null;
            }


            if (cloudFlag)
            {
                cloudFlag = false;
            }
            else
            {
                cloudFlag = true;
            }
        }
    }
    
    /// <summary>
    /// Sets only alpha, keeping spriteColor's RGB, and does not stop or restart the cycle.
    /// </summary>
    public void SetToDay()
    {
        spriteColor.a = 1f;
        bush.color = spriteColor;
        scoreboard.color = spriteColor;
        sky.color = spriteColor;
    }
}
