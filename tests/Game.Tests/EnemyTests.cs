using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class EnemyTests
    {
        static T Enemy<T>(string tag, float x, float y, bool body = true) where T : MonoBehaviour, new()
        {
            return Lay(() =>
            {
                GameObject enemy = Scenes.Box(tag, Map, tag, x, y, 0.5f, 0.5f, false, body);
                enemy.AddComponent<CircleCollider2D>().radius = 0.25f;
                enemy.AddComponent<Animator>();
                enemy.AddComponent<AudioSource>();
                return enemy.AddComponent<T>();
            });
        }

        [Fact]
        public void StompingASaudoScoresAndBounces()
        {
            Level();
            BugsEnamy saudo = GameObject.FindGameObjectsWithTag("saudo")[0].GetComponent<BugsEnamy>();
            Put(saudo.transform.position.x - 0.2f, 2.2f);
            for (int i = 0; i < 30 && Uimanager.score == 0; i++) Step(0.02f);
            Assert.Equal(100, Uimanager.score);
            Assert.True(Body.velocity.y > 3);
            Assert.False(saudo.ismuving);
            Assert.True(saudo.GetComponent<Animator>().GetBool("diie"));
        }

        [Fact]
        public void TouchingAnEnemyFromTheSideKillsASmallPlayer()
        {
            Level();
            Put(18, 0.9f);
            Step(4);
            Assert.False(PlayerMoving.isplay);
            Assert.True(Ui.PanelLost.activeSelf);
            Assert.Equal("You Die", Ui.Showlost.text);
        }

        [Fact]
        public void SnailGoesFromWalkingToShellToSlidingShell()
        {
            Level();
            SnailEnamy snail = GameObject.FindGameObjectsWithTag("snail")[0].GetComponent<SnailEnamy>();
            Put(snail.transform.position.x - 0.2f, 2.2f);
            Step(0.4f);
            Assert.Equal(1, snail.CheckStyle());
            Assert.True(snail.GetComponent<Animator>().GetBool("issnail"));
            float x = snail.transform.position.x;
            Step(0.5f);
            Assert.Equal(x, snail.transform.position.x);
            Put(x - 0.4f, 0.9f);
            Step(0.1f);
            Assert.Equal(2, snail.CheckStyle());
            Assert.Equal(200, Uimanager.score);
            Step(0.3f);
            Assert.True(snail.transform.position.x > x + 0.5f);
            snail.Die();
            Assert.Equal(1, snail.CheckStyle());
        }

        [Fact]
        public void StompingAFrogOrABirdScores()
        {
            Level();
            FlogEnamy frog = Enemy<FlogEnamy>("frog", 6, 0.9f);
            Bird bird = Enemy<Bird>("bird", 9, 1.2f, false);
            Put(6, 2.2f);
            Step(0.4f);
            Assert.False(frog.enabled);
            Assert.True(frog.GetComponent<Animator>().GetBool("die"));
            Put(9, 2.6f);
            Step(0.3f);
            Assert.False(bird.enabled);
            Assert.NotNull(bird.GetComponent<Rigidbody2D>());
            Assert.Equal(200, Uimanager.score);
        }

        [Fact]
        public void FrogJumpsTowardThePlayer()
        {
            Level();
            FlogEnamy frog = Enemy<FlogEnamy>("frog", 4, 0.9f);
            frog.jumpx = 2;
            frog.jumpy = 5;
            Step(3.3f);
            Assert.True(frog.transform.position.x < 4);
        }

        [Fact]
        public void SpiderMovesBetweenItsMarkers()
        {
            Level();
            Spider spider = Lay(() =>
            {
                Transform web = Scenes.Make("web", Map, null, true, 6, 3).transform;
                Scenes.Make("min", web, null, true, 0, -1);
                Scenes.Make("max", web, null, true, 0, 1);
                return Scenes.Make("spider", web).AddComponent<Spider>();
            });
            spider.speed = 2;
            Step(7);
            (float low, float high) = Range(2.2f, () => spider.transform.position.y);
            Assert.Equal(2, low, 2);
            Assert.Equal(4, high, 2);
        }

        [Fact]
        public void CrabTurnsWhereItsGroundEnds()
        {
            Level();
            Crab crab = Lay(() =>
            {
                GameObject c = Scenes.Make("crab", Map, "crab", true, 49.5f, 0.9f);
                Crab script = c.AddComponent<Crab>();
                script.st = Scenes.Make("st", c.transform).transform;
                script.en = Scenes.Make("en", c.transform, null, true, 0, -1).transform;
                return script;
            });
            crab.speed = 1;
            Step(0.3f);
            Assert.Equal(1, crab.transform.localScale.x);
            (float low, float high) = Range(0.6f, () => crab.transform.localScale.x);
            Assert.Equal(-1, low);
        }

        [Fact]
        public void DaulauDropsItsStoneWhichBecomesATile()
        {
            Level();
            GameObject stone = null;
            GameObject trap = Lay(() =>
            {
                GameObject t = Scenes.Box("daulau", Map, null, 6, 2, 1, 4, true);
                t.AddComponent<Daulau>();
                stone = Scenes.Box("stone", t.transform, null, 0, 1.5f, 1, 1, true);
                stone.AddComponent<Animator>();
                stone.AddComponent<AudioSource>();
                stone.AddComponent<Daulau>();
                return t;
            });
            Put(6, 0.9f);
            Assert.False(trap.GetComponent<BoxCollider2D>().enabled);
            Step(0.5f);
            Assert.Equal("tile", stone.tag);
            Assert.False(stone.GetComponent<BoxCollider2D>().isTrigger);
            Assert.True(stone.GetComponent<Animator>().GetBool("down") && stone.GetComponent<AudioSource>().isPlaying);
            Assert.Null(stone.GetComponent<Rigidbody2D>());
        }

        [Fact]
        public void CannonFiresABallThatFliesLeft()
        {
            Level();
            Cannon cannon = Lay(() =>
            {
                GameObject c = Scenes.Make("cannon", Map, null, true, 12, 1.5f);
                c.AddComponent<Animator>();
                c.AddComponent<AudioSource>();
                Scenes.Make("flash", c.transform, null, false);
                Cannon script = c.AddComponent<Cannon>();
                script.bullet = Scenes.Prefab("ball", "cannon");
                script.bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
                script.bullet.AddComponent<CircleCollider2D>().isTrigger = true;
                return script;
            });
            Step(0.1f);
            cannon.GetBuleet();
            Step(0.5f);
            Transform ball = cannon.transform.GetChild(1);
            Assert.Equal(9, ball.position.x, 1);
            Assert.True(cannon.GetComponent<AudioSource>().isPlaying && cannon.transform.GetChild(0).gameObject.activeSelf);
            Step(4);
            Assert.Equal(1, cannon.GetComponent<Animator>().GetInteger("ban"));
        }

        [Fact]
        public void SwimmersAndFlyersMoveAsTheirScriptsSay()
        {
            Level();
            Fish fish = Enemy<Fish>("fish", 12, 3, false);
            Bird bird = Enemy<Bird>("bird", 14, 3, false);
            bird.maxup = 1;
            bird.mindown = 1;
            bird.speed = 2;
            CastleFireball ball = Lay(() =>
            {
                Transform parent = Scenes.Make("fire", Map, null, true, 16, 3).transform;
                Scenes.Make("min", parent, null, true, -1, 0);
                Scenes.Make("max", parent, null, true, 1, 0);
                return Scenes.Make("ball", parent, "chong").AddComponent<CastleFireball>();
            });
            ball.speed = 2;
            (float low, float high) = Range(3, () => bird.transform.position.y);
            Assert.Equal(6, fish.transform.position.x, 1);
            Assert.True(low < 2.5f && high > 3.5f);
            Assert.Equal(0.5f, ball.transform.localScale.y * ball.transform.localScale.y * 2, 2);
            Assert.InRange(ball.transform.position.x, 15, 17);
        }

        [Fact]
        public void DragonPatrolsAndDropsBombs()
        {
            Level();
            Dragon dragon = Lay(() =>
            {
                Transform sky = Scenes.Make("sky", Map, null, true, 12, 4).transform;
                Scenes.Make("minleft", sky, null, true, -2, 0);
                Scenes.Make("maxright", sky, null, true, 2, 0);
                GameObject d = Scenes.Make("dragon", sky, "bird");
                d.AddComponent<Animator>();
                d.AddComponent<AudioSource>();
                Dragon script = d.AddComponent<Dragon>();
                script.bom = Scenes.Prefab("bom");
                script.bom.AddComponent<Rigidbody2D>();
                return script;
            });
            dragon.speed = 1;
            Step(9.5f);
            Assert.NotNull(GameObject.Find("bom(Clone)"));
            Assert.InRange(dragon.transform.position.x, 10, 14);
        }

        [Fact]
        public void JellyfishRisesWhenThePlayerComesAndOctopusHopsTowardHim()
        {
            Level();
            Jellyfish jelly = Lay(() =>
            {
                GameObject j = Scenes.Box("jelly", Map, null, 6, 1, 1, 1, true);
                j.AddComponent<AudioSource>();
                Jellyfish script = j.AddComponent<Jellyfish>();
                script.taget = Scenes.Make("body", j.transform);
                script.max = Scenes.Make("max", j.transform, null, true, 0, 2).transform;
                script.min = Scenes.Make("min", j.transform).transform;
                script.timeup = 4;
                script.timedown = 4;
                return script;
            });
            Octopus octopus = Enemy<Octopus>("octopus", 10, 3, true);
            Lay(() => Scenes.Make("legs", octopus.transform).AddComponent<Animator>());
            octopus.enabled = false;
            octopus.enabled = true;
            Put(6, 0.9f);
            Step(0.5f);
            Assert.Equal(3, jelly.taget.transform.position.y, 1);
            Assert.True(octopus.transform.position.x < 10 && octopus.transform.localScale.x == 1);
        }

        [Fact]
        public void HedgehogWalksAndTurnsWhereItsGroundEnds()
        {
            Level();
            Hedgehog hog = Lay(() =>
            {
                GameObject h = Scenes.Box("hedgehog", Map, "hedgehog", 49, 0.9f, 0.5f, 0.5f, false, true);
                h.AddComponent<CircleCollider2D>().radius = 0.25f;
                h.AddComponent<BugsEnamy>().enabled = false;
                Hedgehog script = h.AddComponent<Hedgehog>();
                script.taget = Scenes.Make("ahead", h.transform, null, true, 0.5f, -0.7f).transform;
                return script;
            });
            hog.speed = 2;
            hog.ismuving = true;
            Step(0.3f);
            Assert.True(hog.transform.position.x > 49.4f);
            (float low, float high) = Range(0.5f, () => hog.transform.localScale.x);
            Assert.Equal(-1, low);
            float y = hog.transform.position.y;
            Lay(() => Scenes.Box("block", Map, "blockkillenamy", hog.transform.position.x, y, 1, 1, true));
            (low, high) = Range(0.3f, () => hog.transform.position.y);
            Assert.True(high > y + 0.5f);
        }

        [Fact]
        public void CactusHidesAndComesBack()
        {
            Level();
            Cactus cactus = Lay(() =>
            {
                GameObject c = Scenes.Make("cactus", Map, null, true, 6, 1);
                Scenes.Make("plant", c.transform, "cactus").AddComponent<Animator>();
                return c.AddComponent<Cactus>();
            });
            (float low, float high) = Range(16, () => cactus.transform.GetChild(0).position.y);
            Assert.Equal(1 - 1.2f, low, 2);
            Assert.Equal(1, high, 2);
        }
    }
}
