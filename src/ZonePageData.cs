using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ZonePageData
{
    public int CurZoneIndex;
    public List<Sprite> Numbers1;
    public List<Sprite> Numbers2;
    public Sprite GateLockText;
    public Sprite GateOpenText;
    public Sprite GateLockBg;
    public Sprite GateOpenBg;
    [Header("Save data")]
    public List<ZoneInfor> ZoneData;


    /// <summary>
    /// Always rebuilds exactly two zones, each from its own prefs key. Zone 0 is opened in memory;
    /// IsOpen is not part of the saved gate list and is saved under its own key.
    /// </summary>
    public void LoadZonesSaveData()
    {
        ZoneData = new List<ZoneInfor> { new ZoneInfor(),  new ZoneInfor()};
        for (var i = 0; i < ZoneData.Count; i++)
        {
            ZoneData[i].LoadZoneSaveData(i);
            ZoneData[i].IsOpen = PlayerPrefs.GetInt("ZoneOpen" + i) == 1;
        }

        ZoneData[0].IsOpen = true;
    } 
    public void OpenNextGate()
    {
        
    }

    public GateInfor GetGateInfor(int zoneIndex, int levelIndex)
    {
        return GameData.Instance.ZonePageDt.ZoneData[zoneIndex].Gates[levelIndex];
    }

    /// <summary>
    /// Sets the gate to state 1 and saves that zone's whole gate list. Both indexes must be in
    /// range.
    /// </summary>
    public void UnlockGate(int zoneIndex, int levelIndex)
    {
        ZoneData[zoneIndex].Gates[levelIndex].GateState = 1;
        ZoneData[zoneIndex].SaveZoneData(zoneIndex);
    }

    public void UnlockZone(int zoneIndex)
    {
        ZoneData[zoneIndex].IsOpen = true;
        PlayerPrefs.SetInt("ZoneOpen" + zoneIndex, 1);
        ZoneData[zoneIndex].Gates[0].GateState = 1;
        ZoneData[zoneIndex].SaveZoneData(zoneIndex);
    }
}
