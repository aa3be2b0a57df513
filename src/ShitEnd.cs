/*
 * Runs a timed ending once EndGame starts EndGameCoroutine by name. It stops FadeToNight's
 * FadeCycle, sets day, and hides the three pools, flight controller and arrow holder. Over about
 * eight seconds it then shows shitRaven, plays fart with shit, and finally calls GameOver and
 * opens the game-over panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShitEnd : MonoBehaviour
{
    public static ShitEnd instance = null;

    public GameObject bluePool;
    public GameObject redPool;
    public GameObject greenPool;
    public GameObject flightController;
    public GameObject pointArrowHolder;
    public GameObject shitRaven;
    public GameObject shit;
    public AudioSource fart;


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    IEnumerator EndGameCoroutine()
    {
        FadeToNight.instance.StopCoroutine("FadeCycle");
        FadeToNight.instance.spriteColor.a = 1f;
        FadeToNight.instance.SetToDay();
        bluePool.SetActive(false);
        redPool.SetActive(false);
        greenPool.SetActive(false);
        flightController.SetActive(false);
        pointArrowHolder.SetActive(false);
        // These waits use scaled time, so they stall while Time.timeScale is zero.
        yield return new WaitForSeconds(2f);
        shitRaven.SetActive(true);
        yield return new WaitForSeconds(2f);
        fart.Play();
        shit.SetActive(true);
        yield return new WaitForSeconds(4f);
        GameManager.instance.GameOver();
        PanelController.instance.GameOverPanelSwitch(true);
    }

    public void EndGame()
    {
        StartCoroutine("EndGameCoroutine");
    }
}
