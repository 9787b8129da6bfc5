using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class EffectTests
    {
        [Fact]
        public void KillAllRemovesWhatFallsInButThePlayer()
        {
            Level();
            Lay(() => Scenes.Box("pit", null, null, 70, -3, 10, 1, true).AddComponent<KillALL>());
            GameObject stone = Lay(() => Scenes.Box("stone", null, "stone", 70, 0, 0.5f, 0.5f, false, true));
            Put(71, 0);
            Step(1);
            Assert.True(stone == null);
            Assert.True(Player != null);
        }

        [Fact]
        public void SmokeRisesFadesAndGoes()
        {
            Level();
            GameObject puff = Object.Instantiate(Playercheck.instance.showsmokejump, new Vector3(2, 2, 0), Quaternion.identity);
            Step(0.5f);
            Assert.True(puff.activeSelf && puff.transform.position.y > 2.1f);
            Assert.InRange(puff.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
            Step(0.6f);
            Assert.False(puff.activeSelf);
        }

        [Fact]
        public void SpawnersMakeTheirCopies()
        {
            Level();
            Showcoin fountain = Lay(() => Scenes.Make("fountain", null, null, true, 5, 5).AddComponent<Showcoin>());
            fountain.fct = Scenes.Prefab("drop");
            fountain.timedelay = 0.5f;
            fountain.isshow = true;
            Createtuket maker = Lay(() =>
            {
                Scenes.Make("dm", null, "dm", true, 1, 1);
                Scenes.Make("dm", null, "dm", true, 2, 1);
                Createtuket c = Scenes.Make("maker").AddComponent<Createtuket>();
                c.instance = Scenes.Prefab("ticket");
                return c;
            });
            Step(1.1f);
            Assert.Equal(new[] { 4.5f, 4.5f }, GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "drop(Clone)").Select(g => g.transform.position.y));
            Assert.Equal(new[] { 1f, 2f }, GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "ticket(Clone)").Select(g => g.transform.position.x));
        }

        [Fact]
        public void SmallHelpersShowFollowAndRemove()
        {
            Level();
            GameObject coin = Lay(() => Scenes.Coin(null, 5, 5));
            coin.GetComponent<Animator>().enabled = false;
            Lay(() => Scenes.Box("waker", null, null, 5, 5, 1, 1, true, true).AddComponent<ShowEnamy>()).GetComponent<Rigidbody2D>().gravityScale = 0;
            GameObject secret = Scenes.Make("secret", null, null, false);
            Lay(() => Scenes.Box("showco", null, null, 3, 1, 1, 1, true).AddComponent<showco>()).show = secret;
            BumBom bomb = Lay(() => Scenes.Make("bomb").AddComponent<BumBom>());
            Put(3, 0.9f);
            Assert.True(coin.GetComponent<Animator>().enabled && secret.activeSelf);
            Assert.Equal(Player.transform.position, Getitem.instance.transform.position);
            Getitem.instance.offatip();
            Assert.False(Getitem.instance.GetComponent<SpriteRenderer>().enabled);
            bomb.Destroids();
            Step(0.02f);
            Assert.True(bomb == null);
        }

        [Fact]
        public void CoinEffectPoolReusesItsTenSlotsAndHidesEach()
        {
            Level();
            for (int i = 0; i < 11; i++) ItemManager.Instance.Effctcoin(new Vector2(i, 9));
            GameObject[] shown = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "effctcoin(Clone)").ToArray();
            Assert.Equal(10, shown.Length);
            Assert.Contains(shown, g => g.transform.position.x == 10);
            Step(1);
            Assert.Null(GameObject.Find("effctcoin(Clone)"));
        }

        [Fact]
        public void EditorGridSnapsToTheSpriteSizeAndTilesKeepTheirY()
        {
            Host.Reset();
            GameObject box = null, tile = null, title = null;
            Host.Lay(() =>
            {
                box = Scenes.Make("box", null, null, true, 1.3f, 0.8f);
                tile = Scenes.Make("tile", null, "tile", true, 1.3f, 0.8f);
                title = Scenes.Make("title", null, null, true, 1, 1);
                foreach (GameObject g in new[] { box, tile })
                {
                    g.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                    g.AddComponent<SpriteRenderer>();
                    g.AddComponent<EditorGrid>();
                }
                title.AddComponent<Title1>();
            });
            Host.Step(0.02f);
            Assert.Equal(new Vector3(1.5f, 1, 0), box.transform.position);
            Assert.Equal(new Vector3(1.5f, 0.8f, 0), tile.transform.position);
            Assert.Equal(new Vector3(1.28f, 1.28f, 0), title.transform.position);
        }

        [Fact]
        public void ScreenshotsAreNumberedPngsOneAFrame()
        {
            Host.Reset();
            string folder = Path.Combine(Path.GetTempPath(), "shots" + System.Guid.NewGuid().ToString("N"));
            Host.Lay(() => Scenes.Make("camera").AddComponent<ExampleClass>().folder = folder);
            Host.Step(0.06f);
            Assert.Equal(25, Time.captureFramerate);
            Assert.Equal(new[] { "0001 shot.png", "0002 shot.png", "0003 shot.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(0x89, File.ReadAllBytes(Path.Combine(folder, "0001 shot.png"))[0]);
            Directory.Delete(folder, true);
        }
    }
}
