/*
 * Drives the game's menu pages and their services in xUnit tests, by scene paths given to
 * Host.Find and text commands given to Run (click, call, tap, key, wait). PageTest clears the
 * store's static controller and initializes purchasing again for each test, and gives shared
 * helpers for navigation. Restart tears the scene down and builds it again, so that values written
 * to PlayerPrefs are reloaded. Tests set GameData statics such as NumSoul and FinishTutorial
 * before navigating, because the pages read them when they open. The job tests follow whole user
 * flows; the rule tests check limits, caps and edge cases.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The pages and their services, driven through the host's scene and commands.
public abstract class PageTest : GameTest
{
    /// <summary>
    /// Gates ends in "#", so an index is appended to reach one gate: Gates + "0" gives
    /// ".../Gates/#0". Info is the prefix for the upgrade page's info panel.
    /// </summary>
    protected const string Gates = "Canvas/ZonePage/Zones/Zone1/Map/Gates/#", Info = "Canvas/UpgradePage/Bottom/Info/";
    /// <summary>
    /// Weapons takes an index in the same way as Gates; ShopBottom is the prefix for the shop's tab
    /// groups.
    /// </summary>
    protected const string Weapons = "Canvas/StartPage/Weapons/#", ShopBottom = "Canvas/ShopPage/Bottom/";

    // The store's controller is static, as in the game: a fresh process has none, so it is set up again for this scene.
    protected PageTest() { FreshStore(); }

    /// <summary>
    /// Sets the private static field m_StoreController to null through reflection, with a null
    /// target because the field is static, then calls InitializePurchasing on the cleared store. If
    /// the field were not found, GetField would return null and the SetValue call would throw.
    /// </summary>
    static void FreshStore()
    {
        typeof(UnityIap).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Run("call UnityIap InitializePurchasing");
    }

    /// <summary>
    /// Read again on each use, so after Restart it gives whatever upgrade data GameData.Instance
    /// then holds.
    /// </summary>
    protected static UpgradeData U => GameData.Instance.UpgradeData;
    /// <summary>
    /// False both for a missing object and for an inactive one; activeInHierarchy is also false
    /// when a parent page is hidden.
    /// </summary>
    protected static bool On(string path) { GameObject g = Host.Find(path); return g != null && g.activeInHierarchy; }
    protected static string Txt(string path) => Get<Text>(path).text;

    // A new start of the game on the saves written so far.
    protected static void Restart()
    {
        // Copies the roots first so that destroying them does not change the sequence being
        // walked. DestroyImmediate removes them before Build makes new ones under the same paths.
        foreach (Transform r in Host.Roots().ToList()) UnityEngine.Object.DestroyImmediate(r.gameObject);
        GameScene.Build();
        // One tick lets the rebuilt scene run its first frame before any assertion reads it.
        Engine.Tick();
        // The static store controller outlives the destroyed scene, so it is cleared and
        // initialized again.
        FreshStore();
    }

    /// <summary>
    /// With the tutorial marked finished, Start goes to the zone map; without it, Start plays the
    /// intro.
    /// </summary>
    protected static void ToZones() { GameData.FinishTutorial = true; Run("click Canvas/MainMenuPage/BtnStart"); }
    /// <summary>
    /// Gate 0 is open in the default save. The half-second wait covers the move to the start page.
    /// </summary>
    protected static void ToStart() { ToZones(); Run("click " + Gates + "0", "wait 0.5"); }
    /// <summary>
    /// The balance is set before navigating, so the upgrade page shows and charges against it.
    /// </summary>
    protected static void ToUpgrade(int souls) { GameData.NumSoul = souls; ToZones(); Run("click Canvas/ZonePage/Bottom/BtnUpgrade"); }
}

public class PageJobTests : PageTest
{
    // Data and saves load, menu with the saved balance, menu music.
    [Fact]
    public void StartLoadsDataAndShowsTheMenu()
    {
        // Checks the default data: six shop weapons, eleven upgrade levels (0 to 10) for the first
        // weapon, only the first weapon and armor unlocked, and gate 0 open with state 1.
        Assert.NotNull(GameData.EData);
        Assert.Equal(6, GameData.ShopData.Weapons.Count);
        Assert.Equal(11, GameData.UpgradeLevelData.Weapons[0].Levels.Count);
        Assert.True(U.Weapons[0].Unlocked && U.Armors[0].Unlocked && !U.Weapons[1].Unlocked);
        Assert.Equal(1, GameData.Instance.ZonePageDt.ZoneData[0].Gates[0].GateState);
        // The balance is set and the game restarted, so the menu must show 321 as read back from
        // the save.
        GameData.NumSoul = 321;
        Restart();
        Assert.True(On("Canvas/MainMenuPage") && !On("Canvas/ZonePage") && !On("Canvas/StartPage"));
        Assert.Equal("321", Txt("Canvas/NumberCoinObj/TxtNumCoin"));
        AudioSource bg = SoundController.Instance.BackgroundSound;
        Assert.True(bg.isPlaying && bg.clip == SoundController.Instance.Menu.Clip);
    }

    // Start shows the intro on a first run; Setting opens settings over the menu.
    [Fact]
    public void MainMenuStartsIntroAndOpensSettings()
    {
        Run("click Canvas/MainMenuPage/BtnSetting");
        Assert.True(On("Canvas/SettingPage") && !On("Canvas/MainMenuPage"));
        Run("click Canvas/SettingPage/BtnClose", "click Canvas/MainMenuPage/BtnStart");
        // A first run without a finished tutorial opens the Intro1 clone, not the zone map.
        Assert.True(On("Canvas/Intro1(Clone)") && !On("Canvas/MainMenuPage") && !On("Canvas/ZonePage"));
    }

    // Intro taps, tutorial level, its trigger, Intro2, Intro3, finished flag and zone map.
    [Fact]
    public void TutorialRunsFromIntroToZoneMap()
    {
        // The tap moves Intro1 on to clip 1.
        Run("click Canvas/MainMenuPage/BtnStart", "tap");
        Assert.Equal(1, Get<Intro1>("Canvas/Intro1(Clone)").GetCurrentPlayingAnimationClip());
        // Ending Intro1 loads the tutorial level, zone 2 with level -1, on map Map2-0, within two
        // seconds.
        Run("call Canvas/Intro1(Clone) End", "wait 2");
        Assert.True(GameController.IsPlaying && GameController.Zone == 2 && GameController.Level == -1);
        Assert.Equal("Map2-0", MapManager.Instance.CurMap.name);
        Run("call Player OnRightDown");
        // Presses K with half-second waits until the tutorial trigger shows Intro2; it gives up
        // after 30 tries, about 15 seconds.
        for (int i = 0; i < 30 && !On("Canvas/Intro2(Clone)"); i++) Run("key K", "wait 0.5");
        Assert.True(On("Canvas/Intro2(Clone)") && !GameController.IsPlaying && !On("Canvas/ControlPage"));
        Run("call Canvas/Intro2(Clone) End");
        // The finished flag is still false after Intro2; only the end of Intro3 sets it.
        Assert.True(On("Canvas/Intro3(Clone)") && !On("Canvas/Intro2(Clone)") && !GameData.FinishTutorial);
        Run("call Canvas/Intro3(Clone) End");
        // Intro3 is destroyed rather than hidden, so Find returns null.
        Assert.True(GameData.FinishTutorial && On("Canvas/ZonePage") && Host.Find("Canvas/Intro3(Clone)") == null);
    }

    // Sound and music toggles, their colours, close back to the opener, Facebook and credits.
    [Fact]
    public void SettingsToggleSoundAndMusic()
    {
        Run("click Canvas/MainMenuPage/BtnSetting");
        // A white right label means the sound is on; after a toggle the left label is white and
        // the right one is not.
        Assert.Equal(Color.white, Get<Text>("Canvas/SettingPage/BtnSound/TextRight").color);
        Run("click Canvas/SettingPage/BtnSound");
        Assert.False(SoundController.Instance.OnSound);
        Assert.Equal(Color.white, Get<Text>("Canvas/SettingPage/BtnSound/TextLeft").color);
        Assert.NotEqual(Color.white, Get<Text>("Canvas/SettingPage/BtnSound/TextRight").color);
        Run("click Canvas/SettingPage/BtnMusic");
        Assert.False(SoundController.Instance.OnMusic);
        Assert.Equal(Color.white, Get<Text>("Canvas/SettingPage/BtnMusic/TextLeft").color);
        // A second click on each toggle turns both back on.
        Run("click Canvas/SettingPage/BtnSound", "click Canvas/SettingPage/BtnMusic");
        Assert.True(SoundController.Instance.OnSound && SoundController.Instance.OnMusic);
        Assert.Equal(Color.white, Get<Text>("Canvas/SettingPage/BtnMusic/TextRight").color);
        // These two buttons leave the settings page open.
        Run("click Canvas/SettingPage/BtnFacebook", "click Canvas/SettingPage/BtnCredit");
        Assert.True(On("Canvas/SettingPage"));
        Run("click Canvas/SettingPage/BtnClose");
        Assert.True(On("Canvas/MainMenuPage") && !On("Canvas/SettingPage"));
    }

    // Gates from the save, an open gate to the start page, arrows, back / upgrade / shop.
    [Fact]
    public void ZoneMapOpensGatesAndPages()
    {
        ToZones();
        Assert.True(On("Canvas/ZonePage") && !On("Canvas/MainMenuPage"));
        // An open gate shows its 1-based level and has no Lock child; a locked gate has empty text
        // and a Lock.
        Assert.Equal("1", Txt(Gates + "0/TxtLevel"));
        Assert.Null(Host.Find(Gates + "0/Lock"));
        Assert.Equal("", Txt(Gates + "1/TxtLevel"));
        Assert.NotNull(Host.Find(Gates + "1/Lock"));
        // Next then Previous brings the map back to zone index 0.
        Run("click Canvas/ZonePage/Bottom/BtnNext", "click Canvas/ZonePage/Bottom/BtnPrevious");
        Assert.Equal(0, PageManager.Instance.ZonePage.CurZoneIndex);
        Run("click Canvas/ZonePage/Bottom/BtnUpgrade");
        Assert.True(On("Canvas/UpgradePage") && !On("Canvas/ZonePage"));
        Run("click Canvas/UpgradePage/Top/BtnBack", "click Canvas/ZonePage/Bottom/BtnShop");
        Assert.True(On("Canvas/ShopPage") && !On("Canvas/ZonePage"));
        Run("click Canvas/ShopPage/Top/BtnBack", "click " + Gates + "0", "wait 0.5");
        Assert.True(On("Canvas/StartPage") && !On("Canvas/ZonePage"));
        // Gate 0 gives zone 1 and level 0: the zone is counted from 1 and the level from 0.
        Assert.True(GameController.Zone == 1 && GameController.Level == 0);
        Run("click Canvas/StartPage/BtnBack", "click Canvas/ZonePage/Top/BtnBack");
        Assert.True(On("Canvas/MainMenuPage") && !On("Canvas/ZonePage"));
    }

    // Items with equipped / price / dollar price; buy with souls after confirming; equip (saved); play.
    [Fact]
    public void StartPageBuysEquipsAndPlays()
    {
        GameData.NumSoul = 1000;
        ToStart();
        // Six weapon and four armor entries. Contents[0] labels the equipped item, weapon 1 costs
        // 150 souls and weapon 5 shows a dollar price.
        Assert.Equal(6, Host.Find("Canvas/StartPage/Weapons").transform.childCount);
        Assert.Equal(4, Host.Find("Canvas/StartPage/Armors").transform.childCount);
        Assert.Equal(StartItem.Contents[0], Txt(Weapons + "0/State/Text"));
        Assert.Equal("150", Txt(Weapons + "1/State/Text"));
        Assert.Equal("$ 1.99", Txt(Weapons + "5/State/Text"));
        Run("click " + Weapons + "1");
        Assert.True(On("Canvas/PopupBuyConfirm") && !U.Weapons[1].Unlocked);
        Run("click Canvas/PopupBuyConfirm/BtnYes");
        // Confirming pays the soul price: 1000 - 150 = 850.
        Assert.True(U.Weapons[1].Unlocked && GameData.NumSoul == 850);
        // Contents[1] labels an item that is owned but not equipped.
        Assert.Equal(StartItem.Contents[1], Txt(Weapons + "1/State/Text"));
        // Clicking an owned item equips it, saves index 1 under "curWeaEquipped" and swaps the two
        // labels.
        Run("click " + Weapons + "1");
        Assert.Equal(1, PlayerPrefs.GetInt("curWeaEquipped"));
        Assert.Equal(StartItem.Contents[0], Txt(Weapons + "1/State/Text"));
        Assert.Equal(StartItem.Contents[1], Txt(Weapons + "0/State/Text"));
        Run("click Canvas/StartPage/BtnPlay");
        // The loading page shows at once; after two seconds the game page has replaced it.
        Assert.True(GameController.IsPlaying && On("Canvas/LoadingPage"));
        Run("wait 2");
        Assert.True(On("Canvas/GamePage") && !On("Canvas/StartPage") && !On("Canvas/LoadingPage"));
    }

    // Tabs, a free armor unlocked, armor bought with souls, dollar armor declined, soul pack by video,
    // sale asked of the store, back.
    [Fact]
    public void ShopPageTabsAndPurchases()
    {
        GameData.NumSoul = 1000;
        // Setting both prices to zero makes armor 2 free, so opening the armor tab unlocks it
        // without a purchase.
        GameData.ShopData.Armors[2].SoulPrice = 0;
        GameData.ShopData.Armors[2].DolarPrice = 0;
        ToZones();
        Run("click Canvas/ZonePage/Bottom/BtnShop");
        Assert.True(On(ShopBottom + "WeaponsGroup") && !On(ShopBottom + "ArmorGroup"));
        Run("click Canvas/ShopPage/Top/TabArmors");
        Assert.True(On(ShopBottom + "ArmorGroup") && !On(ShopBottom + "WeaponsGroup") && U.Armors[2].Unlocked);
        string armors = ShopBottom + "ArmorGroup/Container/Page0/#";
        // Armor 1 costs 200 souls: 1000 - 200 = 800. Once it is owned, its buy button is disabled.
        Run("click " + armors + "1/BtnBuy", "click Canvas/PopupBuyConfirm/BtnYes");
        Assert.True(U.Armors[1].Unlocked && GameData.NumSoul == 800);
        Assert.False(Get<Button>(armors + "1/BtnBuy").interactable);
        // Armor 3 has a dollar price. The store declines, and the request flag does not stay set.
        Run("click " + armors + "3/BtnBuy");
        Assert.True(!U.Armors[3].Unlocked && !UnityIap.Instance.IsRequesting);
        // Soul pack 0 is bought by video and adds 50: 800 + 50 = 850.
        Run("click Canvas/ShopPage/Top/TabSouls", "click " + ShopBottom + "SoulGroup/Container/Page0/#0/ButtonBuy");
        Assert.Equal(850, GameData.NumSoul);
        Run("click Canvas/ShopPage/Top/TabSale", "click " + ShopBottom + "SaleGroup/Container/Page0/#1/BtnBuy");
        Assert.False(UnityIap.Instance.IsRequesting);
        Run("click Canvas/ShopPage/Top/BtnBack");
        Assert.True(On("Canvas/ZonePage") && !On("Canvas/ShopPage"));
    }

    // Unlocked items only, the selected item's name / marks / price / next text, upgrade pays and saves.
    [Fact]
    public void UpgradePageRaisesLevel()
    {
        ToUpgrade(1000);
        // Only unlocked entries are active, so weapon 0 shows and weapon 1 does not.
        Assert.True(On("Canvas/UpgradePage/Bottom/Items/#0") && !On("Canvas/UpgradePage/Bottom/Items/#1"));
        Assert.Equal("Blade", Txt(Info + "TxtName"));
        // The price and description shown are those of the next level, here level 1 at 50 souls.
        Assert.Equal("50", Txt(Info + "TxtPrice"));
        Assert.Equal(GameData.UpgradeLevelData.Weapons[0].Levels[1].Description, Txt(Info + "TxtDescription"));
        Assert.False(On(Info + "Progress/Mark1"));
        Run("click " + Info + "BtnUpgrade");
        // One upgrade gives level 1 and 1000 - 50 = 950. The new level is written as JSON under
        // "WeaponsDt".
        Assert.True(U.Weapons[0].Level == 1 && GameData.NumSoul == 950);
        Assert.Equal(1, JsonHelper.FromJson<ShopItemState>(PlayerPrefs.GetString("WeaponsDt"))[0].Level);
        Assert.True(On(Info + "Progress/Mark1") && !On(Info + "Progress/Mark2"));
        // The next step, to level 2, shows 100.
        Assert.Equal("100", Txt(Info + "TxtPrice"));
        Run("click Canvas/UpgradePage/Top/TabArmors");
        Assert.Equal("Cloth", Txt(Info + "TxtName"));
        // Armor 0 at level 0 also costs 50 to upgrade: 950 - 50 = 900.
        Run("click " + Info + "BtnUpgrade");
        Assert.True(U.Armors[0].Level == 1 && GameData.NumSoul == 900);
        Run("click Canvas/UpgradePage/Top/BtnBack");
        Assert.True(On("Canvas/ZonePage") && !On("Canvas/UpgradePage"));
    }

    // The page is gone at start; its functions, on a page added after start.
    [Fact]
    public void DebugPageFromBehindTheDeviceCheck()
    {
        // The debug page is absent from the built scene.
        Assert.Null(Host.Find("Canvas/Debug"));
        // Builds a DebugPage by hand. It is given Group, BtnShowDebug and its private input field,
        // then ticked once so it sets itself up before its functions are called.
        GameObject g = new GameObject("DebugT");
        DebugPage d = g.AddComponent<DebugPage>();
        d.Group = new GameObject("Group");
        d.BtnShowDebug = new GameObject("Show");
        GameScene.Set(d, "_inputNumSoul", new GameObject("In").AddComponent<InputField>());
        Engine.Tick();
        Run("call DebugT ButtonAddSoul", "call DebugT UnlockAllWeapons", "call DebugT UnlockAllArmors", "call DebugT UnlockAllLevel", "call DebugT ResetIntro");
        // ButtonAddSoul leaves the balance at 1000. The unlock calls save the armors and open
        // every zone and gate.
        Assert.Equal(1000, GameData.NumSoul);
        Assert.True(U.Weapons.All(w => w.Unlocked) && U.Armors.All(a => a.Unlocked) && GameData.FinishTutorial);
        Assert.True(JsonHelper.FromJson<ShopItemState>(PlayerPrefs.GetString("ArmorsDt")).All(a => a.Unlocked));
        Assert.All(GameData.Instance.ZonePageDt.ZoneData, z => Assert.True(z.IsOpen && z.Gates.All(x => x.GateState == 1)));
        U.Weapons[2].Level = 4;
        U.Armors[1].Level = 3;
        // The reset calls return the raised levels to 0. SetWin and SetGameover outside play open
        // no game popup.
        Run("call DebugT ResetUpgradeWeapons", "call DebugT ResetUpgradeArmors", "call DebugT SetWin", "call DebugT SetGameover");
        Assert.True(U.Weapons[2].Level == 0 && U.Armors[1].Level == 0 && !On("Canvas/GamePopup"));
        Run("click Canvas/MainMenuPage/BtnStart", "click " + Gates + "0", "wait 0.5", "click Canvas/StartPage/BtnPlay", "wait 2");
        // Five seconds of walking right brings the player to live enemies.
        Run("call Player OnRightDown", "wait 5", "call Player OnRightUp");
        Assert.Contains(Host.Roots().SelectMany(r => r.GetComponentsInChildren<Enemy>()), e => e.IsLive);
        Run("call DebugT KillAllEnemies", "wait 0.2");
        Assert.DoesNotContain(Host.Roots().SelectMany(r => r.GetComponentsInChildren<Enemy>()), e => e.IsLive);
        Run("call DebugT SetGameover");
        Assert.False(Player.Instance.IsLive);
        // After the replay, SetWin shows the complete popup and the player is alive again.
        Run("wait 3", "click Canvas/GamePopup/Bottom/Gameover/BtnReplay", "wait 2", "call DebugT SetWin");
        Assert.True(On("Canvas/GamePopup/Bottom/Complete") && Player.Instance.IsLive);
    }

    // A purchase through the store is declined; a simulated success unlocks the item.
    [Fact]
    public void PurchasesDeclineAndSimulatedSuccessUnlocks()
    {
        bool failed = false;
        // The failure callback has run, and the request flag is clear, by the time the call
        // returns.
        UnityIap.Instance.BuyNonConsumable("overdrive.armor3", null, () => failed = true);
        Assert.True(failed && !UnityIap.Instance.IsRequesting);
        ToStart();
        // A first click on the dollar armor is declined and unlocks nothing.
        Run("click Canvas/StartPage/Armors/#3");
        Assert.True(!U.Armors[3].Unlocked && !UnityIap.Instance.IsRequesting);
        // A second click starts a request. ProcessPurchase then plays the store's success path: it
        // unlocks armor 3 and saves it under "ArmorsDt".
        Run("click Canvas/StartPage/Armors/#3");
        UnityIap.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("overdrive.armor3", ProductType.NonConsumable)));
        Assert.True(U.Armors[3].Unlocked && JsonHelper.FromJson<ShopItemState>(PlayerPrefs.GetString("ArmorsDt"))[3].Unlocked);
        Assert.Equal(StartItem.Contents[1], Txt("Canvas/StartPage/Armors/#3/State/Text"));
    }
}

public class PageRuleTests : PageTest
{
    // Too few souls: the start page and the upgrade page open the not-enough popup and change nothing.
    [Fact]
    public void TooFewSoulsOpenTheNotEnoughPopup()
    {
        // 30 souls are less than the 50 needed for the first upgrade, so the popup replaces the
        // page and nothing changes.
        ToUpgrade(30);
        Run("click " + Info + "BtnUpgrade");
        Assert.True(On("Canvas/PopupNotEnoughCoin") && !On("Canvas/UpgradePage"));
        Assert.True(U.Weapons[0].Level == 0 && GameData.NumSoul == 30);
        Run("click Canvas/PopupNotEnoughCoin/BtnNo");
        Assert.True(On("Canvas/UpgradePage") && !On("Canvas/PopupNotEnoughCoin"));
        // Weapon 1 costs 150, more than 30, so the popup opens in place of the buy confirm.
        Run("click Canvas/UpgradePage/Top/BtnBack", "click " + Gates + "0", "wait 0.5", "click " + Weapons + "1");
        Assert.True(On("Canvas/PopupNotEnoughCoin") && !On("Canvas/PopupBuyConfirm"));
        Assert.True(!U.Weapons[1].Unlocked && GameData.NumSoul == 30);
        // Get opens the shop on the soul tab, while the start page stays active beneath it.
        Run("click Canvas/PopupNotEnoughCoin/BtnGet");
        Assert.True(On("Canvas/ShopPage") && On(ShopBottom + "SoulGroup") && On("Canvas/StartPage"));
    }

    // Upgrade cap: from level 9 (saved), one upgrade reaches 10, the button goes off and no more is paid.
    [Fact]
    public void UpgradeStopsAtLevelTen()
    {
        // Level 9 is saved and reloaded through Restart, so the page starts from the saved level.
        U.Weapons[0].Level = 9;
        U.SaveWeaponsUpgradeData();
        Restart();
        ToUpgrade(2000);
        // The price shown is Levels[10].Soul, the cost of reaching level 10.
        Assert.Equal(GameData.UpgradeLevelData.Weapons[0].Levels[10].Soul.ToString(), Txt(Info + "TxtPrice"));
        Run("click " + Info + "BtnUpgrade");
        Assert.Equal(10, U.Weapons[0].Level);
        Assert.False(Get<Button>(Info + "BtnUpgrade").interactable);
        // At level 10 the next title is hidden, the description is empty and Mark10 shows.
        Assert.True(!On(Info + "TitleNext") && Txt(Info + "TxtDescription") == "" && On(Info + "Progress/Mark10"));
        // A click on the disabled button neither raises the level nor takes souls.
        int souls = GameData.NumSoul;
        Run("click " + Info + "BtnUpgrade");
        Assert.True(U.Weapons[0].Level == 10 && GameData.NumSoul == souls);
    }

    // A tab shows its first unlocked entry; with none unlocked the upgrade button is off and nothing is paid.
    [Fact]
    public void UpgradeTabShowsFirstUnlockedOrNone()
    {
        // Only weapon 2 is left unlocked, and no armor at all.
        U.Weapons[0].Unlocked = U.Armors[0].Unlocked = false;
        U.Weapons[2].Unlocked = true;
        ToUpgrade(1000);
        Assert.Equal(GameData.ShopData.Weapons[2].Name, Txt(Info + "TxtName"));
        Run("click Canvas/UpgradePage/Top/TabArmors", "click " + Info + "BtnUpgrade");
        // With no unlocked armor the upgrade button takes nothing. The earlier weapon tab did not
        // upgrade weapon 2 either.
        Assert.True(U.Armors.All(a => a.Level == 0) && U.Weapons[2].Level == 0 && GameData.NumSoul == 1000);
    }

    // Combos follow the equipped weapon's level (1 and 3 unlock), and those two upgrades show the notice.
    [Fact]
    public void WeaponLevelsOneAndThreeUnlockCombos()
    {
        // InitCombo reads the equipped weapon's level: at level 0 only combo 1 is usable. Combo3
        // comes from Levels[3].KnockdownHit and Db4 from Levels[5].DamBonus.
        GameData.ComboData.InitCombo();
        Assert.True(ComboData.CanUseCombo1 && !ComboData.CanUseCombo2 && !ComboData.CanUseCombo3);
        List<WeaponData> levels = GameData.UpgradeLevelData.Weapons[0].Levels;
        Assert.Equal(levels[3].KnockdownHit, GameData.ComboData.Combo3);
        Assert.Equal(levels[5].DamBonus, GameData.ComboData.Db4);
        ToUpgrade(1000);
        // Three upgrades take the weapon to levels 1, 2 and 3. The notice shows at 1 and 3, combo
        // 2 is usable from level 1 and combo 3 from level 3.
        bool[] notice = new bool[3], c2 = new bool[3], c3 = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            Run("click " + Info + "BtnUpgrade");
            notice[i] = On("Canvas/UpgradePage/NewCombo");
            GameData.ComboData.InitCombo();
            c2[i] = ComboData.CanUseCombo2;
            c3[i] = ComboData.CanUseCombo3;
            // The three-second wait lets the notice close before the next upgrade is checked.
            Run("wait 3");
        }
        Assert.Equal(new[] { true, false, true }, notice);
        Assert.Equal(new[] { true, true, true }, c2);
        Assert.Equal(new[] { false, false, true }, c3);
        Run("click Canvas/UpgradePage/Top/TabArmors", "click " + Info + "BtnUpgrade");
        Assert.False(On("Canvas/UpgradePage/NewCombo"));
    }

    // Saves shorter than the shop lists are padded with locked level-0 entries and saved; longer ones are kept.
    [Fact]
    public void ShortSavesArePaddedOnLoad()
    {
        // The saved weapon list has two entries against six in the shop.
        PlayerPrefs.SetString("WeaponsDt", "{\"Items\":[{\"Unlocked\":false,\"Level\":2},{\"Unlocked\":true,\"Level\":1}]}");
        // The armor save gets a fifth entry, at level 7, beyond the four shop armors.
        U.Armors.Add(new ShopItemState { Unlocked = true, Level = 7 });
        U.SaveArmorsUpgradeData();
        Restart();
        // Loading pads the weapons to six with locked level-0 entries and writes six back to the
        // save. The armors keep all five entries, the extra one with its level.
        Assert.Equal(6, U.Weapons.Count);
        Assert.True(U.Weapons[0].Unlocked && U.Weapons[0].Level == 2 && U.Weapons[1].Unlocked && U.Weapons[1].Level == 1);
        Assert.True(U.Weapons.Skip(2).All(w => !w.Unlocked && w.Level == 0));
        Assert.Equal(6, JsonHelper.FromJson<ShopItemState>(PlayerPrefs.GetString("WeaponsDt")).Count);
        Assert.Equal(5, U.Armors.Count);
        Assert.Equal(7, U.Armors[4].Level);
    }

    // A locked gate does nothing; a gate unlocked in the save opens on the next start.
    [Fact]
    public void LockedGateDoesNothingUntilSavedOpen()
    {
        ToZones();
        int level = GameController.Level;
        // Gate 2 is locked, so the click leaves the page and the level unchanged.
        Run("click " + Gates + "2", "wait 0.5");
        Assert.True(On("Canvas/ZonePage") && !On("Canvas/StartPage") && GameController.Level == level);
        // UnlockGate saves the change. After Restart the gate shows "3" (index 2 as level 3), and
        // a click opens the start page with level 2.
        GameData.Instance.ZonePageDt.UnlockGate(0, 2);
        Restart();
        ToZones();
        Assert.Equal("3", Txt(Gates + "2/TxtLevel"));
        Run("click " + Gates + "2", "wait 0.5");
        Assert.True(On("Canvas/StartPage") && GameController.Level == 2);
    }

    // The tutorial's end is saved: the next start's Start button goes to the zone map.
    [Fact]
    public void FinishedTutorialIsSaved()
    {
        // Intro3 is shown directly; its End sets and saves the finished flag, so after Restart
        // Start goes to the zone map.
        PageManager.Instance.Intro3.gameObject.SetActive(true);
        Run("call Canvas/Intro3(Clone) End");
        Restart();
        Run("click Canvas/MainMenuPage/BtnStart");
        Assert.True(On("Canvas/ZonePage") && !On("Canvas/Intro1(Clone)"));
    }
}
