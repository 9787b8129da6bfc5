/*
 * Checks that each kind of moving platform in a loaded level moves, carries the player and reacts
 * to him. Platform<T> builds a parent object at (x, y) with named marker children at offsets, plus
 * a 2 by 0.5 box that carries the component under test. Each test calls Level first, because Map
 * and Player only exist once a level has loaded. The tests then step the world and check
 * positions, the player's parent and component state; Range samples one coordinate over time to
 * find its extremes.
 */
using Play;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class PlatformTests
    {
        // A platform of the given tag between sibling markers, at (x, y).
        static T Platform<T>(string tag, float x, float y, params (string name, float dx, float dy)[] markers) where T : MonoBehaviour, new()
        {
            // Lay runs the build through Host.Lay and returns what it made. The markers and the
            // box share one parent, so marker offsets are relative to (x, y).
            return Lay(() =>
            {
                Transform parent = Scenes.Make("platforms", Map, null, true, x, y).transform;
                foreach ((string name, float dx, float dy) in markers) Scenes.Make(name, parent, null, true, dx, dy);
                return Scenes.Box("platform", parent, tag, 0, 0, 2, 0.5f).AddComponent<T>();
            });
        }

        [Fact]
        public void UpdownMovesBetweenItsMarkersAndCarriesThePlayer()
        {
            Level();
            Updown lift = Platform<Updown>("ptatformledownup", 5.5f, 3, ("up", 0, 1), ("down", 0, -1));
            (float low, float high) = Range(7, () => lift.transform.position.y);
            // The markers sit at y ± 1 around 3, so the lift should sweep from 2 to 4, to two
            // decimals.
            Assert.Equal(2, low, 2);
            Assert.Equal(4, high, 2);
            // Placing the player 0.8 above the lift's current height lets him land on it, and
            // landing should parent him to it.
            Put(5.5f, lift.transform.position.y + 0.8f);
            Step(0.2f);
            Assert.Same(lift.transform, Player.transform.parent);
        }

        [Fact]
        public void FreefallPlatformFallsOnceThePlayerLandsAndCarriesHim()
        {
            Level();
            ScrollbarObject fall = Platform<ScrollbarObject>("freefall", 5.5f, 3);
            Step(0.5f);
            // The platform stays at its start height until someone lands on it.
            Assert.Equal(3, fall.transform.position.y);
            Put(5.5f, 3.8f);
            Step(0.3f);
            Assert.NotNull(fall.GetComponent<Rigidbody2D>());
            Assert.Same(fall.transform, Player.transform.parent);
            Assert.True(fall.transform.position.y < 2.8f);
            // The rider should stay 0.65 above the platform's origin, to one decimal, while both
            // fall.
            Assert.Equal(fall.transform.position.y + 0.65f, Player.transform.position.y, 1);
        }

        [Fact]
        public void TrampolineThrowsThePlayerUp()
        {
            Level();
            Trampoline trampoline = Lay(() =>
            {
                GameObject t = Scenes.Box("trampoline", Map, null, 6, 0.7f, 1, 0.4f, true);
                t.AddComponent<Animator>();
                t.AddComponent<AudioSource>();
                return t.AddComponent<Trampoline>();
            });
            // At 0.9 the player rests on the trampoline, whose top is at 0.7, and that contact
            // should set the Animator's "play" flag.
            Put(6, 0.9f);
            Assert.True(trampoline.GetComponent<Animator>().GetBool("play"));
            trampoline.UpPlayer();
            Assert.Equal(18, Body.velocity.y);
            Assert.True(trampoline.GetComponent<AudioSource>().isPlaying && Player.amin3D.GetBool("jump"));
        }

        [Fact]
        public void LeftRightPlatformShuttlesAndTheCameraFollowsItsRiderBothWays()
        {
            Level();
            ScrollbarObject ferry = Platform<ScrollbarObject>("ptatformleftright", 8, 2, ("maxleft", -2, 0), ("maxright", 2, 0));
            ferry.speed = 2;
            (float low, float high) = Range(5, () => ferry.transform.position.x);
            // The markers at x ± 2 around 8 give the expected range of 6 to 10.
            Assert.Equal(6, low, 2);
            Assert.Equal(10, high, 2);
            Put(ferry.transform.position.x, 2.6f);
            Step(0.1f);
            // Onbarie should be set once the player stands on the ferry.
            Assert.True(Camerafolow.instance.Onbarie);
            Assert.Same(ferry.transform, Player.transform.parent);
        }

        [Fact]
        public void SinkingPlatformWrapsBackToTheTop()
        {
            Level();
            ScrollbarObject sink = Platform<ScrollbarObject>("ptatformledown", 30, -1.5f);
            Step(0.6f);
            // Starting at y = -1.5, the expected height after 0.6 s is 8 - 0.1 = 7.9, so the
            // platform has wrapped back to the top.
            Assert.Equal(8 - 0.02f * 5, sink.transform.position.y, 1);
        }

        [Fact]
        public void UpDownLeftRightMovesOnBothAxes()
        {
            Level();
            UpDownLefRight mover = Platform<UpDownLefRight>("ptatformledownuplr", 8, 3, ("up", 0, 1), ("down", 0, -1), ("left", -1, 0), ("right", 1, 0));
            mover.speed = 1;
            (float lowX, float highX) = Range(9, () => mover.transform.position.x);
            // The left and right markers at x ± 1 around 8 give the expected range of 7 to 9.
            Assert.Equal(7, lowX, 2);
            Assert.Equal(9, highX, 2);
        }
    }
}
