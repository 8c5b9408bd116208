using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public abstract class PlayTest : GameTest
{
    protected const string C = "Canvas/ControlPage/", Pop = "Canvas/GamePopup/Bottom/";

    // Main menu → zone map → gate → play, as a user does once the tutorial is finished (saved).
    protected static Player Play(int gate = 0, string wait = "wait 1")
    {
        GameData.FinishTutorial = true;
        if (On("Canvas/MainMenuPage")) Run("click Canvas/MainMenuPage/BtnStart");
        Run("click Canvas/ZonePage/Zones/Zone1/Map/Gates/#" + gate, "wait 0.5",
            "click Canvas/StartPage/BtnPlay", wait);
        return Player.Instance;
    }

    protected static bool On(string path) => Host.Find(path).activeInHierarchy;
    protected static string Txt(string path) => Get<Text>(path).text;
}

public class PlayJobTests : PlayTest
{
    // The level's map, background and scenes load; the player gets the equipped weapon and armor; HUD reset.
    [Fact]
    public void PlayLevel()
    {
        GameData.Instance.UpgradeData.Weapons[1].Unlocked = true;
        GameData.Instance.UpgradeData.CurWeaponquipped = 1;
        Player p = Play(0, "wait 0");
        Assert.True(On("Canvas/LoadingPage"));
        Run("wait 1");
        Assert.True(On("MapManager/MapContain/Map1-1"));
        Assert.Equal(1, Host.Find("Backgrounds").transform.childCount);
        Assert.Equal(1, Host.Find("BgObjects").transform.childCount);
        Assert.Single(MapManager.Instance.SceneInforObjs);
        Assert.Equal((14f, 200f, 200f, 1f), (p.PlayerDam, p.PlayerHp, p.PlayerMaxHp, p.PlayerArmor));
        Assert.Equal(1f, Get<Image>("Canvas/GamePage/HpBar/Fill").fillAmount);
        Assert.Equal("0", Txt("Canvas/GamePage/SoulBg/TxtSoul"));
        Assert.True(On(C + "BtnAttack") && !On("Canvas/LoadingPage") && GameController.IsPlaying);
    }

    // Move and face, jump rises and lands, three taps chain Attack1→2→3, dash moves fast, jump attack.
    [Fact]
    public void ControlPlayer()
    {
        Player p = Play();
        float x = p.transform.position.x;
        Run("call Player OnRightDown", "wait 0.5", "call Player OnRightUp");
        Assert.True(p.transform.position.x > x + 2 && !p.IsFacingLeft);
        x = p.transform.position.x;
        Run("call Player OnLeftDown", "wait 0.2", "call Player OnLeftUp");
        Assert.True(p.transform.position.x < x && p.IsFacingLeft);
        float y = p.transform.position.y;
        Run("click " + C + "BtnJump", "wait 0.2");
        Assert.True(p.transform.position.y > y + 2);
        Run("wait 1");
        Assert.Equal(y, p.transform.position.y, 1);
        Run("call Player OnRightDown", "call Player OnRightUp");
        var seen = new List<string>();
        void Note() { if (seen.LastOrDefault() != p.SpinAni.AnimationName) seen.Add(p.SpinAni.AnimationName); }
        for (int i = 0; i < 3; i++) { Run("click " + C + "BtnAttack"); Note(); }
        for (int i = 0; i < 90; i++) { Engine.Tick(); Note(); }
        Assert.Equal(new[] { "Attack1", "Attack2", "Attack3", "Idle" }, seen);
        x = p.transform.position.x;
        Run("click " + C + "BtnDash", "wait 0.3");
        Assert.Equal(x + 4, p.transform.position.x, 0);
        Run("wait 0.5", "click " + C + "BtnJump", "wait 0.1", "click " + C + "BtnAttack");
        Assert.Equal("JumpAttack", p.SpinAni.AnimationName);
    }

    // Enemy hits take (damage 10 - armor 1) x 2 off HP and the bar; at 0 the player dies, game over 2 s later.
    [Fact]
    public void PlayerHurtAndDeath()
    {
        Player p = Play();
        Run("call Player OnRightDown", "wait 5.5", "call Player OnRightUp");
        for (int i = 0; p.PlayerHp == 200 && i < 600; i++) Engine.Tick();
        Assert.True(p.PlayerHp < 200 && (200 - p.PlayerHp) % 18 == 0, "HP " + p.PlayerHp);
        Assert.Equal(p.PlayerHp / 200, Get<Image>("Canvas/GamePage/HpBar/Fill").fillAmount, 3);
        for (int i = 0; p.IsLive && i < 1800; i++) Engine.Tick();
        Assert.False(p.IsLive || On("Player") || On(C + "BtnAttack"));
        Assert.Equal(0f, Get<Image>("Canvas/GamePage/HpBar/Fill").fillAmount);
        Run("wait 1.9");
        Assert.False(On("Canvas/GamePopup"));
        Run("wait 0.2");
        Assert.True(On(Pop + "Gameover"));
    }

    // Souls dropped by the killed wave fly to the player and count on the HUD (not yet banked).
    [Fact]
    public void SoulsFlyToPlayer()
    {
        Play();
        Run("call Player OnRightDown", "wait 5.5", "call Player OnRightUp", "wait 1", "key K", "wait 3");
        Assert.True(GameController.NumSoul > 0);
        Assert.Equal(GameController.NumSoul.ToString(), Txt("Canvas/GamePage/SoulBg/TxtSoul"));
        Assert.Equal(0, GameData.NumSoul);
    }

    // Three hits break the box; the checkpoint is the revive point; the TV near the player, clicked,
    // drops 15-20 souls; the obstacle kills.
    [Fact]
    public void LevelObjects()
    {
        Player p = Play();
        Run("call Player OnRightDown", "wait 0.45", "call Player OnRightUp", "click " + C + "BtnAttack", "wait 0.05");
        Assert.Equal(2, Get<BaseObj>("MapManager/MapContain/Map1-1/Box").Hp);
        Run("click " + C + "BtnAttack", "click " + C + "BtnAttack", "wait 0.5");
        Assert.False(On("MapManager/MapContain/Map1-1/Box"));
        Run("click MapManager/MapContain/Map1-1/TVReward", "wait 0.5");
        Assert.Equal(0, GameController.NumSoul);
        Run("call Player OnRightDown", "wait 1.7", "call Player OnRightUp", "click MapManager/MapContain/Map1-1/TVReward", "wait 1.5");
        Assert.InRange(GameController.NumSoul, 15, 20);
        Vector3 cp = Host.Find("MapManager/MapContain/Map1-1/CheckPoint").transform.position;
        Assert.Equal(cp, p.CheckPointPosition);
        Run("call Player OnLeftDown", "wait 3");
        Assert.False(p.IsLive);
        Run("wait 2.1", "click " + Pop + "Gameover/BtnReviveVideo");
        Assert.True(p.IsLive && On("Player"));
        Assert.Equal(cp.x, p.transform.position.x, 1);
    }

    // Dying banks the run souls once; too few souls for a revive → not-enough popup → soul shop;
    // revive by video (after the video is asked for); replay restarts the level; menu returns to the zone map.
    [Fact]
    public void GameOver()
    {
        Player p = Play();
        Run("call Player OnRightDown", "wait 2.2", "call Player OnRightUp", "click MapManager/MapContain/Map1-1/TVReward", "wait 1.5");
        int n = GameController.NumSoul;
        Run("call Player OnLeftDown", "wait 5.1");
        Assert.True(On(Pop + "Gameover"));
        Assert.Equal((n, "100"), (GameData.NumSoul, Txt(Pop + "TxtNumSoul")));
        Run("click " + Pop + "Gameover/BtnReviveSoul");
        Assert.True(On("Canvas/PopupNotEnoughCoin") && !On("Canvas/GamePopup"));
        Run("click Canvas/PopupNotEnoughCoin/BtnGet");
        Assert.True(On("Canvas/ShopPage/Bottom/SoulGroup") && On(Pop + "Gameover"));
        Assert.Equal(n, GameData.NumSoul);
        Run("click Canvas/ShopPage/Top/BtnBack", "click " + Pop + "Gameover/BtnReviveVideo");
        Assert.True(p.IsLive && GameController.IsPlaying && On(C + "BtnAttack") && !On("Canvas/GamePopup"));
        Run("call Player OnLeftDown", "wait 5.1");
        Assert.Equal(n, GameData.NumSoul);
        var log = new System.IO.StringWriter();
        System.IO.TextWriter stdout = System.Console.Out;
        System.Console.SetOut(log);
        Run("call Canvas/GamePopup ButtonWatchVideoClick");
        System.Console.SetOut(stdout);
        Assert.True(p.IsLive && log.ToString().Contains("Android call: showVideoAd"));
        Run("call Player OnLeftDown", "wait 5.1", "click " + Pop + "Gameover/BtnReplay", "wait 1");
        Assert.True(p.IsLive && On(C + "BtnAttack") && !On("Canvas/GamePopup"));
        Assert.Equal((p.DefaultPos.x, 200f), (p.transform.position.x, p.PlayerHp));
        Run("call Player OnLeftDown", "wait 2.5", "click " + Pop + "Gameover/BtnMenu");
        Assert.True(On("Canvas/ZonePage") && !On("Canvas/GamePage") && !On("Player") && !GameController.IsPlaying);
    }

    // Pause (after the full-screen ad) freezes time; continue resumes; replay restarts; menu leaves.
    [Fact]
    public void Pause()
    {
        Player p = Play();
        Run("call Player OnRightDown", "click Canvas/GamePage/BtnPause");
        Assert.True(On(Pop + "Pause") && !On(C + "BtnAttack"));
        Assert.Equal((0f, false), (Time.timeScale, GameController.IsPlaying));
        float t = Time.time, x = p.transform.position.x;
        Run("wait 1");
        Assert.Equal((t, x), (Time.time, p.transform.position.x));
        Run("click " + Pop + "Pause/BtnContinue", "wait 0.5");
        Assert.True(p.transform.position.x > x + 1 && On(C + "BtnAttack") && !On("Canvas/GamePopup"));
        Run("call Player OnRightUp", "click Canvas/GamePage/BtnPause", "click " + Pop + "Pause/BtnReplay", "wait 1");
        Assert.Equal((1f, p.DefaultPos.x), (Time.timeScale, p.transform.position.x));
        Assert.True(GameController.IsPlaying && !On("Canvas/GamePopup"));
        Run("click Canvas/GamePage/BtnPause", "click " + Pop + "Pause/BtnMenu");
        Assert.True(On("Canvas/ZonePage") && !On("Player") && Time.timeScale == 1);
    }

    // The finish unlocks the next gate (saved), the complete popup comes 1 s later with score and banked
    // souls; x2 once by video; next plays level 2.
    [Fact]
    public void LevelComplete()
    {
        Player p = Play();
        Run("call Player OnRightDown", "wait 2.2", "click MapManager/MapContain/Map1-1/TVReward", "wait 3.3", "call Player OnRightUp", "key K 3", "call Player OnRightDown");
        for (int i = 0; On(C + "BtnAttack") && i < 900; i++) Engine.Tick();
        Run("call Player OnRightUp", "wait 0.8");
        Assert.False(On("Canvas/GamePopup"));
        Run("wait 0.3");
        Assert.True(On(Pop + "Complete"));
        var z = new ZoneInfor();
        z.LoadZoneSaveData(0);
        Assert.Equal(1, z.Gates[1].GateState);
        Assert.Equal("2", Txt("Canvas/ZonePage/Zones/Zone1/Map/Gates/#1/TxtLevel"));
        int n = GameController.NumSoul;
        Assert.True(n > 0 && GameController.Score > 0);
        Assert.Equal((n, GameController.Score.ToString()), (GameData.NumSoul, Txt(Pop + "TxtScore")));
        Run("click " + Pop + "Complete/BtnX2Souls", "click " + Pop + "Complete/BtnX2Souls");
        Assert.Equal(2 * n, GameData.NumSoul);
        Run("click " + Pop + "Complete/BtnNext", "wait 1");
        Assert.Equal(1, GameController.Level);
        Assert.True(On("MapManager/MapContain/Map1-2") && !On("MapManager/MapContain/Map1-1") && p.IsLive);
        Assert.Equal(0, GameController.NumSoul);
    }

    // Effects play from a pool of sources, a finished one is reused; music and effects follow the settings.
    [Fact]
    public void Sound()
    {
        SoundController s = SoundController.Instance;
        Play();
        Run("wait 1");
        int n = s.GetComponents<AudioSource>().Length;
        Run("click " + C + "BtnAttack", "click " + C + "BtnJump");
        Assert.Equal(n, s.GetComponents<AudioSource>().Length);
        Assert.Equal(new[] { "Attack1", "Jump" }, s.Spawns.Where(a => a.isPlaying).Select(a => a.clip.name).OrderBy(x => x));
        Assert.True(s.BackgroundSound.isPlaying && s.BackgroundSound.clip.name == "GamePlay");
        Run("click Canvas/GamePage/BtnPause", "click " + Pop + "Pause/BtnMenu", "click Canvas/ZonePage/Top/BtnBack", "click Canvas/MainMenuPage/BtnSetting",
            "click Canvas/SettingPage/BtnMusic", "click Canvas/SettingPage/BtnSound", "click Canvas/SettingPage/BtnClose", "wait 1");
        Assert.False(s.BackgroundSound.isPlaying);
        Play();
        Run("click " + C + "BtnJump");
        Assert.False(s.BackgroundSound.isPlaying || s.Spawns.Any(a => a.isPlaying));
    }

    // One hit shows nothing, two or more in a row show the count; 1.5 s without a hit closes it.
    [Fact]
    public void HitCounter()
    {
        Play();
        Run("call Player OnRightDown", "wait 5.5", "call Player OnRightUp", "wait 1");
        HitControl h = PageManager.Instance.HitControl;
        for (int i = 0; HitControl.NumHits < 2 && i < 15; i++)
        {
            Run("click " + C + "BtnAttack", "wait 0.5");
            if (HitControl.NumHits == 1) Assert.Equal("", h.TxtNumber.text);
        }
        int n = HitControl.NumHits;
        Assert.True(n >= 2);
        Assert.Equal((true, n.ToString(), 0f), (h.enabled, h.TxtNumber.text, h.Rect.anchoredPosition.x));
        Run("wait 0.8");
        Assert.Equal(n, HitControl.NumHits);
        Run("wait 0.8");
        Assert.Equal((false, 0, 250f), (h.enabled, HitControl.NumHits, h.Rect.anchoredPosition.x));
    }
}

public class PlayRuleTests : PlayTest
{
    // Rule: revives with souls cost 100, 150, 250, 400, 650 in turn, paid from the bank; short → not-enough
    // popup, nothing paid; going to the menu resets the price.
    [Fact]
    public void RevivePriceSequence()
    {
        GameData.NumSoul = 1000;
        Player p = Play();
        int bank = 1000;
        foreach (int price in new[] { 100, 150, 250, 400, 650 })
        {
            Run("call Player OnLeftDown", "wait 2.5");
            Assert.Equal(price.ToString(), Txt(Pop + "TxtNumSoul"));
            Run("click " + Pop + "Gameover/BtnReviveSoul");
            if (price > bank) break;
            Assert.Equal(bank -= price, GameData.NumSoul);
            Assert.True(p.IsLive && !On("Canvas/GamePopup"));
        }
        Assert.True(On("Canvas/PopupNotEnoughCoin") && !p.IsLive);
        Assert.Equal(100, GameData.NumSoul);
        Run("click Canvas/PopupNotEnoughCoin/BtnNo", "click " + Pop + "Gameover/BtnMenu");
        Play();
        Run("call Player OnLeftDown", "wait 2.5");
        Assert.Equal("100", Txt(Pop + "TxtNumSoul"));
    }

    // Rule: the zone's last level unlocks no gate, and with one zone no zone, yet completes.
    [Fact]
    public void LastLevelUnlocksNoGateButCompletes()
    {
        const int gate = 9;
        GameData.Instance.ZonePageDt.UnlockGate(0, gate);
        Player p = Play(gate);
        p.transform.position = new Vector3(MapManager.Instance.FinishMission.transform.position.x, p.transform.position.y, 0);
        Run("wait 1.2");
        Assert.True(On(Pop + "Complete"));
        var z = new ZoneInfor();
        z.LoadZoneSaveData(0);
        Assert.Equal(new[] { 0, gate, gate + 1 }.Where(i => i < 10), Enumerable.Range(0, 10).Where(i => z.Gates[i].GateState > 0));
        Assert.False(GameData.Instance.ZonePageDt.ZoneData[1].IsOpen || PlayerPrefs.GetString("ZoneSaveDt1") != "");
    }

    // Rule: weapon level >= 1 unlocks the held-attack skill, >= 3 the dash attack, >= 5 a fourth tapped attack.
    [Theory]
    [InlineData(0, false, false, false)]
    [InlineData(1, true, false, false)]
    [InlineData(3, true, true, false)]
    [InlineData(5, true, true, true)]
    public void CombosByWeaponLevel(int level, bool skill, bool dashAttack, bool fourth)
    {
        GameData.Instance.UpgradeData.Weapons[0].Level = level;
        Player p = Play();
        Run("call Player OnAttackDown", "wait 0.5");
        Assert.Equal(skill, p.SpinAni.AnimationName == "StartSkill");
        Run("call Player OnAttackUp");
        Assert.Equal(skill, p.SpinAni.AnimationName == "EndSkill");
        Run("wait 1", "click " + C + "BtnDash", "click " + C + "BtnAttack");
        Assert.Equal(dashAttack ? "DashAttack" : "Attack1", p.SpinAni.AnimationName);
        Run("wait 1", "click " + C + "BtnAttack", "click " + C + "BtnAttack", "click " + C + "BtnAttack", "click " + C + "BtnAttack");
        bool seen = false;
        for (int i = 0; i < 120; i++) { Engine.Tick(); seen |= p.SpinAni.AnimationName == "Attack4"; }
        Assert.Equal(fourth, seen);
    }

    // Rule: enemy damage is (damage - armor) x 2 with the equipped armor's level (Leather lv 4: HP 330, armor 3);
    // no damage while dashing.
    [Fact]
    public void DamageLessArmor()
    {
        var u = GameData.Instance.UpgradeData;
        u.Armors[1].Unlocked = true;
        u.Armors[1].Level = 4;
        u.CurArmorEquipped = 1;
        Player p = Play();
        Assert.Equal((330f, 3f), (p.PlayerMaxHp, p.PlayerArmor));
        Run("call Player TakeDamFromEnemy 10");
        Assert.Equal(316f, p.PlayerHp);
        Assert.Equal(316f / 330, Get<Image>("Canvas/GamePage/HpBar/Fill").fillAmount, 3);
        Run("wait 1", "click " + C + "BtnDash", "call Player TakeDamFromEnemy 20");
        Assert.Equal(316f, p.PlayerHp);
    }

    // Rule: a jump crosses the pit of level 1-3; walking into it drops the player to the bottom: death, game over 2 s later.
    [Fact]
    public void PitIsJumpedOrKills()
    {
        GameData.Instance.ZonePageDt.ZoneData[0].Gates[2].GateState = 1;
        Player p = Play(2);
        Run("call Player OnRightDown", "wait 0.4", "call Player OnJump", "wait 1", "call Player OnRightUp");
        Assert.True(p.IsLive && p.transform.position.x > 9);
        Assert.Equal(1, p.transform.position.y, 1);
        Run("call Player OnLeftDown", "wait 1");
        Assert.False(p.IsLive || On(Pop + "Gameover"));
        Run("wait 2");
        Assert.True(On(Pop + "Gameover"));
    }
}
