/*
 * Confirmation popup: OpenPopup stores an action and shows the object; Yes hides it and runs that
 * action, No only hides it, and both play a sound.
 */
using System;
using UnityEngine;

public class PopupBuyConfirm : MonoBehaviour
{
    private Action _callBack;

    public void OpenPopup(Action callback)
    {
        _callBack = callback;
        gameObject.SetActive(true);
    }

    public void OnButtonNoClick()
    {
        gameObject.SetActive(false);
        SoundController.Instance.RunSound();
    }

    public void OnButtonYesClick()
    {
        gameObject.SetActive(false);
        _callBack();
        SoundController.Instance.RunSound();
    }
}
