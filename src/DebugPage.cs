/*
 * A debug panel of buttons that grant souls, unlock or reset weapon and armor upgrades, open every
 * level, and force a game over or a win. Each button works directly on GameData, the player or the
 * page singletons. The panel starts hidden, and the show and hide handlers swap visibility between
 * the panel group and its toggle button. After an unlock, the shop pages are flagged as changed so
 * they refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPage : MonoBehaviour
{
    public GameObject Group;
    public GameObject BtnShowDebug;
    [Header("Shop")]
    [SerializeField]
    private InputField _inputNumSoul;

    // Use this for initialization
    void Start()
    {
        Group.SetActive(false);
        _inputNumSoul.text = "1000";
    }

    public void OnButtonShowDebugClick()
    {
        Group.SetActive(true);
        BtnShowDebug.SetActive(false);
    }

    public void OnButtonHideDebugClick()
    {
        BtnShowDebug.SetActive(true);
        Group.SetActive(false);
    }

    public void ButtonAddSoul()
    {
        // If TryParse fails, souls is set to 0, so text that is not a number adds zero souls.
        int.TryParse(_inputNumSoul.text, out int souls);
        GameData.AddNumSouls(souls);
    }

    public void UnlockAllArmors()
    {
        GameData.Instance.UpgradeData.UnlockAllArmors();
        UpdateUiShop();
    }

    public void UnlockAllWeapons()
    {
        GameData.Instance.UpgradeData.UnlockAllWeapons();
        UpdateUiShop();
    }

    private void UpdateUiShop()
    {
        // These static flags are read when each page is next enabled; ShopPage, for example,
        // clears its flag and updates its weapon and armor groups in OnEnable.
        ShopPage.IsDataChanged = true;
        StartPage.IsDataChanged = true;
        ShopInGamePage.IsDataChanged = true;
        if (PageManager.Instance.ShopPage.gameObject.activeInHierarchy)
        {
            PageManager.Instance.ShopPage.OnSelectTab(PageManager.Instance.ShopPage.CurTab);
        }
    }


    public void KillAllEnemies()
    {
        if (SceneInforObj.CurScene != null)
        {
            SceneInforObj.CurScene.KillWave();
        }
    }

    public void SetGameover()
    {
        // This runs only while the game page is visible and no game popup is open, so an outcome
        // cannot be forced on top of an end screen.
        if (PageManager.Instance.GamePage.gameObject.activeInHierarchy &&
            !PageManager.Instance.GamePopup.gameObject.activeInHierarchy)
        {
            Player.Instance.SetPlayerDie();
        }
    }

    public void SetWin()
    {
        if (PageManager.Instance.GamePage.gameObject.activeInHierarchy &&
            !PageManager.Instance.GamePopup.gameObject.activeInHierarchy)
        {
            PageManager.Instance.GamePopup.SetGameComlete();
        }
    }

    public void UnlockAllLevel()
    {
        // zoneIndex follows the loop position so each zone saves under its own index; for example,
        // the third zone saves as 2.
        int zoneIndex = 0;
        foreach (var zoneInfo in GameData.Instance.ZonePageDt.ZoneData)
        {
            foreach (var gateInfo in zoneInfo.Gates)
            {
                gateInfo.GateState = 1;
            }

            zoneInfo.IsOpen = true;
            zoneInfo.SaveZoneData(zoneIndex);
            zoneIndex++;
        }
    }

    public void ResetIntro()
    {
        // This toggles the flag rather than clearing it, so a second press restores the previous
        // value.
        GameData.FinishTutorial = !GameData.FinishTutorial;
    }

    public void ResetUpgradeWeapons()
    {
        foreach (var weaponInfo in GameData.Instance.UpgradeData.Weapons)
        {
            // Levels are changed in memory and then saved once, after the loop.
            weaponInfo.Level = 0;
        }
        GameData.Instance.UpgradeData.SaveWeaponsUpgradeData();
    }

    public void ResetUpgradeArmors()
    {
        foreach (var armorInfo in GameData.Instance.UpgradeData.Armors)
        {
            armorInfo.Level = 0;
        }
        GameData.Instance.UpgradeData.SaveArmorsUpgradeData();
    }
}
