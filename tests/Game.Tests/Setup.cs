// Loads the scenes as the start (examples/Play) lays them out and drives them as the player would.
using System;
using AndroidAdMob;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Scene
    {
        public static void Menu()
        {
            Host.Reset();
            Client.interstitialsShown = 0;
            Client.banners.Clear();
            PlayerMoving.continued = false;
            ItemManager.showbox = false;
            Host.SceneLoader = Scenes.Layout;
            Host.Load("Main");
            Host.Step(0.1f);
        }

        // Opens level n from the menu's button, with prefs set beforehand (a shop purchase, say).
        public static void Level(int n = 1, Action prefs = null)
        {
            Menu();
            PlayerPrefs.SetInt("openlv", n);
            prefs?.Invoke();
            MainMenuManger.instance.PlayLevel(Button(n));
            Host.Step(2);
        }

        public static Text Button(int n) { return MainMenuManger.instance.allbtn[n - 1].transform.FindChild("Text").GetComponent<Text>(); }
        public static PlayerMoving Player { get { return PlayerMoving.instance; } }
        public static Uimanager Ui { get { return Uimanager.instance; } }
        public static Transform Map { get { return Player.maps.transform; } }
        public static Rigidbody2D Body { get { return Player.GetComponent<Rigidbody2D>(); } }
        public static void Step(float seconds) { Host.Step(seconds); }
        // The lowest and highest values that f takes while the world steps.
        public static (float low, float high) Range(float seconds, Func<float> f)
        {
            float low = f(), high = low;
            for (int i = 0; i < seconds / 0.02f; i++) { Step(0.02f); low = Math.Min(low, f()); high = Math.Max(high, f()); }
            return (low, high);
        }

        public static T Lay<T>(Func<T> build) { T made = default(T); Host.Lay(() => made = build()); return made; }

        public static void Put(float x, float y)
        {
            Player.transform.position = new Vector3(x, y, 0);
            Body.velocity = Vector2.zero;
            Step(0.1f);
        }

        // Jumps from under x, holding the button for a while, and waits to land.
        public static void JumpAt(float x, float hold = 0.3f)
        {
            Put(x, 0.9f);
            Ui.JumpPlayer(true);
            Step(hold);
            Ui.JumpPlayer(false);
            Step(1);
        }

        public static GameObject Panel(string name) { return Ui.transform.FindChild("Panelplaying").FindChild(name).gameObject; }
        public static AudioSource Music(string name) { return Soundmanager.instance.transform.GetChild(0).FindChild(name).GetComponent<AudioSource>(); }
    }
}
