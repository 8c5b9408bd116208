// The UI part of the example scene: the Canvas with its pages, as the scene file would hold them.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class GameScene
{
    static void BuildCanvas()
    {
        var c = Go("Canvas");
        Add<RectTransform>(c).sizeDelta = new Vector2(1280, 720);
        var pm = Add<PageManager>(c);
        pm.MainMenuPage = MainMenu(c);
        pm.ZonePage = Zone(c);
        pm.StartPage = StartPg(c);
        pm.LoadingPage = Page<LoadingPage>(c, "LoadingPage", false);
        Txt(pm.LoadingPage.gameObject, "Text", "LOADING...");
        pm.GamePage = GamePg(c, pm);
        pm.ControlPage = Control(c);
        pm.ShopInGamePage = ShopInGame(c);
        pm.ShopPage = Shop(c);
        pm.UpGradePage = Upgrade(c);
        pm.GamePopup = Popup(c);
        var ne = Page<PopupNotEnoughCoin>(c, "PopupNotEnoughCoin", false);
        Txt(ne.gameObject, "Text", "NOT ENOUGH SOULS");
        Btns(ne.gameObject, ne, "BtnNo=OnButtonNoClick", "BtnGet=OnButtonGetClick");
        pm.NotEnoughCoin = ne;
        var bc = Page<PopupBuyConfirm>(c, "PopupBuyConfirm", false);
        Txt(bc.gameObject, "Text", "BUY THIS ITEM?");
        Btns(bc.gameObject, bc, "BtnYes=OnButtonYesClick", "BtnNo=OnButtonNoClick");
        pm.BuyConfirm = bc;
        pm.SettingPage = Setting(c);
        var nc = Ui(c, "NumberCoinObj", 200, 60);
        Set(Add<NumberCoin>(nc), "_rect", Rt(nc));
        pm.NumberCoinObj = nc;
        pm.TxtNumCoin = Txt(nc, "TxtNumCoin", "0");
        Btns(nc, pm, "BtnPlus=ButtonPlusSoulClick");
        DebugPg(c);
    }

    // ---- helpers ----
    static readonly Color Green = new Color(0.2f, 0.8f, 0.2f, 1), Gray = new Color(0.5f, 0.5f, 0.5f, 1);

    static GameObject Ui(GameObject parent, string path, float w = 100, float h = 40)
    {
        var go = parent;
        foreach (var s in path.Split('/'))
        {
            go = Go(s, go);
            if (go.GetComponent<RectTransform>() == null) go.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        }
        return go;
    }

    static RectTransform Rt(Component c) { return c.GetComponent<RectTransform>(); }
    static RectTransform Rt(GameObject g) { return g.GetComponent<RectTransform>(); }

    static Text Txt(GameObject parent, string name, string text = "")
    {
        var t = Add<Text>(Ui(parent, name, 160, 30));
        t.text = text;
        return t;
    }

    static Image Img(GameObject parent, string name, float w = 100, float h = 100)
    {
        var i = Add<Image>(Ui(parent, name, w, h));
        i.sprite = Spr(name);
        return i;
    }

    static Sprite Spr(string name)
    {
        var s = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
        s.name = name;
        return s;
    }

    // A button named `name` with a label; its click stored as a persistent call of target.method.
    static Button Btn(GameObject parent, string name, Component target = null, string method = null, string label = null)
    {
        var go = Ui(parent, name, 120, 50);
        Add<Image>(go);
        var b = Add<Button>(go);
        if (label != null) Txt(go, "Text", label);
        if (method != null)
            UnityEventTools.AddPersistentListener(b.onClick, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
        return b;
    }

    // "BtnName=Method[=LABEL]" specs; the label defaults to the name without "Btn", upper case.
    static void Btns(GameObject parent, Component target, params string[] specs)
    {
        foreach (var s in specs)
        {
            var p = s.Split('=');
            Btn(parent, p[0], target, p[1], p.Length > 2 ? p[2] : p[0].Replace("Btn", "").ToUpperInvariant());
        }
    }

    static T Page<T>(GameObject c, string name, bool active) where T : Component
    {
        var go = Ui(c, name, 1280, 720);
        go.SetActive(active);
        return Add<T>(go);
    }

    // Top and bottom bars the pages slide in, set on the page's _topRect/_bottomRect.
    static void Bars(Component p, out GameObject top, out GameObject bottom)
    {
        top = Ui(p.gameObject, "Top", 1280, 120);
        bottom = Ui(p.gameObject, "Bottom", 1280, 600);
        Set(p, "_topRect", Rt(top));
        Set(p, "_bottomRect", Rt(bottom));
    }

    // A template item: a script T, a RectTransform of w x h, a Name text, an Icon image.
    static T Item<T>(GameObject parent, string name, float w = 200, float h = 250) where T : Component
    {
        var go = Ui(parent, name, w, h);
        Add<Image>(go);
        Txt(go, "Name");
        Img(go, "Icon");
        return Add<T>(go);
    }

    // ---- pages ----
    static MainMenuPage MainMenu(GameObject c)
    {
        var p = Page<MainMenuPage>(c, "MainMenuPage", true);
        var g = p.gameObject;
        Set(p, "_title", Rt(Txt(g, "Title", "MAIN MENU")));
        Set(p, "_txtTabToStart", Rt(Txt(g, "TxtTapToStart", "TAP TO START")));
        Set(p, "_tabToStartButton", Rt(Btn(g, "BtnStart", p, "OnButtonStartClick", "START")));
        Set(p, "_btnSetting", Rt(Btn(g, "BtnSetting", p, "OnButtonCreditClick", "SETTING")));
        return p;
    }

    static SettingPage Setting(GameObject c)
    {
        var p = Page<SettingPage>(c, "SettingPage", false);
        var g = p.gameObject;
        Txt(g, "Title", "SETTING");
        Set(p, "_btnMusic", Toggle(g, "BtnMusic", p, "OnButtonMusicClick"));
        Set(p, "_btnSound", Toggle(g, "BtnSound", p, "OnButtonSoundClick"));
        Btns(g, p, "BtnFacebook=OnButtonFacebookClick", "BtnCredit=OnButtonCreditClick", "BtnClose=OnButtonCloseClick");
        return p;
    }

    static ButtonToggle Toggle(GameObject g, string name, Component p, string method)
    {
        var b = Btn(g, name, p, method, name.Substring(3).ToUpperInvariant()).gameObject;
        Img(b, "Left", 60, 40);
        Img(b, "Right", 60, 40);
        Txt(b, "TextLeft", "OFF");
        Txt(b, "TextRight", "ON");
        var t = Add<ButtonToggle>(b);
        t.UpdateRefercences();
        Set(t, "_activeTextColor", Color.white);
        Set(t, "_activeBgColor", Green);
        Set(t, "_deactiveTextColor", Gray);
        Set(t, "_deactiveBgColor", Color.black);
        return t;
    }

    static ZonePage Zone(GameObject c)
    {
        var p = Page<ZonePage>(c, "ZonePage", true);
        var g = p.gameObject;
        Bars(p, out var top, out var bottom);
        p.TitleImg = Img(top, "Title", 300, 80);
        Set(p, "_btnBackRect", Rt(Btn(top, "BtnBack", p, "ButtonBackClick", "BACK")));
        Set(p, "_btnUpgradeRect", Rt(Btn(bottom, "BtnUpgrade", p, "ButtonUpgradeClick", "UPGRADE")));
        Set(p, "_btnShopRect", Rt(Btn(bottom, "BtnShop", p, "ButtonShopClick", "SHOP")));
        Btns(bottom, p, "BtnPrevious=OnButtonPreviousClick", "BtnNext=OnButtonNextClick");
        // Zones/ZoneN/Map/Gates/Gate: GateItem reads its zone as the sibling index three levels up.
        for (int z = 0; z < 2; z++)
        {
            var zone = Ui(g, "Zones/Zone" + (z + 1));
            var path = Add<DOTweenPath>(Ui(zone, "Path"));
            for (int i = 0; i < 10; i++) path.wps.Add(new Vector3(-450 + 100 * i, i % 2 == 0 ? -60 : 60, 0));
            p.Paths.Add(path);
            p.TitlesSprite.Add(Spr("Zone" + (z + 1)));
        }
        var map = Ui(g, "Zones/Zone1/Map");
        p.Line = Add<LineRenderer>(Ui(map, "Line"));
        p.ObjSelection = Img(map, "Selection").gameObject;
        var gate = Ui(map, "Gates/Gate", 100, 100);
        var gi = Add<GateItem>(gate);
        gi.ImgBg = Add<Image>(gate);
        Add<Button>(gate);
        UnityEventTools.AddPersistentListener(gate.GetComponent<Button>().onClick, gi.OnGateClick);
        gi.Button = gate.transform;
        gi.TxtLevel = Txt(gate, "TxtLevel");
        Txt(Img(gate, "Lock", 40, 40).gameObject, "Text", "LOCKED");
        gi.Connect = Rt(Img(gate, "Connect", 100, 10));
        p.GateTemplate = gate;
        p.GateItemSelectSprite = Spr("GateSelect");
        p.GateItemDeselectSprite = Spr("GateDeselect");
        p.GateItemSelectColor = Color.yellow;
        p.GateItemDeselectColor = Color.white;
        p.GateItemLockColor = Gray;
        var pr = Add<ZoneProgress>(Ui(bottom, "Progress"));
        for (int z = 0; z < 2; z++)
        {
            var dot = Img(pr.gameObject, "Dot" + (z + 1), 30, 30).gameObject;
            Img(dot, "Line", 60, 5);
            Txt(Img(dot, "Lock", 20, 20).gameObject, "Text", "LOCKED");
        }
        pr.InitReferences();
        pr.ActiveColor = Color.white;
        pr.DeactiveColor = Gray;
        pr.LockBgSprite = Spr("DotLock");
        pr.UnlockBgSprite = Spr("DotUnlock");
        p.Progress = pr;
        return p;
    }

    static StartPage StartPg(GameObject c)
    {
        var p = Page<StartPage>(c, "StartPage", false);
        var g = p.gameObject;
        p.WeaponTemplate = StartItm(Ui(g, "Weapons", 1200, 250), "Weapon");
        p.ArmorTemplate = StartItm(Ui(g, "Armors", 1200, 250), "Armor");
        Btns(g, p, "BtnPlay=OnButtonPlayClick", "BtnBack=OnButtonBackClick");
        return p;
    }

    // StartItem listens to its own Button (added in its Start); State/Text show equipped, equip or the price.
    static GameObject StartItm(GameObject parent, string name)
    {
        var it = Item<StartItem>(parent, name, 180, 220);
        Add<Button>(it.gameObject);
        Img(it.gameObject, "UnitIcon", 20, 20);
        it.ChooseObj = Img(it.gameObject, "Choose", 180, 220).gameObject;
        it.ImgBg = Img(it.gameObject, "State", 160, 40);
        it.TxtContent = Txt(it.ImgBg.gameObject, "Text");
        it.EquippedSprite = Spr("Equipped");
        it.EquipSprite = Spr("Equip");
        it.BuySprite = Spr("Buy");
        return it.gameObject;
    }

    static GamePage GamePg(GameObject c, PageManager pm)
    {
        var p = Page<GamePage>(c, "GamePage", true);
        var g = p.gameObject;
        p.SoulBg = Ui(g, "SoulBg", 200, 60);
        p.TxtSoul = Txt(p.SoulBg, "TxtSoul", "0");
        p.Notify = Img(g, "Notify", 1280, 720);
        p.Notify.color = new Color(1, 1, 1, 0);
        p.ImgHpProgresFolow = Img(g, "HpBar/Follow", 300, 30);
        p.ImgHpProgres = Img(g, "HpBar/Fill", 300, 30);
        p.FightNotify = Add<FightNotify>(Ui(g, "FightNotify", 600, 100));
        Txt(p.FightNotify.gameObject, "Text", "WARNING! BOSS FIGHT");
        var rv = Img(g, "ReviveIcon", 40, 40).gameObject;
        Txt(rv, "Text", "REVIVE x1");
        Set(p, "_reviveIcon", rv);
        Btns(g, p, "BtnPause=OnButtonPauseClick");
        var h = Add<HitControl>(Ui(g, "HitControl", 200, 80));
        h.Rect = Rt(h);
        h.TxtNumber = Txt(h.gameObject, "TxtNumber");
        h.TransTxtNumber = Rt(h.TxtNumber);
        pm.HitControl = h;
        return p;
    }

    static ControlPage Control(GameObject c)
    {
        // Held controls (left, right, attack) are driven with `call Player On<Left|Right|Attack><Down|Up>`;
        // a click on BtnJump, BtnDash or BtnAttack is a tap (attack: press and release).
        var p = Page<ControlPage>(c, "ControlPage", true);
        var g = p.gameObject;
        var pi = Add<PlayerInput>(Go("Player"));
        Txt(Img(g, "BtnLeft").gameObject, "Text", "LEFT");
        Txt(Img(g, "BtnRight").gameObject, "Text", "RIGHT");
        Btns(g, pi, "BtnJump=OnJump", "BtnDash=OnDash", "BtnAttack=OnAttackDown");
        UnityEventTools.AddPersistentListener(g.transform.Find("BtnAttack").GetComponent<Button>().onClick, pi.OnAttackUp);
        return p;
    }

    static ShopInGamePage ShopInGame(GameObject c)
    {
        var p = Page<ShopInGamePage>(c, "ShopInGamePage", true);
        var g = p.gameObject;
        p.Data = Resources.Load<ShopData>("Datas/ShopData");
        Btns(g, p, "BtnBack=OnButtonBackClick");
        // The items: ShopInGameItemItem's Index is its sibling index; its own Button (listener added by the script).
        var items = Ui(g, "Items", 400, 400);
        var item = Ui(items, "Item", 300, 80);
        Add<Image>(item);
        Add<Button>(item);
        Add<ShopInGameItemItem>(item);
        Img(item, "Icon", 60, 60);
        Txt(item, "Button/Text");
        Txt(item, "Button/Value");
        p.ItemsContain = items.transform;
        p.ItemPrefab = item;
        var rw = Btn(g, "Reward", null, null, "FREE 50 SOULS");
        var sr = Add<ShopInGameReward>(rw.gameObject);
        Set(sr, "_txtCountDown", Txt(rw.gameObject, "TxtCountDown"));
        Set(sr, "_countDown", Add<LocalCountDown>(rw.gameObject));
        UnityEventTools.AddPersistentListener(rw.onClick, sr.OnButtonRewardClick);
        p.RewardPrefab = rw.gameObject;
        var wc = Ui(g, "Weapons", 800, 400);
        var w = Item<ShopInGameWeaponItem>(wc, "Weapon");
        Img(w.gameObject, "UnitIcon", 20, 20);
        var bb = Btn(w.gameObject, "BtnBuy", w, "ButtonBuyClick");
        w.ImgBg = bb.GetComponent<Image>();
        w.TxtContent = Txt(bb.gameObject, "TxtPrice");
        w.EquipColor = Green;
        w.BuyColor = Color.yellow;
        p.WeaponContain = wc.transform;
        p.WeaponTemplate = w.gameObject;
        return p;
    }

    static ShopPage Shop(GameObject c)
    {
        var p = Page<ShopPage>(c, "ShopPage", true);
        Bars(p, out var top, out var bottom);
        Set(p, "_btnBack", Rt(Btn(top, "BtnBack", p, "ButtonBackClick", "BACK")));
        Tabs(top, p.Tabs, TabType.ShopTab, "Sale", "Weapons", "Armors", "Souls");
        var sale = Group<SaleGroup>(bottom, "SaleGroup", p.Contents);
        var si = Item<ShopSaleItem>(sale.Container.gameObject, "Sale");
        Txt(si.gameObject, "Price");
        Btn(si.gameObject, "BtnBuy", si, "ButtonBuyClick", "BUY");
        sale.Template = si.gameObject;
        p.SaleGroup = sale;
        var wg = Group<WeaponsGroup>(bottom, "WeaponsGroup", p.Contents);
        wg.Template = BuyItem<ShopWeaponItem>(wg.Container.gameObject, "Weapon");
        p.WeaponsGroup = wg;
        var ag = Group<ArmorGroup>(bottom, "ArmorGroup", p.Contents);
        ag.Template = BuyItem<ShopArmorItem>(ag.Container.gameObject, "Armor");
        p.ArmorGroup = ag;
        var sg = Group<SoulGroup>(bottom, "SoulGroup", p.Contents);
        sg.Template = SoulItem(sg.Container.gameObject, "Soul").gameObject;
        sg.BigItem = SoulItem(sg.gameObject, "BigItem");
        p.SoulGroup = sg;
        return p;
    }

    static void Tabs(GameObject top, List<ShopTabButton> list, TabType type, params string[] names)
    {
        for (int i = 0; i < names.Length; i++)
        {
            var go = Ui(top, "Tab" + names[i], 150, 50);
            Img(go, "Bg", 150, 50);
            Txt(go, "Text", names[i].ToUpperInvariant());
            var t = Add<ShopTabButton>(go);
            t.InitReference();
            t.Type = type;
            t.TabIndex = i;
            t.ActiveTextColor = Color.black;
            t.DeactiveTextColor = Color.white;
            list.Add(t);
        }
    }

    static T Group<T>(GameObject bottom, string name, List<ShopGroup> contents) where T : ShopGroup
    {
        var go = Ui(bottom, name, 1200, 500);
        var grp = Add<T>(go);
        Set(grp, "Container", Rt(Ui(go, "Container", 1200, 500)));
        contents.Add(grp);
        return grp;
    }

    static GameObject BuyItem<T>(GameObject parent, string name) where T : Component
    {
        var it = Item<T>(parent, name);
        var b = Btn(it.gameObject, "BtnBuy", it, "ButtonBuyClick");
        Img(b.gameObject, "Icon", 20, 20);
        Txt(b.gameObject, "TxtPrice");
        return it.gameObject;
    }

    static ShopSoulItem SoulItem(GameObject parent, string name)
    {
        var it = Item<ShopSoulItem>(parent, name);
        Txt(Btn(it.gameObject, "ButtonBuy", it, "ButtonBuyClick").gameObject, "TxtDolar");
        return it;
    }

    static UpgradePage Upgrade(GameObject c)
    {
        var p = Page<UpgradePage>(c, "UpgradePage", true);
        var g = p.gameObject;
        Bars(p, out var top, out var bottom);
        Set(p, "_btnBack", Rt(Btn(top, "BtnBack", p, "ButtonBackClick", "BACK")));
        Tabs(top, p.Tabs, TabType.UpgradeTab, "Weapons", "Armors");
        p.Contents.Add(Add<ShopGroup>(Ui(bottom, "WeaponsContent")));
        p.Contents.Add(Add<ShopGroup>(Ui(bottom, "ArmorsContent")));
        p.TxtTitle = Txt(top, "TxtTitle");
        p.ContainerItems = Rt(Ui(bottom, "Items", 600, 400));
        var it = Ui(p.ContainerItems.gameObject, "Item", 100, 100);
        Add<Image>(it);
        var ui = Add<UpgradeItem>(it);
        ui.Icon = Img(it, "Icon", 80, 80);
        UnityEventTools.AddPersistentListener(Add<Button>(it).onClick, ui.OnClick);
        var info = Ui(bottom, "Info", 500, 400);
        p.IconView = Img(info, "IconView", 80, 80);
        p.TxtName = Txt(info, "TxtName");
        p.Progress = Add<UpgradeLevelProgress>(Ui(info, "Progress", 300, 20));
        for (int i = 1; i <= 10; i++) p.Progress.Marks.Add(Txt(p.Progress.gameObject, "Mark" + i, "LV" + i).gameObject);
        p.TxtDescription = Txt(info, "TxtDescription");
        p.TitleNext = Txt(info, "TitleNext", "NEXT LEVEL").gameObject;
        p.TxtPrice = Txt(info, "TxtPrice");
        p.BtnUpgrade = Btn(info, "BtnUpgrade", null, null, "UPGRADE");
        var nc = Ui(g, "NewCombo", 400, 100);
        Txt(nc, "Text", "NEW COMBO UNLOCKED");
        Set(p, "_newComboRect", Rt(nc));
        Set(p, "_newComboCanvasGroup", Add<CanvasGroup>(nc));
        nc.SetActive(false);
        Set(p, "_selectColor", Color.yellow);
        Set(p, "_deselectColor", Color.white);
        return p;
    }

    static GamePopup Popup(GameObject c)
    {
        var p = Page<GamePopup>(c, "GamePopup", true);
        var g = p.gameObject;
        Bars(p, out var top, out var bottom);
        Set(p, "_txtNumSoul", Txt(bottom, "TxtNumSoul"));
        Set(p, "_txtScore", Txt(bottom, "TxtScore"));
        p.PopupGameover = Ui(bottom, "Gameover", 600, 400);
        Txt(p.PopupGameover, "Title", "GAME OVER");
        Set(p, "_txtLevelGameover", Txt(p.PopupGameover, "TxtLevel"));
        Btns(p.PopupGameover, p, "BtnReviveSoul=ButtonContinueWithSoul=REVIVE (SOULS)", "BtnReviveVideo=ButtonContinueWithRewardVideo=REVIVE (VIDEO)",
            "BtnReplay=ButtonReplayClick", "BtnMenu=ButtonMenuClick");
        p.PopupGameComplete = Ui(bottom, "Complete", 600, 400);
        Txt(p.PopupGameComplete, "Title", "LEVEL COMPLETE");
        Set(p, "_txtLevelWin", Txt(p.PopupGameComplete, "TxtLevel"));
        Set(p, "_txtSoul", Txt(p.PopupGameComplete, "TxtSoul"));
        Set(p, "_btnX2Souls", Btn(p.PopupGameComplete, "BtnX2Souls", p, "OnButtonX2CoinClick", "X2 SOULS"));
        Btns(p.PopupGameComplete, p, "BtnNext=ButtonNextClick", "BtnMenu=ButtonMenuClick");
        p.PopupPause = Ui(bottom, "Pause", 600, 400);
        Txt(p.PopupPause, "Title", "PAUSE");
        Set(p, "_txtLevelPause", Txt(p.PopupPause, "TxtLevel"));
        Btns(p.PopupPause, p, "BtnContinue=ButtonContinueClick", "BtnReplay=ButtonReplayClick", "BtnMenu=ButtonMenuClick");
        return p;
    }

    static void DebugPg(GameObject c)
    {
        var g = Ui(c, "Debug", 400, 600);
        g.SetActive(false);
        var d = Add<DebugPage>(g);
        d.BtnShowDebug = Btn(g, "BtnShowDebug", d, "OnButtonShowDebugClick", "DEBUG").gameObject;
        d.Group = Ui(g, "Group", 400, 600);
        Set(d, "_inputNumSoul", Add<InputField>(Ui(d.Group, "InputNumSoul")));
        Btns(d.Group, d, "BtnHide=OnButtonHideDebugClick", "BtnAddSoul=ButtonAddSoul", "BtnUnlockArmors=UnlockAllArmors",
            "BtnUnlockWeapons=UnlockAllWeapons", "BtnKillWave=KillAllEnemies", "BtnLose=SetGameover", "BtnWin=SetWin",
            "BtnUnlockLevels=UnlockAllLevel", "BtnTutorial=ResetIntro", "BtnResetWeapons=ResetUpgradeWeapons",
            "BtnResetArmors=ResetUpgradeArmors");
    }
}
