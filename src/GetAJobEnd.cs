using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetAJobEnd : MonoBehaviour
{
    // singleton
    public static GetAJobEnd instance;

    // objects to deactivate
    public GameObject bluePool, redPool, flightController, pointArrowHolder;

    // our get a job canvas lol
    public GameObject jobCanvas;

    void Start()
    {
        // singleton
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// Each step runs before timeScale is set to 0, and the single yield only ends the coroutine
    /// once everything is done.
    /// </summary>
    IEnumerator EndGameCoroutine()
    {
        // This stops the coroutine by its string name only, so it must have been started by that
        // same name.
        FadeToNight.instance.StopCoroutine("FadeCycle");

        // deactivate objects that tweening
        bluePool.SetActive(false);
        redPool.SetActive(false);

        // deactivate the flight controller (calls the tweening) and the point arrow holder
        flightController.SetActive(false);
        pointArrowHolder.SetActive(false);

        // activate the job canvas
        jobCanvas.SetActive(true);

        // save
        Persistence.instance.SaveData();

        // kill time
        Time.timeScale = 0f;

        yield return null;
    }

    public void EndGame()
    {
        // This is started by name so it could be stopped by name as well.
        StartCoroutine("EndGameCoroutine");
    }
}
