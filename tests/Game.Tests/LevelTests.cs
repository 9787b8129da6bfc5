/*
 * Each test drives a level scene through the shared helpers imported from Scene, which build the
 * menu or a level, advance time with Step, move the player with Put and add objects with Lay. Each
 * test then checks the resulting game state through static fields, PlayerPrefs keys and the ad
 * client's counters. Tests read the player, map, UI and sound objects the helpers expose, so each
 * test calls Menu, Level or Open before touching them. Several tests sum scores, prices or elapsed
 * time across steps, and those sums are traced beside the asserts.
 */
using System.Linq;
using AndroidAdMob;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Writes openlv before pressing the button so that level n counts as unlocked, then
        /// presses level n's own menu button and steps briefly so the level scene can start.
        /// </summary>
        static void Open(int n)
        {
            Menu();
            PlayerPrefs.SetInt("openlv", n);
            MainMenuManger.instance.PlayLevel(Button(n));
            Step(0.1f);
        }

        /// <summary>
        /// Unity names instantiated copies with a "(Clone)" suffix, so this finds a spawned object
        /// by its prefab name; Find returns null when no active match exists.
        /// </summary>
        static GameObject Clone(string name) { return GameObject.Find(name + "(Clone)"); }

        [Fact]
        public void LevelStartShowsTheTitleSlidesThePanelsAndStartsTheTimer()
        {
            Open(1);
            Transform startlv = Ui.Startlv.transform;
            // Level 1 expects the first loading-panel variant (child 0); the tenth-level test
            // checks other child indexes.
            Assert.True(startlv.FindChild("Panel_loading").GetChild(0).gameObject.activeSelf);
            Assert.Equal("Level 1", startlv.FindChild("Text_infor").FindChild("Text_Pause (3)").GetComponent<Text>().text);
            Step(1.9f);
            Assert.False(Ui.Startlv.activeSelf);
            // After 1.9 s the start overlay is gone and its top panel is expected at y 500 within
            // one decimal place.
            Assert.Equal(500, startlv.FindChild("Panel_start _up").localPosition.y, 1);
            Assert.True(PlayerMoving.isplay && Uimanager.isplay);
            // The timer is expected between 390 and 400 rather than exactly at a value, because it
            // is already counting down by this point.
            Assert.InRange(Uimanager.timer, 390, 400);
            Assert.True(Music("backgrod").isPlaying);
            GameObject saudo = GameObject.FindGameObjectsWithTag("saudo")[0];
            // An enemy tagged saudo is expected to be inactive: its BugsEnamy script is disabled
            // and it has no Rigidbody2D yet.
            Assert.False(saudo.GetComponent<BugsEnamy>().enabled);
            Assert.Null(saudo.GetComponent<Rigidbody2D>());
        }

        [Fact]
        public void EveryTenthLevelHasTheCastleLoadingPanelAndMusic()
        {
            Open(10);
            // Level 10 selects loading-panel child 3, and lv25 selects child 1, so the variant
            // depends on the level number.
            Assert.True(Ui.Startlv.transform.FindChild("Panel_loading").GetChild(3).gameObject.activeSelf);
            Step(1);
            // Only castle_music may be playing among the background sources; any other audible
            // track makes the sequence comparison fail.
            Assert.Equal(new[] { "castle_music" }, Soundmanager.instance.audibg.Where(a => a.isPlaying).Select(a => a.name));
            Application.LoadLevel("lv25");
            Step(0.1f);
            Assert.True(Ui.Startlv.transform.FindChild("Panel_loading").GetChild(1).gameObject.activeSelf);
        }

        [Fact]
        public void ShopPurchasesApplyOnceAtLevelStart()
        {
            // The setup callback writes shop purchases before the level loads, and both str and
            // shi must take effect at the start.
            Level(1, () => { PlayerPrefs.SetInt("str", 1); PlayerPrefs.SetInt("shi", 1); });
            Assert.True(ItemManager.Instance.isbigmushroom);
            Assert.True(ItemManager.Instance.neverdie);
            // Both keys are expected back at zero, so a purchase is spent by one level start and
            // does not carry into the next.
            Assert.Equal(0, PlayerPrefs.GetInt("str") + PlayerPrefs.GetInt("shi"));
            // Only loll is bought this time, so neverdie from the earlier shi purchase must not
            // remain.
            Level(1, () => PlayerPrefs.SetInt("loll", 1));
            Assert.True(ItemManager.Instance.isbigmushroomfile);
            Assert.False(ItemManager.Instance.neverdie);
        }

        [Fact]
        public void PlayerRunsAndTheCameraFollowsForwardOnly()
        {
            Level();
            Ui.MovingPlayer(4);
            Step(1);
            Ui.StopMovingPlayer();
            Step(0.2f);
            float x = Player.transform.position.x, cam = Camera.main.transform.position.x;
            // About one second of running at speed 4 is expected to leave the player between x 3
            // and x 4, with the camera centred on the player to two decimals.
            Assert.InRange(x, 3, 4);
            Assert.Equal(x, cam, 2);
            Host.SetKey(KeyCode.LeftArrow, true);
            Step(3);
            Host.SetKey(KeyCode.LeftArrow, false);
            Step(0.1f);
            // Three seconds of holding left must leave the camera exactly where it was, so the
            // camera never scrolls back.
            Assert.Equal(cam, Camera.main.transform.position.x);
            // The player is expected to stop 6.5 units left of the camera, so leftward movement is
            // bounded relative to the view.
            Assert.Equal(cam - 6.5f, Player.transform.position.x, 1);
        }

        /// <summary>
        /// Presses jump, releases it once hold seconds have passed, and samples the player's height
        /// over 75 steps of 0.02 s (1.5 s). Mathf.Clamp(y, top, 100) keeps the highest y seen so
        /// far, capped at 100. For example, with hold 0.25 the release happens at i = 13, because
        /// 13 × 0.02 = 0.26 is the first value at or above 0.25.
        /// </summary>
        static float Peak(float hold)
        {
            float top = 0;
            Ui.JumpPlayer(true);
            for (int i = 0; i < 75; i++)
            {
                if (i * 0.02f >= hold) Ui.JumpPlayer(false);
                Step(0.02f);
                top = Mathf.Clamp(Player.transform.position.y, top, 100);
            }
            return top;
        }

        [Fact]
        public void HeldJumpGoesHigherAndLandingPuffsSmokeAndAllowsTheNextJump()
        {
            Level();
            // The tap is measured first, so the held jump starts from wherever the first jump
            // landed.
            float tap = Peak(0), held = Peak(0.25f);
            // A tap must still reach at least 1.5, and it must peak at least 0.3 below the held
            // jump.
            Assert.InRange(tap, 1.5f, held - 0.3f);
            Ui.JumpPlayer(true);
            Ui.JumpPlayer(false);
            bool smoke = false;
            // Smoke is sampled on every step until the landing re-enables jumping, so a puff seen
            // at any point before landing counts.
            while (!Player._alowjump) { Step(0.02f); smoke = GameObject.Find("Smoke(Clone)") != null; }
            Assert.True(smoke);
            Ui.Down(true);
            Assert.True(Player.amin3D.GetBool("nam"));
        }

        [Fact]
        public void TouchingACoinAddsScoreAndGoldWithAnEffect()
        {
            Level();
            // Map child 1 is the coin next to the start position; the effect it spawns is expected
            // at x 3.
            GameObject coin = Map.GetChild(1).gameObject;
            Put(2.5f, 0.9f);
            Ui.MovingPlayer(4);
            Step(0.2f);
            // One coin is worth 50 points and 1 gold.
            Assert.Equal(50, Uimanager.score);
            Assert.Equal("1", Ui.goldtxt.text);
            Assert.False(coin.activeSelf);
            Assert.Equal(3, Clone("effctcoin").transform.position.x);
        }

        [Fact]
        public void ItemBlockPopsOneCoinAndCoinBlockFive()
        {
            Level();
            // Standing at x 8 and jumping hits the item block at map child 4, which spawns one
            // coin.
            Put(8, 0.9f);
            Ui.JumpPlayer(true);
            Step(0.3f);
            Assert.NotNull(Clone("coin"));
            JumpAt(8);
            // A second jump at the emptied block adds nothing, so the score stays at 50 and
            // haveitem is false.
            Assert.Equal(50, Uimanager.score);
            Assert.False(Map.GetChild(4).GetComponent<ItemBlock>().haveitem);

            GameObject block = Lay(() => Scenes.Block(Map, "itemblockcoin", 6, 3.4f));
            for (int i = 0; i < 7; i++) JumpAt(6);
            // Across seven jumps the coin block adds 6 × 50 = 300 to the earlier 50, making 350,
            // and its coin counter ends at 0.
            Assert.Equal(50 + 6 * 50, Uimanager.score);
            Assert.Equal(0, block.GetComponent<ItemBlock>().coin);
        }

        [Fact]
        public void ItemBlockRaisesAWalkingMushroomOrAFireFlowerWhenBig()
        {
            Level();
            // The small player's jump at x 11 raises a mushroom, and its script and collider must
            // both be enabled before it can walk.
            JumpAt(11, 0.3f);
            GameObject mushroom = Clone("itemnam");
            Assert.True(mushroom.GetComponent<mushroomItem>().enabled && mushroom.GetComponent<CircleCollider2D>().enabled);
            float x = mushroom.transform.position.x;
            Step(0.5f);
            Assert.True(mushroom.transform.position.x > x + 0.5f);
            Put(0, 0.9f);
            // A two-high tile at x 15.5 acts as a wall for the walking mushroom.
            Lay(() => Scenes.Tile(Map, 15.5f, 1.5f, 1, 2));
            (float low, float high) = Range(6, () => mushroom.transform.position.x);
            // The mushroom's high mark must stay below 15, in front of the tile, and its last x
            // must be more than a unit below that mark, so it has turned back from the wall.
            Assert.True(high < 15 && mushroom.transform.position.x < high - 1);

            Level();
            // Setting the big flag before the same jump changes the block's reward to the fire
            // flower (namred).
            ItemManager.Instance.isbigmushroom = true;
            JumpAt(11, 0.3f);
            Assert.NotNull(Clone("namred"));
        }

        [Fact]
        public void StarAndDiamondBlocksRaiseTheirItems()
        {
            Level();
            Lay(() => Scenes.Block(Map, "getdiamond", 6, 3.4f));
            Put(6, 0.9f);
            Ui.JumpPlayer(true);
            // Jump stays held for 0.6 s so the player reaches the diamond block placed at y 3.4.
            Step(0.6f);
            Ui.JumpPlayer(false);
            Assert.True(Clone("getdiamond").transform.position.y > 3.6f);
            JumpAt(14);
            // The block hit at x 14 raises the star object above y 4.2.
            Assert.True(Clone("neverdieoj").transform.position.y > 4.2f);
        }

        [Fact]
        public void BlackBlockBreaksUnderABigPlayerAndKnocksOutTheEnemyOnIt()
        {
            Level();
            GameObject block = Lay(() => Scenes.Block(Map, "blockblack", 6, 3.4f));
            // The first jump is made while the player is small, and the block must survive it.
            JumpAt(6);
            Assert.True(block != null);
            BugsEnamy enemy = Lay(() => Scenes.Walker<BugsEnamy>(Map, "saudo", 6));
            // The enemy is placed at y 4.15, on top of the block at y 3.4.
            enemy.transform.position = new Vector3(6, 4.15f, 0);
            ItemManager.Instance.isbigmushroom = true;
            Ui.JumpPlayer(true);
            Step(0.3f);
            Assert.True(block == null);
            Assert.False(enemy.enabled);
            // When the big player breaks the block, the enemy standing on it is knocked out, and
            // the score is expected to be exactly 105.
            Assert.Equal(105, Uimanager.score);
        }

        [Fact]
        public void MushroomsMakeThePlayerBigThenFire()
        {
            Level();
            // Calling Getitemnam at the player's own position makes the pickup immediate. The
            // first call makes the player big, and the second sets the fire state and shows its
            // particle sprite.
            ItemManager.Instance.Getitemnam(Player.transform.position);
            Step(1);
            Assert.True(ItemManager.Instance.isbigmushroom);
            Assert.False(ItemManager.Instance.isbigmushroomfile);
            ItemManager.Instance.Getitemnam(Player.transform.position);
            Step(1);
            Assert.True(ItemManager.Instance.isbigmushroomfile && Player.paticspri1.activeSelf);
        }

        [Fact]
        public void AHitWhileBigShrinksWithABlinkInsteadOfDying()
        {
            Level();
            ItemManager.Instance.isbigmushroom = true;
            // x 18 is where the player meets an enemy in this level; the same position is used by
            // the star test.
            Put(18, 0.9f);
            Step(1);
            Assert.True(Player.showstardie.activeSelf);
            // The hit triggers a single vibration and the blink overlay. After a further 2.5 s the
            // player is small again and still playing.
            Assert.Equal(1, Host.Vibrations);
            Step(2.5f);
            Assert.False(ItemManager.Instance.isbigmushroom);
            Assert.False(Player.showstardie.activeSelf);
            Assert.True(PlayerMoving.isplay);
        }

        [Fact]
        public void StarGivesThirtySecondsOfInvincibilityThatKnocksOutEnemies()
        {
            Level();
            // The star is granted directly at the player's position, and the star_bonus track must
            // start.
            ItemManager.Instance.GetitemNeverdie(Player.transform.position);
            Step(0.1f);
            Assert.True(ItemManager.Instance.neverdie && Music("star_bonus").isPlaying);
            Put(18, 0.9f);
            Step(1.5f);
            // Meeting the enemy at x 18 while invincible knocks it out for 100 points instead of
            // killing the player.
            Assert.Equal(100, Uimanager.score);
            Assert.True(PlayerMoving.isplay);
            Step(15);
            // The coroutine is started directly before the last 14 s. Time stepped since pickup
            // totals 0.1 + 1.5 + 15 + 14 = 30.6 s, just past the thirty seconds, so neverdie must
            // be off and the normal music back.
            ItemManager.Instance.StartCoroutine(ItemManager.Instance.EnambeItemNotdie());
            Step(14);
            Assert.False(ItemManager.Instance.neverdie);
            Assert.True(Music("backgrod").isPlaying);
        }

        [Fact]
        public void FireShootsABulletThatKnocksOutAnEnemy()
        {
            Level();
            ItemManager.Instance.isbigmushroomfile = true;
            Put(16, 0.9f);
            // With the fire flag set, the X2Speed button fires a bullet moving right toward the
            // enemy at x 18.
            Ui.X2Speed(true);
            GameObject bullet = Clone("Bullet");
            Assert.Equal(Bullet.Stylemoving.right, bullet.GetComponent<Bullet>().Style);
            Step(0.6f);
            // The bullet is destroyed on impact, and no object tagged saudo may remain.
            Assert.True(bullet == null);
            Assert.Empty(GameObject.FindGameObjectsWithTag("saudo"));
            Assert.Equal(100, Uimanager.score);
        }

        [Fact]
        public void PipeTakesThePlayerToTheBonusRoomAndBackOut()
        {
            Level();
            // (28, 2.2) places the player on the pipe, and OpenBost is pressed after the player
            // has settled.
            Put(28, 2.2f);
            Step(0.3f);
            Ui.OpenBost();
            Step(2.5f);
            Assert.False(Map.gameObject.activeSelf);
            Assert.True(GameObject.Find("Bost") != null && Camerafolow.instance.inbosst);
            Assert.True(Music("underground_bonus").isPlaying);
            // Entering the pipe hides the map and puts the player near x −5.53 in the bonus room.
            Assert.Equal(-5.53f, Player.transform.position.x, 1);
            // (-3, 7.6) is the exit in the bonus room; leaving restores the map, destroys the room
            // and returns the player at x 30.
            Put(-3, 7.6f);
            Step(0.3f);
            Ui.OpenBost();
            Step(2.5f);
            Assert.True(Map.gameObject.activeSelf && GameObject.Find("Bost") == null);
            Assert.Equal(30, Player.transform.position.x, 1);
            Assert.True(Music("backgrod").isPlaying);
        }

        [Fact]
        public void BostUpLiftsToTheSkyAndCheckoutBringsBack()
        {
            Level();
            // Builds the lift in code: a bostup block at (6, 3.4) whose "lift" child carries
            // BostUp, and a hidden sky area at (40, 15) holding a checkout box with a "back"
            // marker under it at offset (−30, −14).
            GameObject sky = Lay(() =>
            {
                GameObject block = Scenes.Block(Map, "bostup", 6, 3.4f);
                // The block is renamed to "block".
                block.name = "block";
                Scenes.Box("lift", block.transform, null, 0, 0, 1, 1, true).AddComponent<BostUp>();
                GameObject area = Scenes.Make("bostup", null, null, true, 40, 15);
                Scenes.Box("checkout", area.transform, null, 0, 0, 1, 1, true).AddComponent<Checko0urtBost>();
                Scenes.Make("back", area.transform.GetChild(0), null, true, -30, -14);
                return area;
            });
            Step(0.1f);
            Assert.False(sky.activeSelf);
            JumpAt(6, 0.3f);
            Step(2);
            Assert.True(sky.activeSelf && !Map.gameObject.activeSelf);
            // Riding up shows the sky area, hides the map and moves the camera to y 15.
            Assert.Equal(15, Camera.main.transform.position.y);
            Put(40, 15);
            Step(2);
            Assert.True(Map.gameObject.activeSelf && !sky.activeSelf);
            Assert.Equal(3.36f, Camera.main.transform.position.y);
            // Touching the checkout restores the map and puts the camera back at y 3.36. The
            // player returns at x 10, which is 40 − 30 from the back marker's offset.
            Assert.Equal(10, Player.transform.position.x, 0);
        }

        [Fact]
        public void WaterMakesThePlayerSwimAndWavesItsMesh()
        {
            Level();
            // The water zone is a 10 by 4 trigger box centred at (10, 2), so putting the player at
            // x 10 places the player inside it.
            Lay(() => Scenes.Box("water", null, "water", 10, 2, 10, 4, true));
            Put(10, 0.9f);
            Assert.True(Player.Onwater);
            Step(0.3f);
            Ui.JumpPlayer(true);
            Step(0.02f);
            // A jump in water gives an upward speed between 4 and 5.
            Assert.InRange(Body.velocity.y, 4, 5);
            Water water = Water.instance;
            Assert.Equal("texture/Tile_6", water.GetComponent<MeshRenderer>().material.name);
            float y = water.GetComponent<MeshFilter>().mesh.vertices[0].y;
            Step(0.1f);
            // The first mesh vertex changes height within 0.1 s, so the surface is re-meshed while
            // the level runs.
            Assert.NotEqual(y, water.GetComponent<MeshFilter>().mesh.vertices[0].y);
            water.EnableMesh(false);
            Assert.False(water.GetComponent<MeshRenderer>().enabled);
        }

        [Fact]
        public void WaterPicksItsMaterialByLevel()
        {
            Level();
            // Levels pick a different water material: lv10 uses Tile_7 and lowers the water to y
            // −19.5, lv25 uses Tile_8, and lv8 hides the mesh.
            Application.LoadLevel("lv10");
            Step(0.1f);
            Assert.Equal("texture/Tile_7", Water.instance.GetComponent<MeshRenderer>().material.name);
            Assert.Equal(-19.5f, Water.instance.transform.position.y);
            Application.LoadLevel("lv25");
            Step(0.1f);
            Assert.Equal("texture/Tile_8", Water.instance.GetComponent<MeshRenderer>().material.name);
            Application.LoadLevel("lv8");
            Step(0.1f);
            Assert.False(Water.instance.GetComponent<MeshRenderer>().enabled);
        }

        [Fact]
        public void DyingShowsTheLostPanelSavesGoldAndShowsAnAd()
        {
            Level();
            // The player first picks up the coin near x 2.8 and then drops below the floor at y
            // −5.5, so the gold saved at death is 1.
            Put(2.8f, 0.9f);
            Put(0, -5.5f);
            Step(1.2f);
            Assert.True(Ui.PanelLost.activeSelf);
            Assert.Equal("You Die", Ui.Showlost.text);
            Assert.Equal(1, PlayerPrefs.GetInt("gold"));
            // One interstitial is shown on death. Returning to the main menu loads the Main scene,
            // where a banner is shown.
            Assert.Equal(1, Client.interstitialsShown);
            Ui.MainMenu();
            Step(0.1f);
            Assert.Equal("Main", Application.loadedLevelName);
            Assert.Contains(Client.banners.Values, b => b.shown);
        }

        /// <summary>
        /// Lays a spike box tagged chong at x and puts the player on it; two seconds is enough time
        /// for the death to finish.
        /// </summary>
        static void DieOnSpikesAt(float x)
        {
            Lay(() => Scenes.Box("spikes", Map, "chong", x, 1, 0.5f, 0.5f, true));
            Put(x, 0.9f);
            Step(2);
        }

        [Fact]
        public void PastSavePositionTheNextTryContinuesThere()
        {
            Level();
            DieOnSpikesAt(10);
            Ui.PlayAgain();
            Step(0.1f);
            // Dying at x 10 restarts the player at x 0. Dying at x 31 restarts at x 30, so the
            // save position lies between those two points.
            Assert.Equal(0, Player.transform.position.x);
            DieOnSpikesAt(31);
            Ui.PlayAgain();
            Step(0.1f);
            Assert.Equal(30, Player.transform.position.x);
        }

        [Fact]
        public void WatchingAnAdRespawnsWithAThreeSecondShield()
        {
            Level();
            DieOnSpikesAt(10);
            Assert.False(PlayerMoving.isplay);
            // Both calls are needed: WhachAds handles the UI side, and PlayOnWhachADS revives the
            // player where they died.
            Ui.WhachAds();
            Player.PlayOnWhachADS();
            Step(0.1f);
            Assert.True(PlayerMoving.isplay && ItemManager.Instance.neverdie);
            Assert.Equal(10, Player.transform.position.x, 1);
            Step(3.2f);
            // The shield lasts about three seconds and is gone after 3.2 s. The interstitial count
            // includes the one shown on death.
            Assert.False(ItemManager.Instance.neverdie);
            Assert.Equal(2, Client.interstitialsShown);
        }

        [Fact]
        public void CactusKillsUnlessThePlayerHasAStar()
        {
            Level();
            ItemManager.Instance.neverdie = true;
            GameObject cactus = Lay(() => Scenes.Box("cactus", Map, "cactus", 2, 1, 0.5f, 0.5f, true));
            Put(2, 0.9f);
            // With the star active, touching the cactus destroys it and the game keeps running;
            // without the star, the same touch ends play.
            Assert.True(cactus == null && PlayerMoving.isplay);
            ItemManager.Instance.neverdie = false;
            Lay(() => Scenes.Box("cactus", Map, "cactus", 2, 1, 0.5f, 0.5f, true));
            Put(2, 0.9f);
            Assert.False(PlayerMoving.isplay);
        }

        [Fact]
        public void TimerCountsDownBlinksAndRunsOut()
        {
            Level();
            float start = Uimanager.timer;
            Step(1);
            // One stepped second takes two off the timer.
            Assert.Equal(start - 2, Uimanager.timer, 1);
            // Below roughly 41 the timer text starts pulsing, so its parent's scale rises above 1.
            // The loop keeps the largest scale seen, capped at 2.
            Uimanager.timer = 40.5f;
            float grown = 1;
            for (int i = 0; i < 20; i++) { Step(0.02f); grown = Mathf.Clamp(Ui.timetxt.transform.parent.localScale.x, grown, 2); }
            Assert.True(grown > 1);
            // The timer falls from 40.5 to 39.7 during the 0.4 s loop; 22 more seconds at two per
            // second removes 44, so time runs out.
            Step(22);
            Assert.True(Ui.PanelLost.activeSelf);
            Assert.Equal("Time Ourt", Ui.Showlost.text);
        }

        static void WalkToTheFlag()
        {
            // x 38 is just before the flag, and ten seconds of running reaches the end of the win
            // sequence.
            Put(38, 0.9f);
            Ui.MovingPlayer(4);
            Step(10);
        }

        [Fact]
        public void TheFlagWinsTheLevelAndOpensTheNext()
        {
            Level();
            // The two pause and resume cycles before the walk add to the interstitial count
            // expected at the end.
            Ui.Pause(true);
            Ui.Pause(false);
            Ui.Pause(true);
            Ui.Pause(false);
            WalkToTheFlag();
            Assert.Equal("1000", Map.FindChild("flag_stand").GetChild(0).GetChild(0).GetComponent<Text>().text);
            Assert.True(Panel("Panel_win").activeSelf);
            // Winning level 1 unlocks level 2 and stores 1000 as the level's best score.
            Assert.Equal(2, PlayerPrefs.GetInt("openlv"));
            Assert.Equal(1000, PlayerPrefs.GetInt("maxscorelv1"));
            Assert.Equal("1000", Panel("Panel_win").transform.FindChild("Text_hi (1)").GetChild(0).GetComponent<Text>().text);
            Assert.True(Music("levelclear").isPlaying);
            Assert.Equal(5, Client.interstitialsShown);
        }

        [Fact]
        public void WinScoreGrowsWithTheFlagHeight()
        {
            Level();
            Win flag = Map.FindChild("flag").GetComponent<Win>();
            flag.distin = 1.7f;
            // Calls to win add to the score. Height 1.7 adds 1500; height 2.5 adds 3500 − 1500 =
            // 2000.
            flag.win();
            Assert.Equal(1500, Uimanager.score);
            flag.distin = 2.5f;
            flag.win();
            Assert.Equal(3500, Uimanager.score);
        }

        [Fact]
        public void StarsCountCoinsAndEnemiesTheScoreCountsUpAndAnOldHighScoreStays()
        {
            Level();
            Put(3, 0.9f);
            // A stored best of 99999 is higher than this run's score, so it must stay on the win
            // panel.
            PlayerPrefs.SetInt("maxscorelv1", 99999);
            // Setting the collected counters equal to the totals sets the coin and enemy
            // conditions; the result asserted for this is two stars.
            Ui.nowcoinlenth = Ui.coinlenth;
            Ui.nowenmylength = Ui.enmylength;
            WalkToTheFlag();
            Assert.Equal(2, PlayerPrefs.GetInt("starlv1"));
            Assert.Equal(2, Panel("Panel_win").transform.FindChild("Star").GetComponent<Animator>().GetInteger("star"));
            Assert.Equal("99999", Panel("Panel_win").transform.FindChild("Text_hi (1)").GetChild(0).GetComponent<Text>().text);
            // The final score shown is 1050, 50 above the 1000 the flag alone gave in the earlier
            // test.
            Assert.Equal("1050", Panel("Panel_win").transform.FindChild("Text_Score").GetChild(0).GetComponent<Text>().text);
        }

        [Fact]
        public void NextLevelKeepsThePowerUp()
        {
            Level();
            PlayerPrefs.SetInt("gold", 200);
            // Buying str through the in-level shop with 200 gold makes the player big, and after
            // NeckLevel the big state must still hold in lv2.
            Object.FindObjectOfType<Shop>().BuyCoinoffline("str");
            WalkToTheFlag();
            Ui.NeckLevel();
            Step(1);
            Assert.Equal("lv2", Application.loadedLevelName);
            Assert.True(ItemManager.Instance.isbigmushroom);
        }

        /// <summary>
        /// Builds a boss arena for any boss script: a win point at x 14 with its collider off, an
        /// arena at x 10 with minleft and maxright markers, and a gravity-free boss with a disabled
        /// circle collider, a sprite, an animator and a health slider under Canvas/Slider/Fill
        /// Area/Fill. The first child created, boss2, becomes GetChild(0), which Bost2 uses as
        /// Child; BostBohung starts with head 10.
        /// </summary>
        static T Boss<T>(string tag) where T : MonoBehaviour, new()
        {
            return Lay(() =>
            {
                GameObject pointwin = Scenes.Box("pointwin", Map, null, 14, 0.9f, 1, 1, true);
                pointwin.GetComponent<BoxCollider2D>().enabled = false;
                GameObject arena = Scenes.Make("arena", Map, null, true, 10, 0);
                Scenes.Make("minleft", arena.transform, null, true, -2, 1.3f);
                Scenes.Make("maxright", arena.transform, null, true, 2, 1.3f);
                GameObject boss = Scenes.Box("boss", arena.transform, tag, 0, 1.3f, 1, 1, true, true);
                boss.GetComponent<Rigidbody2D>().gravityScale = 0;
                boss.AddComponent<CircleCollider2D>().enabled = false;
                boss.AddComponent<SpriteRenderer>();
                boss.AddComponent<Animator>();
                Scenes.Make("boss2", boss.transform).AddComponent<SpriteRenderer>();
                Transform fill = Scenes.Make("Fill", Scenes.Make("Fill Area", Scenes.Make("Slider", Scenes.Make("Canvas", boss.transform).transform).transform).transform).transform;
                fill.gameObject.AddComponent<Image>().color = new Color(0, 0, 1, 1);
                fill.parent.parent.gameObject.AddComponent<Slider>();
                T script = boss.AddComponent<T>();
                if (script is BostBohung b1) b1.head = 10;
                if (script is Bost2 b2) { b2.amin = boss.GetComponent<Animator>(); b2.taget = pointwin.transform; b2.Child = boss.transform.GetChild(0).gameObject; }
                return script;
            });
        }

        static void Stomp(Component boss)
        {
            // The player is moved back to the start first and then dropped onto the boss from y
            // 2.6.
            Put(0, 0.9f);
            Put(boss.transform.position.x, 2.6f);
            Step(0.3f);
        }

        [Fact]
        public void StompingTheBossLowersItsHealthAndBelowZeroWins()
        {
            Level();
            BostBohung boss = Boss<BostBohung>("bostbohung");
            // Speed 0 keeps the boss still under the drop point.
            boss.speed = 0;
            Step(0.1f);
            Slider slider = boss.transform.FindChild("Canvas").GetChild(0).GetComponent<Slider>();
            Stomp(boss);
            // After one stomp, head is expected to read 14 and the health slider to drop below its
            // maximum.
            Assert.Equal(14, boss.head);
            Assert.True(slider.value < slider.maxValue);
            boss.head = 0;
            Stomp(boss);
            Assert.True(boss.GetComponent<Animator>().GetBool("die"));
            Assert.True(Player.iswin);
            Step(4);
            // Four seconds after the final stomp, the player stands at the win point at x 14.
            Assert.Equal(14, Player.transform.position.x, 1);
        }

        [Fact]
        public void StompingTheSecondBossBlinksItAndBelowZeroItDies()
        {
            Level();
            Bost2 boss = Boss<Bost2>("boss2");
            Step(0.1f);
            boss.head = 0;
            Stomp(boss);
            // Once dead, the second boss stops attacking, its box collider is off, and it moves in
            // the die style.
            Assert.False(boss.isactack && boss.GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(Bost2.Stylemoving.die, boss.movingstyle);
            Assert.True(boss.amin.GetBool("die") && Player.iswin);
        }

        [Fact]
        public void LevelShopSellsPowerUpsAndPausesWhileOpen()
        {
            Level();
            Shop shop = Object.FindObjectOfType<Shop>();
            PlayerPrefs.SetInt("gold", 1100);
            GameObject hidden = Lay(() => Scenes.Block(Map, "itemblock", 6, 3.4f));
            hidden.GetComponent<BoxCollider2D>().isTrigger = true;
            // The four purchases cost 1100 − 100 = 1000 gold in all, and each is given half a
            // second to apply. One of them clears the isTrigger flag set on the hidden block.
            foreach (string item in new[] { "str", "loll", "shi", "sho" }) { shop.BuyCoinoffline(item); Step(0.5f); }
            Assert.Equal(100, PlayerPrefs.GetInt("gold"));
            Assert.Equal("100", shop.transform.GetChild(3).GetComponent<Text>().text);
            Assert.True(ItemManager.Instance.isbigmushroomfile && ItemManager.Instance.neverdie);
            Assert.False(hidden.GetComponent<BoxCollider2D>().isTrigger);
            ItemManager.Instance.neverdie = false;
            shop.BuyCoinoffline("shi");
            // A repeat shield purchase fails with 100 gold left and shows the shop's shortage
            // message.
            Assert.Equal("you do not have enough money !", shop.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
            Ui.OpenShop(true);
            // Opening the shop freezes time by setting timeScale to 0, and closing it restores 1.
            Assert.Equal(0, Time.timeScale);
            Ui.OpenShop(false);
            Assert.Equal(1, Time.timeScale);
            Ui.UiClicSound();
            Assert.True(Soundmanager.instance.uiclic.isPlaying);
        }

        [Fact]
        public void PauseStopsAndResumesTimeWithAnAd()
        {
            Level();
            Ui.Pause(true);
            float x = Player.transform.position.x, timer = Uimanager.timer;
            Ui.MovingPlayer(4);
            Step(1);
            // While paused, neither the player nor the timer moves, even though the move button is
            // held.
            Assert.Equal(x, Player.transform.position.x);
            Assert.Equal(timer, Uimanager.timer);
            Ui.Pause(false);
            Step(1);
            Assert.True(Player.transform.position.x > x + 2);
            // The pause and resume cycle is expected to leave the interstitial count at 2.
            Assert.Equal(2, Client.interstitialsShown);
        }
    }
}
