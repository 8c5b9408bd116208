/*
 * Holds the game's loaded assets and save state. GameData's Awake registers the static Instance,
 * loads the EnemyData, ShopData and UpgradeLevelData assets from Resources, and then rebuilds zone
 * and upgrade progress from PlayerPrefs. ShopData must be loaded first because UpgradeData sizes
 * its armor and weapon lists from it. UpgradeData keeps one ShopItemState per shop armor and
 * weapon, saved as JSON strings. The equipped indices, soul count and flags are read and written
 * straight through PlayerPrefs on every access. Any change to the soul count raises the static
 * NumSoulChanged callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

[Serializable]
public class UpgradeData
{
    /// <summary>
    /// Stored as an index into Armors. A missing key reads as 0, which is the first armor, and
    /// LoadData unlocks that armor on every load.
    /// </summary>
    public int CurArmorEquipped
    {
        get { return PlayerPrefs.GetInt("curArmorEquipped"); }
        set { PlayerPrefs.SetInt("curArmorEquipped", value); }
    }
    public int CurWeaponquipped
    {
        get { return PlayerPrefs.GetInt("curWeaEquipped"); }
        set { PlayerPrefs.SetInt("curWeaEquipped", value); }
    }
    public List<ShopItemState> Armors;
    public List<ShopItemState> Weapons;

   

    /// <summary>
    /// Needs LoadAll to have filled Weapons first. A saved index at or past Weapons.Count throws.
    /// </summary>
    public ShopItemState GetCurWeapon()
    {
        return Weapons[CurWeaponquipped];
    }

    public ShopItemState GetCurArmor()
    {
        return Armors[CurArmorEquipped];
    }

    public void LoadAll()
    {
        LoadWeaponUpgradeData();
        LoadArmorsUpgradeData();
    }

    /// <summary>
    /// Brings the saved armor states in line with the shop. If nothing is saved, one locked level-0
    /// entry is built per shop armor. If the save is older and shorter, entries are appended to
    /// match.
    /// </summary>
    public void LoadArmorsUpgradeData()
    {
        var shopArmors =  GameData.ShopData.Armors;

        var saveTxt = PlayerPrefs.GetString("ArmorsDt");
        // PlayerPrefs returns an empty string for a missing key, so this branch is taken on first
        // run.
        if (saveTxt == string.Empty)
        {
            for (var i = 0; i < shopArmors.Count; i++)
            {
                Armors.Add(new ShopItemState
                {
                    Level = 0,
                    Unlocked = false
                });
            }
            SaveArmorsUpgradeData();
        }
        else
        {
            Armors = JsonHelper.FromJson<ShopItemState>(saveTxt);
            // Example: 5 shop armors against 3 saved entries gives a diff of 2, so two locked
            // entries are added and the list is saved. A negative diff leaves the longer saved
            // list as it is.
            var diff = shopArmors.Count - Armors.Count;
            if (diff > 0)
            {
                for (var i = 0; i < diff; i++)
                {
                    Armors.Add(new ShopItemState
                    {
                        Level = 0,
                        Unlocked = false
                    });
                }
                SaveArmorsUpgradeData();
            }
        }
    }

    /// <summary>
    /// Works the same way as LoadArmorsUpgradeData, using the shop's weapon list and the
    /// "WeaponsDt" key.
    /// </summary>
    public void LoadWeaponUpgradeData()
    {
        var shopWeapons =GameData.ShopData.Weapons;
        var saveTxt = PlayerPrefs.GetString("WeaponsDt");
        if (saveTxt == string.Empty)
        {
            for (var i = 0; i < shopWeapons.Count; i++)
            {
                Weapons.Add(new ShopItemState
                {
                    Level = 0,
                    Unlocked = false
                });
            }
            SaveWeaponsUpgradeData();
        }
        else
        {
            Weapons = JsonHelper.FromJson<ShopItemState>(saveTxt);
            var diff = shopWeapons.Count - Weapons.Count;
            if (diff > 0)
            {
                for (var i = 0; i < diff; i++)
                {
                    Weapons.Add(new ShopItemState
                    {
                        Level = 0,
                        Unlocked = false
                    });
                }
                SaveWeaponsUpgradeData();
            }
        }
    }

    public void SaveArmorsUpgradeData()
    {
        var saveTxt = JsonHelper.ToJson(Armors);
        PlayerPrefs.SetString("ArmorsDt", saveTxt);
    }

    public void SaveWeaponsUpgradeData()
    {
        var saveTxt = JsonHelper.ToJson(Weapons);
        PlayerPrefs.SetString("WeaponsDt", saveTxt);
    }

    /// <summary>
    /// Goes through GameData.Instance, so that instance must already exist. Every armor flag is set
    /// to true before the list is saved.
    /// </summary>
    public void UnlockAllArmors()
    {
        for (var i = 0; i < GameData.Instance.UpgradeData.Armors.Count; i++)
        {
            GameData.Instance.UpgradeData.Armors[i].Unlocked = true;
        }
        SaveArmorsUpgradeData();
    }

    public void UnlockAllWeapons()
    {
        for (var i = 0; i < GameData.Instance.UpgradeData.Weapons.Count; i++)
        {
            GameData.Instance.UpgradeData.Weapons[i].Unlocked = true;
        }
        SaveWeaponsUpgradeData();
    }
}

[Serializable]
public class ShopItemState
{
    public bool      Unlocked;
    public int        Level;
}

public class GameData : MonoBehaviour {
    
    /// <summary>
    /// The static asset references stay null until this object's Awake has run LoadData.
    /// </summary>
    public static GameData Instance;
    public static EnemyData EData;
    public static UpgradeLevelData UpgradeLevelData;
    public static ShopData ShopData;
    public ShopBuyData ShopBuyData;
    public UpgradeData UpgradeData;
    public ZonePageData ZonePageDt;
    public static ComboData ComboData = new ComboData();
    public List<SkeletonDataAsset> PlayerSkins;
    public static Action NumSoulChanged;
    public static int NumZone = 1;
    

    private void Awake()
    {
        Instance = this;
        LoadData();
    }

    /// <summary>
    /// The zone and upgrade loads run after the assets because LoadArmorsUpgradeData and
    /// LoadWeaponUpgradeData read GameData.ShopData.
    /// </summary>
    private void LoadData()
    {
        EData = Resources.Load<EnemyData>("Datas/EnemyData");
        ShopData = Resources.Load<ShopData>("Datas/ShopData");
        UpgradeLevelData = Resources.Load<UpgradeLevelData>("Datas/UpgradeLevelData");
        ZonePageDt.LoadZonesSaveData();
        UpgradeData.LoadAll();
        // The first weapon and armor are unlocked in memory on every load, whatever the saved
        // state says.
        UpgradeData.Weapons[0].Unlocked = true;
        UpgradeData.Armors[0].Unlocked = true;
    }

    public static int NumSoul
    {
        // The soul balance is kept in PlayerPrefs under "ns" and defaults to 0.
        get { return PlayerPrefs.GetInt("ns", 0);  }
        set { PlayerPrefs.SetInt("ns", value);  }
    }
    /// <summary>
    /// Reads, adds and writes back the balance, then notifies listeners such as the coin text in
    /// PageManager.
    /// </summary>
    public static void AddNumSouls(int change)
    {
        NumSoul += change;
        if (NumSoulChanged != null)
        {
            NumSoulChanged();
        }
    }
    /// <summary>
    /// Nothing checks the balance here; CanBuyWithSoul is the method that compares a price against
    /// it.
    /// </summary>
    public static void SubNumSouls( int change)
    {
        NumSoul -=change;
        if (NumSoulChanged != null)
        {
            NumSoulChanged();
        }
    }
    private void SaveData()
    {
    
    }
    public static bool CanRevive
    {
        // The bool is stored as 1 or 0 and reads as false until it is first set.
        get { return PlayerPrefs.GetInt("CanRevive",0) == 1; }
        set { PlayerPrefs.SetInt("CanRevive", value ? 1 : 0); }
    }
    public static bool FinishTutorial
    {
        get { return PlayerPrefs.GetInt("FinishTutorial",0) == 1; }
        set { PlayerPrefs.SetInt("FinishTutorial", value ? 1 : 0); }
    }
    /// <summary>
    /// A price equal to the balance counts as affordable. Example: a price of 50 against a balance
    /// of 40 opens the not-enough-coin popup for the given page and returns false.
    /// </summary>
    public static bool CanBuyWithSoul(int numSoul, PageBase page)
    {
        if (numSoul <= NumSoul)
        {
            return true;
        }
        PageManager.Instance.NotEnoughCoin.OpenPopup(page);

        return  false;
    }
}
