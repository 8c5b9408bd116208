/*
 * Per-zone open flag and gate list. The gates are saved as JSON under "ZoneSaveDt" plus the zone
 * index; IsOpen is not part of that text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ZoneInfor
{
    public bool IsOpen;
    public List<GateInfor> Gates = new List<GateInfor>();

    public void LoadZoneSaveData(int zoneIndex)
    {
        var saveText =  PlayerPrefs.GetString("ZoneSaveDt" + zoneIndex);
        // With no save, ten gates are built at state 0 and the first is set to 1, the same value
        // UnlockGate writes. These defaults are not stored until SaveZoneData runs.
        if (saveText == string.Empty)
        {
            for (var i = 0; i < 10; i++)
            {
                Gates.Add(new GateInfor()
                {
                    GateState = 0
                });
            }
            Gates[0].GateState = 1;
        }
        else
        {
            // The loaded list replaces Gates entirely, so its length is whatever was saved.
            Gates = JsonHelper.FromJson<GateInfor>(saveText);
        }
    }

    public void SaveZoneData(int zoneIndex)
    {
        var saveText = JsonHelper.ToJson(Gates);
        PlayerPrefs.SetString("ZoneSaveDt" + zoneIndex, saveText );
    }
}

[Serializable]
 public class GateInfor
{
    public int GateState;
}
