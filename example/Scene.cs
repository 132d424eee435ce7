/*
 * Builds in code the whole scene the game scripts expect: camera and background, sound, analytics
 * and ads managers, a text pool with line and collider prefabs, the game manager with car, touch
 * handler and 90 level prefabs, and a canvas holding the panels. Build resets the engine first,
 * then wires objects through small helpers, each of which makes a GameObject or a component and
 * fills its fields. No script wakes during the build; the first Engine.Frame wakes whatever is
 * active at that point. Find walks the hierarchy depth first from each root so that commands can
 * name objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The scene the engine would load, built in code: the objects with their public fields wired, as
/// the editor holds them. World units are 100 screen pixels; the UI works in pixels around (0, 0).
/// Art is blank: sprites, clips and pictures with no content.
/// </summary>
public static class Scene {
    /// <summary>
    /// Nine levels per map page, giving ten pages.
    /// </summary>
    public const int Levels = 90;
    /// <summary>
    /// Shared by every Mover, so all UI movers use the same two points. BuildUI sets them before it
    /// makes its first Mover.
    /// </summary>
    static Transform posSource, posDes;

    public static void Build() {
        // Reset comes first: it destroys whatever an earlier build made and reloads the prefs, so
        // Build can run again for a fresh start.
        Engine.Reset();
        // 1920 by 1080 pixels matches the 19.2 by 10.8 unit background at 100 pixels per unit.
        Screen.width = 1920;
        Screen.height = 1080;

        var background = Make("Background", null).AddComponent<SpriteRenderer>();
        background.sprite = Blank("Background", 19.2f, 10.8f);
        var camera = Make("MainCamera", null);
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<ResizeCamera>().bgResize = background;
        Make("EventSystem", null).AddComponent<EventSystem>();

        var sound = Make("SoundManager", null).AddComponent<SoundManager>();
        sound.mMusicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.mSfxSource = sound.gameObject.AddComponent<AudioSource>();
        // One clip per SoundType value, each named after its type, so show's audio text names the
        // sound in use.
        sound.mClips = Enum.GetValues<SoundType>().Select(t => new Sound { type = t, clip = new AudioClip { name = t.ToString() } }).ToArray();
        Make("FBAnalytics", null).AddComponent<FBAnalytics>();
        Make("UnityAdsManager", null).AddComponent<UnityAdsManager>();

        var pool = Make("Pool", null).AddComponent<SpawnPool>();
        // The pool is registered under this name only when its Awake runs on the first frame.
        pool.poolName = GameConfig.TextPool;
        var line = Make(GameConfig.TextLinePrefab, pool.transform);
        line.AddComponent<LineRenderer>();
        line.AddComponent<Rigidbody2D>();
        var collider = Make(GameConfig.TextCollider, pool.transform);
        collider.AddComponent<BoxCollider2D>();
        foreach (var prefab in new[] { line, collider }) {
            // The prefabs stay inactive, so their own components never run. Spawn's copies keep
            // that inactive state until Spawn activates them.
            prefab.SetActive(false);
            pool.prefabs.Add(prefab.transform);
        }

        var game = Make("GameManager", null).AddComponent<GameManager>();
        var car = Make("Car", game.transform);
        car.tag = GameConfig.TagCar;
        Picture(car, 1.5f, 0.6f);
        car.AddComponent<Rigidbody2D>();
        game.car = car.AddComponent<CarControl>();
        game.car.leftWheel = car.AddComponent<WheelJoint2D>();
        game.car.rightWheel = car.AddComponent<WheelJoint2D>();
        // Wheel points sit half a unit to either side of the car's centre and 0.3 units below it.
        game.car.leftPoint = Make("LeftPoint", car.transform, -0.5f, -0.3f);
        game.car.rightPoint = Make("RightPoint", car.transform, 0.5f, -0.3f);
        game.touch = Make("Touch", game.transform).AddComponent<TouchHandle>();
        game.touch.material = new PhysicsMaterial2D { name = "Line" };
        // solid is false here, so the magnifier gets a sprite but no collider. It is a root
        // object, not a child of the game manager.
        game.touch.magnif = Picture(Make("Magnifier", null), 1, 1, false).gameObject.AddComponent<MagnifyingGlass>();
        game.waterEffect = Make("Water", game.transform);
        game.waterEffect.SetActive(false);
        game.effectCollectCoin = Make("CoinEffect", null);
        game.effectCollectCoin.AddComponent<TimeToLive>().time = 1;
        game.effectCollectCoin.SetActive(false);
        // Range(3, 88) yields levels 3 to 90, so arrSpriteHint[i] belongs to level i + 3 and
        // levels 1 and 2 get no hint sprite.
        game.arrSpriteHint = Enumerable.Range(3, Levels - 2).Select(l => Blank("Hint" + l, 4, 3)).ToArray();
        var prefabs = Make("LevelPrefabs", null);
        // The holder is deactivated before any level is added, so none of the 90 level prefabs is
        // active in the hierarchy while it sits here.
        prefabs.SetActive(false);
        // arrPrefabLevel[i] is the prefab for level i + 1.
        game.arrPrefabLevel = Enumerable.Range(1, Levels).Select(l => Level(l, prefabs.transform)).ToArray();

        BuildUI();
    }

    static void BuildUI() {
        var ui = Make("Canvas", null).AddComponent<UIManager>();
        // PosSource sits 1080 pixels, one screen height, below PosDes at the canvas centre.
        posSource = Make("PosSource", ui.transform, 0, -1080).transform;
        posDes = Make("PosDes", ui.transform).transform;
        ui.txtTime = Label("Time", ui.transform, "0");

        ui.panelMainMenu = Panel<PanelMainMenu>("PanelMainMenu", ui.transform);
        var links = Make("Links", ui.panelMainMenu.transform).AddComponent<TextPic>();
        // The two href names, Home and Help, are what the link command passes to onHrefClick.
        links.text = "<a href=Home>Home</a> <a href=Help>Help</a>";
        links.gameObject.AddComponent<testHref>();

        ui.panelSelectMap = Make("PanelSelectMap", ui.transform).AddComponent<PanelSelectMap>();
        ui.panelSelectMap.txtCoinValue = Label("Coins", ui.panelSelectMap.transform);
        var map = Make("Map", ui.panelSelectMap.transform);
        // Levels / 9 gives 10 pages, holding levels 1 to 90 with no remainder.
        ui.panelSelectMap.arrPanelContain = Enumerable.Range(0, Levels / 9).Select(p => Page(p, map.transform)).ToArray();

        ui.panelInGame = Make("PanelInGame", ui.transform).AddComponent<PanelInGame>();
        ui.panelInGame.txtCoinValue = Label("Coins", ui.panelInGame.transform, "0");
        ui.panelInGame.btnMagnif = Make("BtnMagnif", ui.panelInGame.transform).AddComponent<Image>();
        ui.panelInGame.animatorHint = Make("BtnHint", ui.panelInGame.transform).AddComponent<Animator>();

        ui.panelResult = Panel<PanelResult>("PanelResult", ui.transform);
        ui.panelResult.txtCoinValue = Label("Coins", ui.panelResult.transform);
        ui.panelResult.txtTotalCoin = Label("TotalCoins", ui.panelResult.transform);
        ui.panelResult.txtNumberLine = Label("Lines", ui.panelResult.transform);
        ui.panelResult.arrStar = Stars(ui.panelResult.transform);

        ui.panelHint = Panel<PanelHint>("PanelHint", ui.transform);
        ui.panelHint.imgHint = Make("HintImage", ui.panelHint.transform).AddComponent<Image>();

        ui.panelQuest = Panel<PanelQuestControl>("PanelQuest", ui.transform);
        ui.panelQuest.txtTitle = Label("Title", ui.panelQuest.transform);
        ui.panelQuest.btnYes = Make("Yes", ui.panelQuest.transform).AddComponent<Button>();
        ui.panelQuest.btnNo = Make("No", ui.panelQuest.transform).AddComponent<Button>();
        ui.panelQuest.btnOk = Make("Ok", ui.panelQuest.transform).AddComponent<Button>();

        ui.panelSetting = Panel<PanelSetting>("PanelSetting", ui.transform);
        var buttons = Make("Buttons", ui.panelSetting.transform);
        buttons.AddComponent<PanelAnim>();
        ui.panelSetting.txtBtnSound = Label("Sound", buttons.transform);
        ui.panelSetting.txtBtnMusic = Label("Music", buttons.transform);
        foreach (var text in new[] { ui.panelSetting.txtBtnSound, ui.panelSetting.txtBtnMusic }) {
            var fade = Mover(text.gameObject);
            // Both labels also get a colour pair, from fully transparent white to opaque white,
            // applied through their Text.
            fade.useAlpha = fade.usingText = true;
            fade.text = text;
            fade.colorSource = new Color(1, 1, 1, 0);
            fade.colorDes = Color.white;
        }

        ui.panelShop = Panel<PanelShop>("PanelShop", ui.transform);
        ui.panelShop.txtCoinValue = Label("Coins", ui.panelShop.transform);
        // Product ids in order, so Pack1 is the small pack and Pack2 the large one.
        ui.panelShop.arrPackIAP = new[] { "coin_pack_small", "coin_pack_large" }.Select((id, i) => {
            var pack = Make("Pack" + (i + 1), ui.panelShop.transform);
            Mover(pack);
            var iap = pack.AddComponent<IAPPack>();
            iap.packName = id;
            return iap;
        }).ToArray();

        // Every panel except PanelMainMenu starts inactive. Their scripts wake only when a panel
        // is first activated after loading.
        foreach (var panel in new Component[] { ui.panelSelectMap, ui.panelInGame, ui.panelResult, ui.panelHint, ui.panelQuest, ui.panelSetting, ui.panelShop }) {
            panel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A level prefab: target, car start, a block on a body with its start point, two coins on a
    /// layer strokes pass through, a tutorial, a hint object and one obstacle on layer 0.
    /// </summary>
    static GameObject Level(int level, Transform holder) {
        var root = Make("Level" + level, holder);
        var control = root.AddComponent<LevelControl>();
        control.level = level;
        // The target sits at (6, -4) and the car start mirrors it at (-6, -4), with the wall
        // between them at x 0.
        var des = Make("Des", root.transform, 6, -4);
        // The target is marked by its layer, not by a tag.
        des.layer = GameConfig.LayerDes;
        Picture(des, 2, 0.5f);
        Make("CarPos", root.transform, -6, -4);
        var body = Make("Body", root.transform, 0, 2);
        body.AddComponent<Rigidbody2D>();
        var block = Make("Block", body.transform);
        Picture(block, 1, 1);
        control.rectangle = block.AddComponent<RecControl>();
        // BlockStart is a sibling of Body at the same spot, so it keeps the block's starting place
        // even if the body moves.
        control.rectangle.orgPosRectangle = Make("BlockStart", root.transform, 0, 2).transform;
        for (int i = 1; i <= 2; i++) {
            var coin = Make("Coin" + i, root.transform, i == 1 ? -3 : 3, -4);
            // Each coin gets layer 11, the coin layer the summary above describes.
            coin.layer = 11;
            Picture(coin, 0.5f, 0.5f);
            coin.AddComponent<CoinControl>();
            coin.AddComponent<Animator>();
        }
        control.arrObjectTutorial = new[] { Make("Tutorial", root.transform) };
        control.lstHint = new List<HintMapControl> { Make("HintMap", root.transform, 2, 0).AddComponent<HintMapControl>() };
        // The wall is 0.5 by 2 units centred at y -2, so it spans y -3 to -1, above the coins at y
        // -4.
        Make("Wall", root.transform, 0, -2).AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 2);
        return root;
    }

    /// <summary>
    /// A page of nine level cells under its own holder in the scroll view's content, one screen
    /// width from the last.
    /// </summary>
    static PanelContain Page(int page, Transform map) {
        // Page p's holder sits at x = p * 1920, e.g. p = 1 at 1920.
        var holder = Make("Page" + (page + 1), map, page * 1920, 0);
        var contain = Make("Cells", holder.transform).AddComponent<PanelContain>();
        // Page p holds levels 9p + 1 to 9p + 9, e.g. p = 1 gives levels 10 to 18.
        contain.lstBtnLevel = Enumerable.Range(page * 9 + 1, 9).Select(level => {
            var cell = Make("BtnLevel" + level, contain.transform).AddComponent<BtnLevel>();
            cell.spriteLock = Make("Lock", cell.transform);
            cell.txtText = Label("Number", cell.transform);
            cell.arrStar = Stars(cell.transform);
            return cell;
        }).ToList();
        return contain;
    }

    static T Panel<T>(string name, Transform parent) where T : Component {
        var panel = Make(name, parent);
        Mover(panel);
        return panel.AddComponent<T>();
    }

    static UIObjectMove Mover(GameObject go) {
        var move = go.AddComponent<UIObjectMove>();
        move.posSource = posSource;
        move.posDes = posDes;
        // The same half second is used for moving in and moving out.
        move.timeFadeIn = move.timeFadeOut = 0.5f;
        return move;
    }

    static GameObject[] Stars(Transform parent) {
        return Enumerable.Range(1, 3).Select(i => Make("Star" + i, parent)).ToArray();
    }

    static Text Label(string name, Transform parent, string text = "") {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static SpriteRenderer Picture(GameObject go, float width, float height, bool solid = true) {
        // The collider gets the same width and height as the sprite, in world units.
        if (solid) go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        var picture = go.AddComponent<SpriteRenderer>();
        picture.sprite = Blank(go.name, width, height);
        return picture;
    }

    static Sprite Blank(string name, float width, float height) {
        // A sprite with only a name and bounds; the bounds carry the size.
        return new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)) };
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0) {
        var go = new GameObject(name);
        // localPosition is set after parenting, so x and y are always relative to the parent, or
        // world coordinates for a root.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The first object of that name, active in the hierarchy unless inactive ones are asked for.
    /// </summary>
    public static GameObject Find(string name, bool inactiveToo = false) {
        // The search goes depth first from each root in creation order and the first match wins.
        // Names used more than once, such as Coins or Star1, therefore give the first one that is
        // active, or the first of all when inactiveToo is set.
        var found = Engine.Roots.SelectMany(Tree).FirstOrDefault(go => go.name == name && (inactiveToo || go.activeInHierarchy));
        // Throws instead of returning null, so a command that names a missing object prints that
        // name.
        return found ?? throw new ArgumentException("no object " + name);
    }

    static IEnumerable<GameObject> Tree(GameObject go) {
        // A parent is yielded before its children, and subtrees are only walked as far as the
        // search asks.
        return new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)));
    }
}
