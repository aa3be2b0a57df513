/*
 * Plain data holders for a modal: a question plus three button descriptions, each pairing a title
 * with a click callback.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Advertisements;

public class ModalDetails
{
    public string question;
    public ButtonDetails buttonOneDetails;
    public ButtonDetails buttonTwoDetails;
    public ButtonDetails buttonThreeDetails;
}

public class ButtonDetails
{
    public string buttonTitle;
    public UnityEngine.Events.UnityAction buttonAction;
}
