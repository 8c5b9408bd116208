/*
 * Level-end trigger: on contact it unlocks the next gate, or the next zone after level index 9,
 * hides the controls and opens the completion popup one second later. SetPosition moves it along
 * the x axis at height 0 and hides it when Level is -1.
 */
using UnityEngine;

using System;


public class FinishMission : MonoBehaviour
{

    public void SetPosition(float xPos)
    {
        if (GameController.Level == -1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
        transform.position = new Vector3(xPos, 0f);
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        // Once the completion popup is up, later contacts return here without unlocking or logging
        // again.
        if (PageManager.Instance.GamePopup.PopupGameComplete.activeInHierarchy)
            return;
        //gamecontroller Win
        if (GameController.Level < 9)
        {
            // Zone - 1 indexes the zone data: with Zone 2 and Level 3 this reads gate 4 of zone
            // index 1 and unlocks it, with its zone page item, only when its state is 0 or less.
            GateInfor gateInfor = GameData.Instance.ZonePageDt.GetGateInfor(GameController.Zone -1, GameController.Level + 1);
            if (gateInfor.GateState <= 0) {
                GameData.Instance.ZonePageDt.UnlockGate(GameController.Zone - 1, GameController.Level + 1);
                PageManager.Instance.ZonePage.Items[GameController.Level + 1].SetUnlockState();
            }
        }
        else
        {
            // In the last zone no further zone is unlocked.
            if (GameController.Zone < GameData.NumZone)
            {
                GameData.Instance.ZonePageDt.UnlockZone(GameController.Zone);
                PageManager.Instance.ZonePage.Progress.SetActive(GameData.NumZone, true);
            }
        }
        PageManager.Instance.ControlPage.Hide();
        Invoke("DelayShowComplete", 1f);
        // Logs the level one-based, as the play events do, so zone 2 level index 2 logs "level2_3".
        Firebase.Analytics.FirebaseAnalytics.LogEvent("level_pass", "level" + GameController.Zone + "_" + (GameController.Level + 1), 1);
       
    }

    void DelayShowComplete()
    {
        PageManager.Instance.GamePopup.SetGameComlete();
    }

}
