/*
 * Drives the main menu scene through the shared Scene helpers and checks what it saves and shows:
 * default PlayerPrefs keys, level buttons locked above openlv, stars per level, purchases priced
 * in gold, volume settings, the background picker and ads. ButtonPart and ShopMessage reach into
 * the menu's UI hierarchy by child name, so they need Menu to have run first. A few tests reload
 * Main to check that state persists across scene loads.
 */
using System.Linq;
using AndroidAdMob;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// allbtn is indexed from zero, so level n uses index n − 1.
        /// </summary>
        static GameObject ButtonPart(int level, string part) { return MainMenuManger.instance.allbtn[level - 1].transform.FindChild(part).gameObject; }
        static Text ShopMessage { get { return MainMenuManger.instance.transform.FindChild("Panel_shop").FindChild("PanelshowInfor").GetChild(0).GetComponent<Text>(); } }

        [Fact]
        public void FirstRunSavesDefaultsAndLocksLevelsAboveOpenlv()
        {
            Menu();
            Assert.Equal(1, PlayerPrefs.GetInt("openlv"));
            // Every listed key must exist and hold zero; a missing key also fails the test.
            Assert.True(new[] { "starlv1", "starlv10", "gold", "str", "loll", "shi" }.All(k => PlayerPrefs.HasKey(k) && PlayerPrefs.GetInt(k) == 0));
            Assert.False(ButtonPart(1, "hide").activeSelf);
            Assert.Equal("1", Button(1).text);
            // Level 2 is locked on a first run, so its hide cover is shown and its number text is
            // hidden.
            Assert.True(ButtonPart(2, "hide").activeSelf);
            Assert.False(ButtonPart(2, "Text").activeSelf);
        }

        [Fact]
        public void ButtonsShowTheSavedStars()
        {
            Menu();
            PlayerPrefs.SetInt("starlv1", 1);
            PlayerPrefs.SetInt("starlv2", 3);
            // Main is reloaded so the buttons are rebuilt from the stars just saved.
            Application.LoadLevel("Main");
            Step(0.1f);
            Transform one = ButtonPart(1, "onstar").transform, three = ButtonPart(2, "onstar").transform;
            // One star shows only the first onstar child, and three stars reach the third child.
            // Level 3 has no stars saved, and its offstar group is expected to be inactive.
            Assert.True(one.GetChild(0).gameObject.activeSelf && !one.GetChild(1).gameObject.activeSelf);
            Assert.True(three.GetChild(2).gameObject.activeSelf);
            Assert.False(ButtonPart(3, "offstar").activeSelf);
        }

        [Fact]
        public void PlayLevelLoadsAnOpenLevelOnly()
        {
            Menu();
            // Level 2 is still locked, so pressing it keeps the Main scene and writes no nowlv.
            MainMenuManger.instance.PlayLevel(Button(2));
            Step(0.1f);
            Assert.Equal("Main", Application.loadedLevelName);
            Assert.False(PlayerPrefs.HasKey("nowlv"));
            MainMenuManger.instance.PlayLevel(Button(1));
            Step(0.1f);
            Assert.Equal("lv1", Application.loadedLevelName);
            Assert.Equal(1, PlayerPrefs.GetInt("nowlv"));
        }

        [Fact]
        public void BuyingAStrawberryTakesGoldOrSaysThereIsTooLittle()
        {
            Menu();
            PlayerPrefs.SetInt("gold", 300);
            MainMenuManger.instance.BuyCoinoffline("str");
            Step(0.1f);
            // A strawberry costs 200 gold: 300 leaves 100, and the balance label shows "Golds:
            // 100".
            Assert.Equal(100, PlayerPrefs.GetInt("gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("str"));
            Assert.Equal("You got Strawberry success !", ShopMessage.text);
            Assert.Equal("Golds: 100", MainMenuManger.instance.Godd.text);

            Menu();
            PlayerPrefs.SetInt("gold", 100);
            MainMenuManger.instance.BuyCoinoffline("str");
            // With 100 gold the purchase fails, leaving the gold and the str count unchanged.
            Assert.Equal("you do not have enough money !", ShopMessage.text);
            Assert.Equal(100, PlayerPrefs.GetInt("gold"));
            Assert.Equal(0, PlayerPrefs.GetInt("str"));
        }

        [Fact]
        public void LollipopAndShieldHaveTheirPricesAndShowSetsTheBox()
        {
            Menu();
            PlayerPrefs.SetInt("gold", 550);
            MainMenuManger.instance.BuyCoinoffline("loll");
            MainMenuManger.instance.BuyCoinoffline("shi");
            MainMenuManger.instance.BuyCoinoffline("show");
            // Lollipop, shield and show together cost all 550 gold. The message names the last
            // purchase's item as Shield, and a further lollipop cannot be bought at 0.
            Assert.Equal(0, PlayerPrefs.GetInt("gold"));
            Assert.Equal(new[] { 1, 1, 1 }, new[] { "loll", "shi", "show" }.Select(PlayerPrefs.GetInt));
            Assert.Equal("You got Shield success !", ShopMessage.text);
            MainMenuManger.instance.BuyCoinoffline("loll");
            Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        }

        [Fact]
        public void ShopTabsGrowAndExitHidesTheItems()
        {
            Menu();
            MainMenuManger menu = MainMenuManger.instance;
            menu.BuyCoin(true);
            // The selected tab scales to 1.2 and the other to 0.9.
            Assert.Equal(1.2f, menu.Coiibuy.transform.localScale.x);
            Assert.Equal(0.9f, menu.Moneybuy.transform.localScale.x);
            menu.Updadecoin();
            Step(0.5f);
            Assert.True(menu.ani.All(a => a.GetComponent<Animator>().enabled && a.GetComponent<Animator>().state == "shoping"));
            menu.Exitshop();
            Assert.True(menu.list.GetChild(0).GetComponent<Animator>().enabled == false && menu.list.GetChild(0).localScale.x == 0);
        }

        [Fact]
        public void SettingsShowAndSaveTheVolumes()
        {
            Menu();
            PlayerPrefs.SetFloat("sfx", 0.3f);
            MainMenuManger.instance.OpenSetting();
            Transform panel = MainMenuManger.instance.transform.FindChild("Mainmenu").FindChild("Panel_setting").FindChild("Panel_setting");
            Slider sfx = panel.FindChild("Slider_sfx").GetComponent<Slider>(), mfx = panel.FindChild("Slider_mfx").GetComponent<Slider>();
            Assert.Equal(0.3f, sfx.value);
            // mfx was never saved, so its slider shows 1.
            Assert.Equal(1f, mfx.value);
            sfx.value = 0.4f;
            Soundmanager.instance.SetdataSoundsfx(sfx);
            mfx.value = 0.6f;
            Soundmanager.instance.SetdataSoundmfx(mfx);
            // The sfx slider value ends up on the audibg sources and the mfx value on audi, and
            // each is written back to its PlayerPrefs key.
            Assert.True(Soundmanager.instance.audibg.All(a => a.volume == 0.4f) && Soundmanager.instance.audi.All(a => a.volume == 0.6f));
            Assert.Equal(0.4f, PlayerPrefs.GetFloat("sfx"));
            Assert.Equal(0.6f, PlayerPrefs.GetFloat("mfx"));
        }

        [Fact]
        public void QuitEndsTheGameAndTheChosenBackgroundFadesIn()
        {
            Menu();
            MainMenuManger.instance.Ourt();
            Assert.True(Host.QuitRequested);
            MainMenuManger.instance.ShowBgSeled(2);
            Step(0.1f);
            // Shortly after being chosen, background 2 is still partly transparent, with alpha
            // between 0.1 and 0.5, while background 1 stays fully opaque.
            Assert.InRange(MainMenuManger.instance.bglevel[2].GetComponent<Image>().color.a, 0.1f, 0.5f);
            Assert.Equal(1f, MainMenuManger.instance.bglevel[1].GetComponent<Image>().color.a);
            // The chosen background must be sibling 3 under tr.
            Assert.Same(MainMenuManger.instance.bglevel[2], MainMenuManger.instance.tr.GetChild(3).gameObject);
        }

        [Fact]
        public void SoundStartsWithTheSavedVolumesAndPlaysTheMenuMusic()
        {
            Menu();
            PlayerPrefs.SetFloat("mfx", 0.2f);
            // Destroying the sound manager and reloading Main makes a new one, which must read the
            // saved mfx of 0.2.
            Object.Destroy(Soundmanager.instance.gameObject);
            Application.LoadLevel("Main");
            Step(0.1f);
            Assert.True(Soundmanager.instance.audi.All(a => a.volume == 0.2f));
            Assert.True(Music("backgrod").isPlaying);
            Assert.False(Music("castle_music").gameObject.activeSelf);
            Soundmanager.instance.SetSoundBackground("castle_music");
            // Switching the background track plays castle_music and deactivates the menu track.
            Assert.True(Music("castle_music").isPlaying && !Music("backgrod").gameObject.activeSelf);
        }

        [Fact]
        public void AdsShowOneBannerFromOneKeptCopy()
        {
            Menu();
            // After a trip through a level and back, the only AdmobControl left is the static load
            // copy, and still exactly one banner is shown.
            Assert.Single(Client.banners.Values, b => b.shown);
            Level(1);
            Application.LoadLevel("Main");
            Step(0.1f);
            AdmobControl kept = Object.FindObjectOfType<AdmobControl>();
            Assert.Same(AdmobControl.load, kept);
            Assert.Equal(1, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.GetComponent<AdmobControl>() != null));
            Assert.Single(Client.banners.Values, b => b.shown);
            // Clicking the UnityAds button on the kept object shows one interstitial.
            kept.gameObject.AddComponent<UnityAds>().clicadd();
            Assert.Equal(1, Client.interstitialsShown);
        }
    }
}
