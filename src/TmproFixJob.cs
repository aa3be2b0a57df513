/*
 * Puts a renderer on the Top sorting layer and, while enabled, swaps red and white between a
 * TextMeshPro text and a sprite once per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TmproFixJob : MonoBehaviour
{
    bool colorFlag = false;
    Color32 myRed;
    Color32 myWhite;
    public Renderer rndr;
    public TextMeshPro tmpro;
    public SpriteRenderer spriterndr;
    // Start is called before the first frame update
    void Awake()
    {
        rndr.sortingLayerName = "Top";
        myRed = new Color32(179, 54, 54, 255);
        myWhite = new Color32(237, 237, 237, 255);
    }

    private void OnEnable() {
        // Each enable starts a new loop. Unity stops the coroutine when the GameObject is
        // deactivated, and colorFlag keeps its value between runs.
        StartCoroutine(ColorSwitcher());
    }

    private IEnumerator ColorSwitcher()
    {
        while(true)
        {
                    if(colorFlag == false)
                    {
                        tmpro.color = myRed;
                        spriterndr.color = myWhite;
                        colorFlag = true;
                    }
                    else if(colorFlag == true)
                    {
                        tmpro.color = myWhite;
                        spriterndr.color = myRed;
                        colorFlag = false;
                    }

            // The realtime wait keeps the colors alternating even when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(1f);
        }
    }
}
