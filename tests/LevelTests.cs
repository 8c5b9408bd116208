using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public abstract class LevelTest : GameTest
{
    // Main menu -> zone 1 -> gate -> play (the save finished the tutorial and unlocked the gate).
    protected static void Play(int level)
    {
        GameData.FinishTutorial = true;
        GameData.Instance.ZonePageDt.ZoneData[0].Gates[level - 1].GateState = 1;
        Run("click Canvas/MainMenuPage/BtnStart", "wait 1", "click Canvas/ZonePage/Zones/Zone1/Map/Gates/#" + (level - 1), "wait 1",
            "click Canvas/StartPage/BtnPlay", "wait 3");
    }

    // Walks right to x (speed 5), or puts the player there when teleport is set.
    protected static void Walk(float x, bool teleport = false)
    {
        if (teleport) { Player.Instance.transform.position = new Vector3(x, 2, 0); Run("wait 0.1"); return; }
        Run("call Player OnRightDown", "wait " + ((x - Player.Instance.transform.position.x) / 5).ToString(CultureInfo.InvariantCulture), "call Player OnRightUp");
    }

    protected static List<EnemyController> Live() => Host.Find("EnemyManager").GetComponentsInChildren<EnemyController>().ToList();

    protected static string Wave() => string.Join(" ", Live().Select(e => e.EnemyIndex + "@" + Math.Round(e.transform.position.x)));

    // Runs frames until the condition holds (at most `seconds`).
    protected static void Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.05f) Run("wait 0.05");
    }

    // The player's HP losses, one per hit, while waiting until `done` (at most `seconds`).
    protected static List<float> Hurt(Func<List<float>, bool> done, float seconds)
    {
        List<float> hits = new List<float>();
        float hp = Player.Instance.PlayerHp;
        Until(() => { if (Player.Instance.PlayerHp < hp) hits.Add(hp - Player.Instance.PlayerHp); hp = Player.Instance.PlayerHp; return done(hits); }, seconds);
        return hits;
    }
}

public class LevelJobTests : LevelTest
{
    // Walking into a scene locks camera/gates and spawns its waves; K kills; the last wave frees all.
    [Fact]
    public void SceneRunsItsWavesAndFreesTheCameraAfterTheLast()
    {
        Play(1);
        MapManager map = Get<MapManager>("MapManager");
        Walk(25);
        Assert.Equal((24f, 40f), (map.ProCamBounds.LeftBoundary, map.ProCamBounds.RightBoundary));
        Assert.True(map.LimitLeft.gameObject.activeSelf && map.LimitRight.gameObject.activeSelf && map.Gate1.gameObject.activeSelf && map.Gate2.gameObject.activeSelf);
        Assert.Equal("0@28 0@36", Wave());
        Run("key K", "wait 1.2");
        Assert.Equal("0@27 1@37", Wave());
        Run("key K", "wait 1.5");
        Assert.Equal("", Wave());
        Assert.Null(SceneInforObj.CurScene);
        Assert.False(map.LimitLeft.gameObject.activeSelf || map.LimitRight.gameObject.activeSelf || map.Gate1.gameObject.activeSelf || map.Gate2.gameObject.activeSelf);
        Assert.Equal(0, map.ProCamBounds.LeftBoundary);
        Assert.True(map.ProCamBounds.RightBoundary > 40);
    }

    // Melee and charging enemies come and hurt ((damage - armor 1) x 2); hits show numbers; death pays out.
    [Fact]
    public void MeleeEnemiesComeAndHurtAndDieUnderThePlayersHits()
    {
        Play(10);
        Walk(5.8f);
        Player p = Player.Instance;
        EnemyController e1 = Live()[0], e2 = Live()[1];
        List<float> hits = Hurt(h => h.Contains(18) && h.Contains(22) || h.Contains(40), 12);
        Assert.Subset(new HashSet<float> { 18, 22, 40 }, new HashSet<float>(hits));
        Assert.Equal(p.PlayerHp / 200, Get<GamePage>("Canvas/GamePage").ImgHpProgres.fillAmount, 2);
        Assert.True(Math.Abs(e2.transform.position.x - p.transform.position.x) < 2, "the charger came to the player");
        Run("call EnemyManager/" + e2.name + " KillEnemy");
        Assert.Equal((1, 15), (GameController.NumberOfEnermyOfWave, GameController.Score));
        void Fight(Func<bool> done)
        {
            for (int i = 0; i < 30 && !done(); i++)
            {
                string side = e1.transform.position.x < p.transform.position.x ? "Left" : "Right";
                Run("call Player On" + side + "Down", "call Player On" + side + "Up", "call Player OnAttackDown", "call Player OnAttackUp", "wait 0.3");
            }
        }
        Fight(() => e1.CurHp < 60);
        Assert.Equal(50, e1.CurHp);
        TextMesh number = Host.Find("ItemManager").GetComponentsInChildren<TextMesh>().Single();
        Assert.Contains(number.text, new[] { "-10", "-13", "-15" });
        Func<int> souls = () => Host.Find("ItemManager").GetComponentsInChildren<Coin>().Length + GameController.NumSoul;
        int before = souls();
        Fight(() => !e1.IsLive);
        Assert.False(e1.IsLive);
        Assert.Equal((0, 25), (GameController.NumberOfEnermyOfWave, GameController.Score));
        Assert.Equal(before + 3, souls());
    }

    // The shooter's bullet, the flyer's laser shot and the heavy blow reach the player.
    [Fact]
    public void RangedFlyingAndHeavyEnemiesHurtThePlayer()
    {
        Play(10);
        Walk(31, true);
        Walk(33.8f);
        Player p = Player.Instance;
        Enemy4Controller flyer = Live().OfType<Enemy4Controller>().Single();
        Until(() => flyer.Line.enabled, 3);
        Assert.True(flyer.Line.enabled, "the flyer aims its laser");
        List<float> hits = Hurt(h => h.Contains(18) && h.Contains(22) || h.Contains(40), 6);
        string[] shots = Host.Find("EnemyManager").GetComponentsInChildren<EnemyBullet>(true).Select(b => b.name.Substring(0, 7)).Distinct().OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "Bullet3", "Bullet4" }, shots);
        Assert.Subset(new HashSet<float> { 18, 22, 40 }, new HashSet<float>(hits));
        Run("key K", "wait 1.2");
        Enemy5Controller heavy = Live().OfType<Enemy5Controller>().Single();
        Assert.Equal(new[] { 38f }, Hurt(h => h.Count > 0, 12));
        Assert.True(heavy.transform.position.x < 38, "the heavy one came to the player");
    }

    // The boss wave shows the notice, the boss's hands and laser hurt, hits lower its HP, death ends the wave.
    [Fact]
    public void BossWaveShowsTheNoticeAndTheBossFightsUntilItDies()
    {
        Play(10);
        Walk(61, true);
        Assert.Equal("0@64 0@72", Wave());
        Run("key K", "wait 1.2");
        Assert.True(Host.Find("Canvas/GamePage/FightNotify").activeSelf);
        Boss1Controller boss = Live().OfType<Boss1Controller>().Single();
        Assert.Equal(GameData.EData.Enemies[5].Data[0].Hp, boss.Hp);
        Assert.Equal(600, boss.CurHp);
        Walk(70.5f, true);
        Player p = Player.Instance;
        Until(() => boss.RightHandTrigger.activeSelf, 5);
        Run("wait 0.1");
        Assert.Equal(200 - 48, p.PlayerHp);
        Until(() => boss.Lazer.gameObject.activeSelf, 3);
        Run("wait 0.2");
        Assert.Equal(200 - 96, p.PlayerHp);
        Run("call Player OnAttackDown", "call Player OnAttackUp", "wait 0.3");
        Assert.Equal(590, boss.CurHp);
        Run("key K", "wait 0.5");
        Assert.False(boss.IsLive);
        Assert.Null(SceneInforObj.CurScene);
        Assert.False(Get<MapManager>("MapManager").Gate1.gameObject.activeSelf);
    }

    // The shop region opens the in-game shop; HP items, the revive token, free souls and weapons.
    [Fact]
    public void InGameShopSellsHpReviveSoulsAndWeapons()
    {
        Play(1);
        Walk(18);
        GameData.AddNumSouls(1000);
        Run("click MapManager/MapContain/Map1-1/Shop/ShopRegion");
        Assert.True(Host.Find("Canvas/ShopInGamePage").activeInHierarchy);
        Player p = Player.Instance;
        Run("call Player TakeDam 150", "click Canvas/ShopInGamePage/Items/#1");
        Assert.Equal((200f, 950), (p.PlayerHp, GameData.NumSoul));
        Run("call Player TakeDam 30", "click Canvas/ShopInGamePage/Items/#2");
        Assert.Equal((200f, 750), (p.PlayerHp, GameData.NumSoul));
        Assert.Equal(1f, Get<GamePage>("Canvas/GamePage").ImgHpProgres.fillAmount);
        Run("click Canvas/ShopInGamePage/Items/#3");
        Assert.Equal((true, 250), (GameData.CanRevive, GameData.NumSoul));
        Assert.True(Host.Find("Canvas/GamePage/ReviveIcon").activeSelf);
        Run("click Canvas/ShopInGamePage/Reward");
        Assert.Equal(300, GameData.NumSoul);
        Assert.False(Get<Button>("Canvas/ShopInGamePage/Reward").interactable);
        Assert.Equal("05:00", Get<Text>("Canvas/ShopInGamePage/Reward/TxtCountDown").text);
        string weapon = "Canvas/ShopInGamePage/Weapons/Page0/#1";
        Run("click " + weapon + "/BtnBuy");
        Assert.Equal(150, GameData.NumSoul);
        Assert.True(GameData.Instance.UpgradeData.Weapons[1].Unlocked);
        Run("click " + weapon + "/BtnBuy");
        Assert.Equal(1, GameData.Instance.UpgradeData.CurWeaponquipped);
        Assert.Equal("EQUIPPED", Get<Text>(weapon + "/BtnBuy/TxtPrice").text);
        Run("click Canvas/ShopInGamePage/BtnBack");
        Assert.False(Host.Find("Canvas/ShopInGamePage").activeInHierarchy);
    }
}

public class LevelRuleTests : LevelTest
{
    // A wave waits for its last enemy: one alive keeps the next wave from starting.
    [Fact]
    public void NextWaveWaitsForTheLastEnemy()
    {
        Play(1);
        Walk(25);
        EnemyController last = Live()[1];
        Run("call EnemyManager/" + Live()[0].name + " KillEnemy", "wait 3");
        Assert.Equal(new[] { last }, Live());
        Assert.Equal(1, GameController.NumberOfEnermyOfWave);
        Run("call EnemyManager/" + last.name + " KillEnemy", "wait 1.2");
        Assert.Equal(2, Live().Count);
    }

    // Knockdown by play: one Attack1→2→3 chain on a fresh Enemy1 (Knockdown_P 15) knocks it down at the third hit,
    // and the points start over.
    [Fact]
    public void OneChainKnocksDownAFreshEnemy()
    {
        Play(1);
        Walk(25);
        EnemyController e = Live()[0];
        Run("click Canvas/ControlPage/BtnAttack", "click Canvas/ControlPage/BtnAttack", "click Canvas/ControlPage/BtnAttack");
        string at = null;
        Until(() => (at = e.Ani.Ani.AnimationName == "Knockdown" ? Player.Instance.SpinAni.AnimationName : null) != null, 1.5f);
        Assert.Equal("Attack3", at);
        Assert.Equal(0, e.KnockdownPoint);
        Assert.True(e.IsLive);
    }

    // Revive at the checkpoint resets the scene: enemies gone, camera and gates free, walking in starts it again.
    [Fact]
    public void ReviveReArmsTheScene()
    {
        Play(1);
        Walk(25);
        Run("call Player TakeDam 500", "wait 2.5", "click Canvas/GamePopup/Bottom/Gameover/BtnReviveVideo", "wait 1.5");
        MapManager map = Get<MapManager>("MapManager");
        Assert.Equal(10, Math.Round(Player.Instance.transform.position.x));
        Assert.Empty(Live());
        Assert.Null(SceneInforObj.CurScene);
        Assert.False(map.Gate1.gameObject.activeSelf || map.LimitRight.gameObject.activeSelf);
        Walk(25);
        Assert.Equal("0@28 0@36", Wave());
    }

    // The in-game shop: too few souls opens the not-enough popup and buys nothing; one revive token at a time.
    [Fact]
    public void ShopNeedsSoulsAndHoldsOneReviveToken()
    {
        Play(1);
        Walk(18);
        Run("call Player TakeDam 100", "click MapManager/MapContain/Map1-1/Shop/ShopRegion", "click Canvas/ShopInGamePage/Items/#1");
        Assert.True(Host.Find("Canvas/PopupNotEnoughCoin").activeSelf);
        Assert.Equal((100f, 0), (Player.Instance.PlayerHp, GameData.NumSoul));
        GameData.AddNumSouls(1200);
        Run("click Canvas/PopupNotEnoughCoin/BtnNo", "click Canvas/ShopInGamePage/Items/#3");
        Button revive = Get<Button>("Canvas/ShopInGamePage/Items/#3");
        Assert.False(revive.interactable);
        Run("call Canvas/ShopInGamePage/Items/#3 OnClick");
        Assert.Equal(700, GameData.NumSoul);
        Run("click Canvas/ShopInGamePage/BtnBack", "click MapManager/MapContain/Map1-1/Shop/ShopRegion");
        Assert.False(revive.interactable);
    }

    // The int-keyed pool: copies it spawns, the first one too, go back to it on recycle and are spawned again.
    class Pooled : GamePoolIntKey<Pooled> { }

    [Fact]
    public void PooledCopiesGoBackToTheirPool()
    {
        Pooled template = new GameObject("Pooled").AddComponent<Pooled>();
        Pooled first = template.Spawn(), second = template.Spawn();
        first.Recycle();
        second.Recycle();
        Assert.Equal(new[] { first, second }, new[] { template.Spawn(), template.Spawn() });
    }
}
