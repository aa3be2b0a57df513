/*
 * Shows a two-page intro board: Start writes the story text, freezes game time and wires the
 * button to UpdateTexts, whose click swaps in the instructions and rewires the button to
 * DestroyBillboard, which removes the board and restores time. While timeScale is 0 the shooter
 * scripts ignore input, since they act only when it equals 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;

public class Billboard : MonoBehaviour
{
    public Button nextButton;
    public TextMeshPro textBillboard;
    public TextMeshPro textButton;

    public AudioSource clickSound;

    void Start()
    {
        // set objects text
        textBillboard.text = "Archer! Pay Attention!\n\n" + "Eastern and Western kingdoms are plotting against us!\n\n" + 
            "Those bastards want to take over our lands!\n\n" +
            "Your job is simple: don't let the ravens carry any of the messages!\n\n\n" +
            "The king.";
        textButton.text = "Next";

        // stuff on button
        nextButton.onClick.RemoveAllListeners();
        nextButton.onClick.AddListener(UpdateTexts);
        nextButton.onClick.AddListener(clickSound.Play);

        // pause game
        Time.timeScale = 0f;
    }

    void UpdateTexts()
    {
        textBillboard.text = "How to play:\n\n" + "1.Hold your finger under the tower to aim.\n\n" + "2.Release to fire an arrow.\n\n" +
            "Rules:\n\n" + "3.If you miss all the arrows you lose.\n\n" + "4.If a raven flies away you lose.";
        textButton.text = "Start";

        // Clearing first keeps UpdateTexts from running again on the second click, so that click
        // only closes the board.
        nextButton.onClick.RemoveAllListeners();
        nextButton.onClick.AddListener(DestroyBillboard);
        nextButton.onClick.AddListener(clickSound.Play);
    }

    void DestroyBillboard()
    {
        Destroy(gameObject, 0.4f);
        Time.timeScale = 1f;
    }
}
