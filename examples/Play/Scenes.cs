// The host's part of the scenes: Unity would load "Main" and "lvN" from scene files, which are
// not written; this lays out, in code, each object, name, tag, layer and component that src/
// looks up. The game rules stay in src/.
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Builds both scenes as plain object trees: Layout picks a builder, and the helpers Make, Box,
    /// Tile, Coin, Block, Walker and Prefab set the names, tags, layers and colliders that game
    /// code looks up by string.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Shared by the menu layout and Status. Each of two groups gets Levels/2 buttons, so 10
        /// gives 5 and 5; an odd value would yield one button fewer.
        /// </summary>
        public const int Levels = 10;
        /// <summary>
        /// Each becomes an AudioSource child of "background", reached only by name.
        /// </summary>
        static readonly string[] Backgrounds = { "backgrod", "castle_music", "star_bonus", "levelclear", "water_bonus", "underground_bonus" };
        /// <summary>
        /// Each name must be a public field of Soundmanager, since MainScene assigns it by
        /// reflection; a name with no such field makes GetField return null and SetValue throw.
        /// </summary>
        static readonly string[] Effects = { "uiclic", "jump", "killenamysaudo", "over", "coin", "hitblock", "mushroom_appear", "mushroom_catch",
            "falling_block", "killed_by_bullet", "pipe_enter", "levelclear", "flag_down", "shot", "high_score" };

        // The scene callback: Host.SceneLoader = Scenes.Layout.
        public static void Layout(string scene)
        {
            // Any name other than "Main" (lv1 to lv10 alike) gets the same level layout.
            if (scene == "Main") MainScene();
            else LevelScene();
        }

        public static GameObject Make(string name, Transform parent = null, string tag = null, bool active = true, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            // A tag is set only when one is given; Unity throws on a tag name the project does not
            // define.
            if (tag != null) go.tag = tag;
            // A null parent keeps the object at the scene root, and x, y are then local: a child
            // at (0, 0.7) of a pipe at (28, 1) sits at world (28, 1.7).
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, 0);
            // Objects made inactive here cannot be found with GameObject.Find, so game code
            // reaches them through fields or FindChild paths.
            go.SetActive(active);
            return go;
        }

        public static Text Label(string name, Transform parent)
        {
            return Make(name, parent).AddComponent<Text>();
        }

        // A solid box w by h (or a trigger), with a body when asked.
        public static GameObject Box(string name, Transform parent, string tag, float x, float y, float w, float h, bool trigger = false, bool body = false)
        {
            GameObject go = Make(name, parent, tag, true, x, y);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
            // Frozen rotation keeps a body upright when it is hit.
            if (body) go.AddComponent<Rigidbody2D>().freezeRotation = true;
            return go;
        }

        public static GameObject Tile(Transform parent, float x, float y, float w, float h)
        {
            GameObject tile = Box("tile", parent, "tile", x, y, w, h);
            // "title" is the layer SnailEnamy's linecast masks, so only tiles count as ground
            // ahead of a walker.
            tile.layer = LayerMask.NameToLayer("title");
            return tile;
        }

        public static GameObject Prefab(string name, string tag = null)
        {
            GameObject go = Make(name, null, tag);
            // Stays at the scene root and is handed to the host for its prefab handling.
            Host.MakePrefab(go);
            return go;
        }

        static void MainScene()
        {
            Soundmanager sound = Make("Soundmanager").AddComponent<Soundmanager>();
            GameObject bg = Make("background", sound.transform), fx = Make("effects", sound.transform);
            foreach (string n in Backgrounds) Make(n, bg.transform).AddComponent<AudioSource>();
            foreach (string n in Effects)
            {
                AudioSource source = Make(n, fx.transform).AddComponent<AudioSource>();
                // Assigns the new source to the Soundmanager field of the same name.
                typeof(Soundmanager).GetField(n).SetValue(sound, source);
            }
            Make("AdmobControl").AddComponent<AdmobControl>();

            GameObject canvas = Make("Canvas");
            MainMenuManger menu = canvas.AddComponent<MainMenuManger>();
            menu.Listbutton = Make("Listbutton", canvas.transform);
            // Two groups of Levels/2 buttons each; every button carries hide, Text, offstar and
            // onstar with three stars, looked up by those names.
            for (int g = 0; g < 2; g++)
            {
                GameObject group = Make("group" + g, menu.Listbutton.transform);
                for (int i = 0; i < Levels / 2; i++)
                {
                    GameObject button = Make("level", group.transform);
                    Make("hide", button.transform);
                    Label("Text", button.transform);
                    Make("offstar", button.transform);
                    GameObject onstar = Make("onstar", button.transform);
                    for (int s = 0; s < 3; s++) Make("star", onstar.transform);
                }
            }
            menu.Godd = Label("Godd", canvas.transform);
            menu.list = Make("list", canvas.transform).transform;
            // Three animated shop items under list, the same count LevelScene gives its shop.
            for (int i = 0; i < 3; i++) Make("item", menu.list).AddComponent<Animator>();
            menu.Coiibuy = Make("Coiibuy", canvas.transform);
            menu.Moneybuy = Make("Moneybuy", canvas.transform);
            menu.tr = Make("tr", canvas.transform).transform;
            for (int i = 0; i < 4; i++) Make("bg" + i, menu.tr).AddComponent<Image>();
            // Panel_setting nested twice under Mainmenu, the path Program.Setting walks to the two
            // sliders.
            GameObject settings = Make("Panel_setting", Make("Panel_setting", Make("Mainmenu", canvas.transform).transform).transform);
            Make("Slider_sfx", settings.transform).AddComponent<Slider>();
            Make("Slider_mfx", settings.transform).AddComponent<Slider>();
            // Starts inactive; Program.Message prints its text only while something has switched
            // it on.
            GameObject info = Make("PanelshowInfor", Make("Panel_shop", canvas.transform).transform, null, false);
            info.AddComponent<Image>();
            Label("Text", info.transform);
        }

        static void LevelScene()
        {
            GameObject items = Make("ItemManager");
            ItemManager manager = items.AddComponent<ItemManager>();
            manager.coin = Prefab("coin");
            manager.itemnam = Prefab("itemnam", "mushroom");
            // The itemnam prefab starts with no gravity, a disabled collider and a disabled mover
            // at speed 1.5.
            manager.itemnam.AddComponent<Rigidbody2D>().gravityScale = 0;
            manager.itemnam.AddComponent<CircleCollider2D>().enabled = false;
            manager.itemnam.AddComponent<mushroomItem>().speed = 1.5f;
            manager.itemnam.GetComponent<mushroomItem>().enabled = false;
            manager.namred = Prefab("namred", "mushroom");
            manager.namred.AddComponent<Rigidbody2D>().gravityScale = 0;
            // namred gets a solid 0.5 by 0.5 box, unlike the trigger colliders on neverdieoj and
            // getdiamond.
            manager.namred.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            manager.neverdieoj = Prefab("neverdieoj", "notdie");
            manager.neverdieoj.AddComponent<BoxCollider2D>().isTrigger = true;
            manager.getdiamond = Prefab("getdiamond", "diamond");
            manager.getdiamond.AddComponent<BoxCollider2D>().isTrigger = true;
            manager.getdiamond.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            manager.showeffct = Prefab("showeffct");
            manager.effctcoin = Prefab("effctcoin");

            GameObject canvas = Make("Canvas");
            canvas.AddComponent<Animator>();
            Uimanager ui = canvas.AddComponent<Uimanager>();
            Label("Text", canvas.transform);
            GameObject playing = Make("Panelplaying", canvas.transform);
            // Inactive overlay that BostUp and Checko0urtBost find by this path and fade through
            // its Image alpha.
            Make("Panel_openbost", playing.transform, null, false).AddComponent<Image>();
            // Status reports "win" while this panel is active.
            GameObject win = Make("Panel_win", playing.transform, null, false);
            Label("Text_Score", Make("Text_Score", win.transform).transform);
            Label("Text_hi", Make("Text_hi (1)", win.transform).transform);
            GameObject star = Make("Star", win.transform);
            star.AddComponent<Animator>();
            GameObject onstar = Make("onstar", star.transform);
            for (int s = 0; s < 3; s++) Make("star", onstar.transform, null, false);
            Make("Panelinformoving", playing.transform);
            ui.Startlv = Make("Startlv", canvas.transform, null, false);
            GameObject loading = Make("Panel_loading", ui.Startlv.transform);
            for (int i = 0; i < 4; i++) Make("loading" + i, loading.transform, null, false);
            Make("Panel_start _up", ui.Startlv.transform, null, false);
            Make("Panel_start _down", ui.Startlv.transform, null, false);
            Label("Text_Pause (3)", Make("Text_infor", ui.Startlv.transform, null, false).transform);
            ui.scoretxt = Label("Text", Make("score", canvas.transform).transform);
            ui.timetxt = Label("Text", Make("time", canvas.transform).transform);
            ui.goldtxt = Label("Text", Make("gold", canvas.transform).transform);
            // Status prints Showlost's text while PanelLost is active; the "ads" command hides it.
            ui.PanelLost = Make("PanelLost", canvas.transform, null, false);
            ui.Showlost = Label("Showlost", ui.PanelLost.transform);
            ui.PanelShowinfor = Make("PanelShowinfor", canvas.transform);

            GameObject shopObject = Make("Shop", canvas.transform);
            GameObject info = Make("PanelshowInfor", shopObject.transform, null, false);
            info.AddComponent<Image>();
            Label("Text", info.transform);
            // Shop is added after PanelshowInfor and its Text exist, so they are present by the
            // time Unity runs the new component's Awake.
            Shop shop = shopObject.AddComponent<Shop>();
            shop.bgcoin = Make("bgcoin", shopObject.transform);
            shop.bgmoney = Make("bgmoney", shopObject.transform);
            Label("Gold", shopObject.transform);
            // The shop and the Uimanager share the same two button objects.
            shop.btnbuylcoin = ui.Coiibuy = Make("btncoin", shopObject.transform);
            shop.btnbuylmoney = ui.Moneybuy = Make("btnmoney", shopObject.transform);
            ui.list = Make("list", shopObject.transform).transform;
            for (int i = 0; i < 3; i++) Make("item", ui.list).AddComponent<Animator>();

            GameObject map = Make("Map1");
            // Ground tile centred at x 20, 60 wide: it spans -10 to 50, with its top at y 0.5.
            Tile(map.transform, 20, 0, 60, 1);
            // Coins at x 3, 4 and 5, resting just above the ground.
            for (int i = 0; i < 3; i++) Coin(map.transform, 3 + i, 1);
            // Each block's name doubles as its tag.
            Block(map.transform, "itemblock", 8, 3.4f);
            Block(map.transform, "itemnam", 11, 3.4f);
            Block(map.transform, "getneverdie", 14, 3.4f);
            // "saudo" and "snail" are tags Bullet knocks out; speed -1 starts both walking left.
            Walker<BugsEnamy>(map.transform, "saudo", 20).speed = -1;
            Walker<SnailEnamy>(map.transform, "snail", 24).speed = -1;
            GameObject pipe = Box("pipe", map.transform, "treedowitem", 28, 1, 1.5f, 1);
            // The entry trigger spans world y 1.5 to 1.9, just above the pipe's top at 1.5.
            Box("enter", pipe.transform, "treedowitem", 0, 0.7f, 1, 0.4f, true);
            GameObject stand = Make("flag_stand", map.transform, null, true, 40, 3);
            Label("Text", Make("Canvas", stand.transform).transform);
            // Trigger tagged "win", 6 tall, so the player meets it at any height; FlagClip answers
            // its "win" animation trigger.
            GameObject flag = Box("flag", map.transform, "win", 40, 3, 0.3f, 6, true);
            flag.AddComponent<Animator>();
            flag.AddComponent<Win>();
            flag.AddComponent<FlagClip>();
            // Local (4, -2.1) under the flag at (40, 3) lands at world (44, 0.9), the same spot as
            // the castle door.
            Make("pointwin", flag.transform, null, true, 4, -2.1f);
            Box("castle door", map.transform, "openneck", 44, 0.9f, 0.5f, 1, true);

            // The bonus room sits apart at (-6, 5) with its own floor, coin and exit pipe.
            GameObject bost = Make("Bost", null, null, true, -6, 5);
            Tile(bost.transform, 0, 0.5f, 12, 1);
            Coin(bost.transform, 2, 1.5f);
            GameObject exit = Box("pipe", bost.transform, "treedowitem", 3, 1.5f, 1.5f, 1);
            Box("enter", exit.transform, "treedowitem", 0, 0.7f, 1, 0.4f, true);
            // Ourtbost and SavePosition are bare markers at x 30, found by name only.
            Make("Ourtbost", null, null, true, 30, 1.9f);
            Make("SavePosition", null, null, true, 30, 1);
            // Spans x -30 to 70 at y -6, under the whole ground tile.
            Box("die zone", null, "die", 20, -6, 100, 1, true);

            Player(map, bost);
            // 3.36 is also the height Checko0urtBost returns the camera to.
            GameObject camera = Make("Main Camera", null, "MainCamera", true, 0, 3.36f);
            camera.AddComponent<Camera>();
            camera.AddComponent<Camerafolow>();
            camera.AddComponent<Animator>().enabled = false;
            // Tagged "sowanimation", a tag SnailEnamy ignores when deciding to turn; Box adds a
            // body because body is true.
            GameObject show = Box("ShowObject", camera.transform, "sowanimation", 0, 0, 8.89f, 10, true, true);
            show.GetComponent<BoxCollider2D>().offset = new Vector2(5.65f, -1.5f);
            // Zero gravity keeps that body from falling away from the camera.
            show.GetComponent<Rigidbody2D>().gravityScale = 0;
            show.AddComponent<ShowObject>();

            GameObject water = Make("Water", null, null, true, 0, -20);
            // Four vertices and no triangles, enough for Water to read the mesh.
            water.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) } };
            water.AddComponent<MeshRenderer>();
            water.AddComponent<Water>().scaleX = 0.1f;
            GameObject getitem = Make("Getitem");
            getitem.AddComponent<Animator>();
            getitem.AddComponent<SpriteRenderer>();
            getitem.AddComponent<Getitem>();
        }

        static void Player(GameObject map, GameObject bost)
        {
            GameObject player = Make("Player", null, "Player", true, 0, 0.9f);
            Rigidbody2D rb = player.AddComponent<Rigidbody2D>();
            // Equal to pm.glavity below; BostUp and Checko0urtBost restore gravity from glavity
            // after zeroing it, so the two values must stay the same.
            rb.gravityScale = 2;
            rb.freezeRotation = true;
            BoxCollider2D box = player.AddComponent<BoxCollider2D>();
            box.size = new Vector2(0.35f, 0.37f);
            box.offset = new Vector2(-0.0094f, 0.101f);
            CircleCollider2D feet = player.AddComponent<CircleCollider2D>();
            feet.radius = 0.2f;
            feet.offset = new Vector2(0, -0.2f);
            PlayerMoving pm = player.AddComponent<PlayerMoving>();
            Make("sprite", Make("Spriteplayer", player.transform).transform).AddComponent<SpriteRenderer>();
            Make("sprite", Make("Spriteplayer1", player.transform).transform).AddComponent<SpriteRenderer>();
            Make("Player", player.transform);
            Make("neverdie", player.transform, null, false);
            // Trigger tagged "blockkillenamy" 0.75 above the player, off at start; SnailEnamy
            // knocks itself out when it touches this tag.
            pm.killenamy = Box("killenamy", player.transform, "blockkillenamy", 0, 0, 1, 0.5f, true);
            pm.killenamy.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.75f);
            pm.killenamy.SetActive(false);
            pm.checkfalling = Make("checkfalling", player.transform, null, false);
            pm.showstardie = Make("showstardie", player.transform, null, false);
            pm.paticspri1 = Make("paticspri1", player.transform, null, false);
            pm.paticspri2 = Make("paticspri2", player.transform, null, false);
            pm.amin3D = Make("model", player.transform, null, true, 0.033f, -0.52f).AddComponent<Animator>();
            pm.glavity = 2;
            pm._jump = 7;
            pm._speed = 3.5f;
            pm.maps = map;
            pm.bost = bost;
            // Child 0 of Map1 is the ground tile, made first in LevelScene.
            pm.backads = map.transform.GetChild(0).gameObject;
            pm.killenamyefct = Prefab("killenamyefct");
            pm.Bom = Prefab("Bom");
            pm.bullet = Prefab("Bullet");
            pm.bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
            pm.bullet.AddComponent<BoxCollider2D>().isTrigger = true;
            pm.bullet.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            // Bullet prefab: no gravity, a 0.2 trigger box, so Bullet's own Translate moves it.
            pm.bullet.AddComponent<Bullet>();

            GameObject check = Make("Playercheck", player.transform);
            Playercheck pc = check.AddComponent<Playercheck>();
            pc.checkenamy = Make("checkenamy", check.transform, null, true, 0.6f, 0).transform;
            pc.checkenamy1 = Make("checkenamy1", check.transform).transform;
            // 0.6 below the player's centre, under the feet.
            pc.Checkhavetile = Make("Checkhavetile", check.transform, null, true, 0, -0.6f).transform;
            pc.speed = 3;
            pc.showsmokejump = Prefab("Smoke");
            // Smoke settings live on the prefab, so every copy of it gets them.
            Smoke smoke = pc.showsmokejump.AddComponent<Smoke>();
            smoke.speed = 0.5f;
            smoke.upscale = 0.01f;
            smoke.speecolol = 0.02f;
            Make("puff", pc.showsmokejump.transform).AddComponent<SpriteRenderer>();
        }

        public static GameObject Coin(Transform parent, float x, float y)
        {
            // Trigger, so the player passes through coins.
            GameObject coin = Box("coin", parent, "coin", x, y, 0.5f, 0.5f, true);
            coin.AddComponent<Animator>();
            return coin;
        }

        public static GameObject Block(Transform parent, string tag, float x, float y)
        {
            // Solid 1 by 1 box, tag and name alike.
            GameObject block = Box(tag, parent, tag, x, y, 1, 1);
            block.AddComponent<Animator>();
            block.AddComponent<ItemBlock>();
            return block;
        }

        // An enemy that walks on the ground (BugsEnamy, SnailEnamy), with its edge marker ahead.
        public static T Walker<T>(Transform parent, string tag, float x) where T : MonoBehaviour, new()
        {
            // Stands at y 0.9 on a ground top at 0.5, with a body so it falls and collides.
            GameObject enemy = Box(tag, parent, tag, x, 0.9f, 0.5f, 0.5f, false, true);
            enemy.layer = LayerMask.NameToLayer("enamy");
            enemy.AddComponent<CircleCollider2D>().radius = 0.25f;
            enemy.AddComponent<Animator>();
            T walker = enemy.AddComponent<T>();
            // taget at local (-0.6, -0.7) reaches world y 0.2, inside the ground tile, so
            // SnailEnamy's linecast hits ground until an edge; Turn flips localScale.x, which
            // mirrors taget to +0.6 in front. GetField needs a public field named taget, or it
            // returns null and SetValue throws.
            walker.GetType().GetField("taget").SetValue(walker, Make("taget", enemy.transform, null, true, -0.6f, -0.7f).transform);
            return walker;
        }
    }

    // The flag's animation clip: a moment after its Animator gets "win", it calls Win.win, as the
    // clip's event does.
    public class FlagClip : MonoBehaviour
    {
        /// <summary>
        /// Below zero means waiting for "win"; above zero counts down to the call.
        /// </summary>
        float wait = -1;

        void Update()
        {
            Animator animator = GetComponent<Animator>();
            if (wait < 0 && animator.GetBool("win"))
            {
                // The trigger is reset so one "win" starts only one countdown.
                animator.ResetTrigger("win");
                wait = 0.5f;
            }
            // At 0.02 s a frame the call comes after 25 frames. A value left below zero lets a
            // later "win" start a new count; one left at exactly 0 does not.
            if (wait > 0 && (wait -= Time.deltaTime) <= 0) GetComponent<Win>().win();
        }
    }
}
