// The start: lays out the scenes through the engine stand-in, loads "Main" and turns each typed
// line into what the scenes' buttons, keys and animation events do, then prints one status line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Drives one session from standard input: Main owns the read loop, Run and Level turn words
    /// into calls on the current scene's components, and Status reads the result back into one
    /// line.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed instead of the status whenever Run returns false: an unknown word, a bad number,
        /// or a command that does not fit the current scene.
        /// </summary>
        const string Usage = "commands: play N, buy ITEM, settings, sfx V, mfx V, right S, left S, jump, fire, down, pipe, wait S, pause, resume, again, ads, next, menu, quit";

        public static void Main()
        {
            // Set before the first Load so the callback is in place when "Main" is loaded.
            Host.SceneLoader = Scenes.Layout;
            Host.Load("Main");
            // The same 0.1 s settling step Run takes after most commands, run once before the
            // first status.
            Host.Step(0.1f);
            Console.WriteLine(Status());
            string line;
            // Stops at end of input or once the host reports a quit request.
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                // Splitting on single spaces keeps empty words: "play  2" gives w[1] "", which
                // fails to parse and prints the usage.
                Console.WriteLine(Run(line.Trim().Split(' ')) ? Status() : Usage);
            }
        }

        static bool Run(string[] w)
        {
            bool main = Application.loadedLevelName == "Main";
            // ui stays null on the menu, which is how the default case turns level commands away
            // there.
            Uimanager ui = main ? null : Uimanager.instance;
            float n = 0;
            // Grouped as (argument && not buy && parse fails) || !IsFinite(n). With no argument n
            // stays 0 and passes; "NaN" or "Infinity" parse but fail the second test; buy keeps
            // its word unparsed.
            if (w.Length > 1 && w[0] != "buy" && !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out n) || !float.IsFinite(n)) return false;
            // "right 1.5" becomes "right _", "jump" stays "jump", and "jump 3" becomes "jump _",
            // which reaches default, where Level still runs "jump" and ignores the number.
            switch (w[0] + (w.Length > 1 ? " _" : ""))
            {
                case "play _":
                    // Accepts 1 to Count; 2.7 passes and (int) truncates it to 2, button index 1.
                    // Outside Main the number is not checked and only the step runs.
                    if (main && (n < 1 || n >= MainMenuManger.instance.allbtn.Count + 1)) return false;
                    if (main) MainMenuManger.instance.PlayLevel(MainMenuManger.instance.allbtn[(int)n - 1].transform.FindChild("Text").GetComponent<Text>());
                    // Returns before the shared 0.1 s step, since the 2 s step already covers it.
                    Host.Step(2);
                    return true;
                case "buy _":
                    if (main) MainMenuManger.instance.BuyCoinoffline(w[1]);
                    else UnityEngine.Object.FindObjectOfType<Shop>().BuyCoinoffline(w[1]);
                    break;
                case "settings":
                    if (main) MainMenuManger.instance.OpenSetting();
                    break;
                case "sfx _":
                case "mfx _":
                    if (!main) return false;
                    Slider slider = Setting(w[0]);
                    slider.value = n;
                    if (w[0] == "sfx") Soundmanager.instance.SetdataSoundsfx(slider);
                    else Soundmanager.instance.SetdataSoundmfx(slider);
                    break;
                case "right _":
                case "left _":
                    KeyCode key = w[0] == "right" ? KeyCode.RightArrow : KeyCode.LeftArrow;
                    Host.SetKey(key, true);
                    // Holds the key down for n seconds of steps, then releases it.
                    Host.Step(n);
                    Host.SetKey(key, false);
                    break;
                case "quit":
                    if (main) MainMenuManger.instance.Ourt();
                    else Application.Quit();
                    return true;
                case "wait _":
                    Host.Step(n);
                    return true;
                default:
                    if (ui == null || !Level(ui, w[0])) return false;
                    break;
            }
            // Shared settling step for every case that breaks out of the switch.
            Host.Step(0.1f);
            return true;
        }

        static bool Level(Uimanager ui, string command)
        {
            switch (command)
            {
                // Press, 0.2 s step, release, the same pattern as down; fire holds for only 0.02
                // s.
                case "jump": ui.JumpPlayer(true); Host.Step(0.2f); ui.JumpPlayer(false); break;
                case "fire": ui.X2Speed(true); Host.Step(0.02f); ui.X2Speed(false); break;
                case "down": ui.Down(true); Host.Step(0.2f); ui.Down(false); break;
                case "pipe": ui.OpenBost(); Host.Step(2); break;
                // pause and resume take no step here; Run adds its 0.1 s after them.
                case "pause": ui.Pause(true); break;
                case "resume": ui.Pause(false); break;
                case "again": ui.PlayAgain(); Host.Step(2); break;
                // PanelLost is hidden here, so the next Status no longer prints "lost".
                case "ads": ui.WhachAds(); PlayerMoving.instance.PlayOnWhachADS(); ui.PanelLost.SetActive(false); break;
                case "next": ui.NeckLevel(); Host.Step(2); break;
                case "menu": ui.MainMenu(); break;
                default: return false;
            }
            return true;
        }

        public static string Status()
        {
            string scene = Application.loadedLevelName;
            if (scene == "Main")
            {
                // With openlv 3 and starlv4 unset, this gives "1:open*..." through "3:open*...",
                // then "4:locked*0", since GetInt returns 0 for a missing key.
                string levels = string.Join(" ", Enumerable.Range(1, Scenes.Levels).Select(i =>
                    i + (i <= PlayerPrefs.GetInt("openlv") ? ":open" : ":locked") + "*" + PlayerPrefs.GetInt("starlv" + i)));
                return "scene Main | gold " + PlayerPrefs.GetInt("gold") + " | openlv " + PlayerPrefs.GetInt("openlv") + " | " + levels
                    + " | sfx " + Setting("sfx").value.ToString(CultureInfo.InvariantCulture) + " mfx " + Setting("mfx").value.ToString(CultureInfo.InvariantCulture)
                    + Message(MainMenuManger.instance.transform.FindChild("Panel_shop"));
            }
            Uimanager ui = Uimanager.instance;
            PlayerMoving player = PlayerMoving.instance;
            ItemManager items = ItemManager.Instance;
            Vector3 p = player.transform.position;
            // The timer is truncated, so 12.9 prints as 12.
            return "scene " + scene + " | x " + p.x.ToString("0.00", CultureInfo.InvariantCulture) + " y " + p.y.ToString("0.00", CultureInfo.InvariantCulture)
                + " | score " + Uimanager.score + " | gold " + ui.goldtxt.text + " | timer " + (int)Uimanager.timer
                + (items.isbigmushroom ? " | big" : "") + (items.isbigmushroomfile ? " | fire" : "") + (items.neverdie ? " | shield" : "")
                + (ui.PanelLost.activeSelf ? " | lost: " + ui.Showlost.text : "")
                + (ui.transform.FindChild("Panelplaying").FindChild("Panel_win").gameObject.activeSelf ? " | win" : "")
                + Message(UnityEngine.Object.FindObjectOfType<Shop>().transform);
        }

        static Slider Setting(string name)
        {
            // Mirrors the doubly nested Panel_setting in Scenes.MainScene; a missing name makes
            // FindChild return null and the next call throw.
            return MainMenuManger.instance.transform.FindChild("Mainmenu").FindChild("Panel_setting").FindChild("Panel_setting").FindChild("Slider_" + name).GetComponent<Slider>();
        }

        static string Message(Transform shop)
        {
            GameObject info = shop.FindChild("PanelshowInfor").gameObject;
            // Child 0 is the "Text" label both scenes add under PanelshowInfor.
            return info.activeSelf ? " | message: " + info.transform.GetChild(0).GetComponent<Text>().text : "";
        }
    }
}
