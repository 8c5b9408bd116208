/*
 * In-game shop button whose action is chosen by its position among its siblings: slot 0 grants 50
 * souls through a video, slots 1 and 2 trade souls for health, and slot 3 buys a single revive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopInGameItemItem : MonoBehaviour
{
    public int Index;

    private void Awake()
    {
        // Index comes from sibling order at Awake, so reordering the buttons in the hierarchy
        // changes what each one sells.
        Index = transform.GetSiblingIndex();
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    private void OnEnable()
    {
        // The revive button is checked again on every enable, so it stays disabled while a revive
        // is held.
        if (Index == 3)
        {
            if (GameData.CanRevive == true)
                GetComponent<Button>().interactable = false;
            else
                GetComponent<Button>().interactable = true;
        }
    }

    public void OnClick()
    {
        Debug.Log("Click Item");
        if (Index == 0)
        {
            // The souls are added inside the callback passed to API.ShowVideo, not directly on
            // click.
            API.ShowVideo(() => GameData.AddNumSouls(50));
        }
        else if (Index == 1)
        {
            // Souls are deducted only after CanBuyWithSoul accepts the price: 50 souls buy 200 HP,
            // and 200 souls buy full HP.
            if (GameData.CanBuyWithSoul(50, null))
            {
                GameData.AddNumSouls(-50);
                Player.Instance.Add200Hp();
                Firebase.Analytics.FirebaseAnalytics.LogEvent("shop_in_game", "200_hp", 1);
            }
        }
        else if (Index == 2)
        {
            if (GameData.CanBuyWithSoul(200, null))
            {
                GameData.AddNumSouls(-200);
                Player.Instance.AddFullHp();
                Firebase.Analytics.FirebaseAnalytics.LogEvent("shop_in_game", "full_hp", 1);
            }
        }
        else if (Index == 3)
        {
            // A revive can be bought only while none is held; buying it sets CanRevive, refreshes
            // the game page and disables this button.
            if (GameData.CanRevive == false)
            {
                if (GameData.CanBuyWithSoul(500, null))
                {
                    GameData.AddNumSouls(-500);
                    GameData.CanRevive = true;
                    PageManager.Instance.GamePage.UpdateReviveState();
                    GetComponent<Button>().interactable = false;
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("shop_in_game", "revive", 1);
                }
            }
        }
    }
}
