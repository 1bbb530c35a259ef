// One test a job, through the player's scenes, its buttons and the simulated loop.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Coffee.UIExtensions;
using EasyMobile;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test gets its own prefs file, saves folder, fresh engine, registered scenes and random
    /// seed from GameTest. Console output is captured into Out, so assertions can search the log
    /// lines the simulated engine and plugins print. Parallel runs are switched off for the
    /// assembly because tests share statics such as GM.isAutoBox and Engine.
    /// </summary>
    public class JobTests : GameTest
    {
        /// <summary>
        /// Each case writes the saved language code LG before loading LOGO, then expects the title
        /// text for that language once Start has run.
        /// </summary>
        [Theory]
        [InlineData(1, "드릴 키우기")]
        [InlineData(0, "Drill Evolution")]
        [InlineData(2, "эволюция бура")]
        public void Logo_writes_the_saved_language_then_loads_the_game(int lg, string title)
        {
            PlayerPrefs.SetInt("LG", lg);
            Engine.LoadScene("LOGO");
            var logo = LOGO.Instance;
            Assert.True(logo != null, "Awake ran at the load");
            // Only Awake has run right after LoadScene, so the title must still differ from the
            // expected one; Start fills it in on the first Engine.Frame.
            Assert.NotEqual(title, logo.Title.text); // Start waits for the first frame
            Engine.Frame();
            Assert.Equal(title, logo.Title.text);
            // The boolean compares to true for codes 0 and 1, which expect the Korean font object.
            // For code 2 it expects any other font.
            Assert.Equal(lg != 2, logo.Sub.font == logo.KoreanFont); // Russian switches to the builtin Arial
            // Together with the frame above, about 1.1 s is enough for LOGO to switch to the game
            // scene.
            Wait(1.1f);
            Assert.Equal("game", Run("scene"));
            // Unity's overloaded == reports a destroyed object as null, so this checks that LOGO
            // was carried over the load, not just that the reference exists.
            Assert.True(logo != null, "LOGO survives the load");
            Wait(1f);
            Assert.True(logo == null, "LOGO is destroyed 1 s after the load");
        }

        /// <summary>
        /// ADAT is the saved "ads removed" flag. With 0 the banner and the later interstitials are
        /// expected; with 1 none of them are.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void Ads_start_at_the_logo_and_the_banner_shows_unless_removed(int removed)
        {
            ObscuredPrefs.SetInt("ADAT", removed);
            Engine.LoadScene("LOGO");
            // Two frames let the ad setup in LOGO run its Start code and any work it defers to the
            // next frame.
            Engine.Frame();
            Engine.Frame();
            Assert.Equal(ConsentStatus.Revoked, Advertising.GetDataPrivacyConsent(AdNetwork.AdMob));
            Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
            // The logo's own interstitial is expected in both cases. Only the banner and the ADM
            // interstitials depend on ADAT.
            Click("LOGOADinterstitial.ShowInterstitial");
            Assert.Contains("ad: interstitial shown", Out.ToString());
            Assert.False(LOGOADinterstitial.Instance.gameObject.activeSelf); // closed on completion
            Wait(1.2f);
            // The banner line appears in the log only when ads are not removed.
            Assert.Equal(removed == 0, Out.ToString().Contains("ad: banner shown Bottom"));
            // Counts the interstitials shown so far, so the loop can measure only the new ones.
            int shown = Count("ad: interstitial shown");
            for (int i = 1; i <= 2; i++) // a closed ad is destroyed and a new one loads for the next show
            {
                Click("ADM.ShowInterstitialAds");
                Wait(0.1f);
                // Worked example with removed = 0 and shown = 1: after the first click the count
                // is 2 and after the second it is 3. With removed = 1 both counts stay where they
                // were.
                Assert.Equal(shown + i * (1 - removed), Count("ad: interstitial shown"));
                Assert.Equal(i * (1 - removed), Count("ad: interstitial destroyed"));
            }
        }

        /// <summary>
        /// Counts the captured log lines that contain s. Splitting on '\n' makes two messages on
        /// separate lines count twice, even when their text is the same.
        /// </summary>
        int Count(string s) { return Out.ToString().Split('\n').Count(l => l.Contains(s)); }

        [Fact]
        public void Sign_in_at_the_logo_shows_device_and_user()
        {
            Engine.LoadScene("LOGO");
            Engine.Frame();
            // The simulated platform signs in during the logo frame. The labels are expected to
            // show the device model and the signed-in user name.
            Assert.Equal(SystemInfo.deviceModel, GPGSLOGO.Instance.deviceT.text);
            Assert.True(Social.localUser.authenticated);
            Assert.NotEmpty(GPGSLOGO.Instance.GPGStest.text);
            Assert.Equal(Social.localUser.userName, GPGSLOGO.Instance.GPGStest.text);
        }

        /// <summary>
        /// Every value seeded here is expected to reappear in GM or DataM after a normal start,
        /// which covers the load path of each storage kind (ObscuredPrefs, EncryptedPlayerPrefs,
        /// PlayerPrefs and the serialized item array).
        /// </summary>
        [Fact]
        public void A_saved_game_is_restored_at_start()
        {
            SeedRubies(40);
            SeedDrill(5, 3);
            ObscuredPrefs.SetInt("KNAT", 77);
            ObscuredPrefs.SetInt("RKNAT", 2);
            EncryptedPlayerPrefs.SetInt("FS", 1);
            EncryptedPlayerPrefs.SetInt("RBR", 59);
            EncryptedPlayerPrefs.SetInt("DVS", 4);
            EncryptedPlayerPrefs.SetInt("GON", 12);
            EncryptedPlayerPrefs.SetInt("IRON", 3);
            EncryptedPlayerPrefs.SetFloat("ADS", 2f);
            EncryptedPlayerPrefs.SetInt("NowB", 2);
            PlayerPrefs.SetInt("HI", 6);
            PlayerPrefs.SetInt("BDN", 8);
            PlayerPrefs.SetInt("BGM", 1);
            PlayerPrefs.SetInt("SOF", 0);
            EncryptedPlayerPrefs.SetInt("CP2", 1);
            SeedItems(4, 9);
            Game();
            var gm = GM.Instance;
            Assert.Equal("40", gm.RubyText.text);
            // The expected values map in order to KNAT 77, RKNAT 2, DTMSAT 5, DT 3, RBR 59, DVS 4,
            // GON 12, IRON 3, HI 6 and BDN 8. Reordering either array breaks the pairing.
            Assert.Equal(new[] { 77, 2, 5, 3, 59, 4, 12, 3, 6, 8 }, new[] { (int)gm.KeyNumAnti, (int)gm.RoyalKeyNumAnti,
                gm.DrillTypeMax, gm.DrillType, gm.RandomBoxRate, gm.DigValueStep, gm.GiftOpenNum, gm.ItemRoyalOpenNum, gm.HasBoxPiece, gm.BoxDigNum });
            // The value comes from the ADS float seeded above.
            Assert.Equal(2f, gm.AutoDrillSpeed);
            Assert.Equal(3, GM.NowDrillType);
            Assert.Equal(DataM.Instance.DrillName[3], gm.DrillName.text);
            Assert.False(gm.TutorialPanel[0].activeSelf); // not a new game
            var dm = DataM.Instance;
            // isGameFirst mirrors the FS flag seeded as 1, which is also why the tutorial panel
            // stays closed.
            Assert.Equal(1, dm.isGameFirst);
            Assert.Equal(1, dm.isCoupon_indies777);
            // SeedItems(4, 9) marks two slots, so the owned count is 2 and slot 5 stays false.
            Assert.Equal(2, dm.HasItem);
            Assert.True(dm.isItem[4] && dm.isItem[9] && !dm.isItem[5]);
            // DTMSAT 5 is the best drill, so drills up to index 5 count as owned and 6 does not.
            Assert.True(dm.isDrill[5] && !dm.isDrill[6]);
            Assert.NotNull(dm.ItemName[369]);
            // NowB 2 selects the third background; its Korean name is checked next.
            Assert.Equal(2, BackgroundCtrl.Instance.BackIdx);
            Assert.Equal("[광 산]", BackgroundCtrl.Instance.BackNameText.text);
            // The shell prints "name = text", so the part after '=' is the text. BGM 1 selects the
            // second track.
            Assert.Equal("[bgm2]", Run("show BackBGM.BgmText").Split('=')[1].Trim());
            // SOF 0 means sound off, shown both in the label and as listener volume 0.
            Assert.Equal("[ OFF ]", MenuM.Instance.SettingSoundText.text);
            Assert.Equal(0f, AudioListener.volume);
            var logoImage = MainLogo.Instance.LOGOIMAGE;
            Assert.True(logoImage != null);
            // The logo is expected to be gone 2 s after start, so 2.1 s leaves a small margin past
            // that.
            Wait(2.1f);
            Assert.True(logoImage == null, "MainLogo hides its logo after 2 s");
        }

        /// <summary>
        /// With no DTMSAT seeded, the basic drill is used and the test expects it to stop at 10 M.
        /// </summary>
        [Fact]
        public void Digging_goes_down_to_the_drill_limit_until_replay()
        {
            // RBR is the box-find level; at 1000 every dig is expected to drop a box, so the first
            // dig shows one at once.
            EncryptedPlayerPrefs.SetInt("RBR", 1000); // a high dig level: every dig finds a box
            Game();
            var gm = GM.Instance;
            Click("GM.BtnDig");
            Assert.Equal("1 M", gm.DepthText.text);
            Assert.Equal(1, gm.BoxDigNum);
            // The box-dig count is written to BDN on each find, not only on exit.
            Assert.Equal(1, PlayerPrefs.GetInt("BDN"));
            Assert.True(gm.Boxes[0].activeSelf);
            Assert.Contains(gm.Pieces, p => p.activeSelf);
            // Nine more digs give 10 in all. Reaching the limit switches digging off and shows the
            // replay button.
            for (int i = 0; i < 9; i++) Click("GM.BtnDig");
            Assert.Equal("10 M", gm.DepthText.text); // the basic drill's limit
            Assert.False(GM.isDrillDig);
            Assert.True(gm.ReplayButton.activeSelf);
            Wait(0.2f);
            // After the wait, the first background layer is expected at y = 5 at the depth limit,
            // and back at 0 after replay.
            Assert.Equal(5f, BackgroundCtrl.Instance.FirstBack.transform.position.y);
            Click("GM.BtnDig");
            // The click itself still lands, but depth stays at 10 M while digging is off.
            Assert.Equal("10 M", gm.DepthText.text);
            Click("GM.BtnReplay");
            Assert.Equal("0 M", gm.DepthText.text);
            Assert.True(GM.isDrillDig);
            Assert.False(gm.ReplayButton.activeSelf);
            Assert.Equal(0f, BackgroundCtrl.Instance.FirstBack.transform.position.y);
        }

        [Fact]
        public void A_critical_dig_goes_10_m_and_scrolls_ten_steps()
        {
            // Fifty-eight owned rare items, each with range 10; the existing comment gives the
            // resulting chance.
            SeedRoyal(58, Enumerable.Repeat(true, 58).ToArray(), 10); // 58 rare items: 58 % critical
            SeedDrill(2, 2);
            Game();
            // Reseeding after the game has started fixes the dig sequence regardless of how many
            // random draws startup used.
            UnityEngine.Random.InitState(7);
            var gm = GM.Instance;
            var material = BackgroundCtrl.Instance.QuadBack[0].GetComponent<Renderer>().material;
            int depth = 0, crit = 0, plain = 0;
            // Keeps digging until at least one critical and one plain dig have occurred, so both
            // scroll amounts are part of the total.
            while (crit == 0 || plain == 0)
            {
                Click("GM.BtnDig");
                int now = int.Parse(gm.DepthText.text.Split(' ')[0]);
                // A critical dig adds 10 m and shows the critical text; the shell prints its
                // newline as a backslash and n.
                if (now - depth == 10) { crit++; Assert.Equal("GM.CriticalText = 크리티컬!!\\n+10M", Run("show GM.CriticalText")); }
                else { plain++; Assert.Equal(1, now - depth); }
                depth = now;
                // Time passes between digs so each dig's background scroll and text can play out
                // before the next click.
                Wait(0.15f);
            }
            // Each plain metre scrolls the texture by 0.022 and a critical by ten times that,
            // 0.22. For example, 2 critical and 5 plain digs give -(0.44 + 0.11) = -0.55, checked
            // to 4 decimals.
            Assert.Equal(-(0.22f * crit + 0.022f * plain), material.mainTextureOffset.y, 4);
            Wait(0.5f);
            // About half a second later the critical text is expected to be hidden again.
            Assert.EndsWith("(hidden)", Run("show GM.CriticalText"));
        }

        [Fact]
        public void Opening_boxes_spends_keys_for_items_owned_items_or_three_keys()
        {
            EncryptedPlayerPrefs.SetInt("FS", 1);
            EncryptedPlayerPrefs.SetInt("RBR", 1000);
            // Zero keys, so the first box must be refused.
            ObscuredPrefs.SetInt("KNAT", 0);
            SeedDrill(2, 2);
            Game();
            var gm = GM.Instance;
            var dm = DataM.Instance;
            Click("GM.BtnDig");
            // Without a key, the box stays, the warning shows, and GiftOpenNum is unchanged.
            Click("BoxCtrl.ClickBox");
            Assert.Equal("열쇠가 부족합니다.", gm.warningText.text); // no key: the box stays
            Assert.True(gm.Boxes[0].activeSelf);
            Assert.Equal(0, gm.GiftOpenNum);
            // KeyUpdata adds keys directly, giving enough for up to 79 opens in the loop.
            gm.KeyUpdata(100);
            bool keyBox = false, newItem = false, owned = false;
            // The loop stops once all three outcomes (key box, new item, duplicate item) have been
            // seen, or after 79 boxes. The assertion after the loop fails if any outcome is still
            // missing.
            for (int n = 1; n < 80 && !(keyBox && newItem && owned); n++)
            {
                // The first box was dug before the loop, so only later rounds dig a new one.
                if (n > 1) Click("GM.BtnDig");
                int keys = Keys, pieces = gm.HasBoxPiece, items = dm.HasItem;
                Click("BoxCtrl.ClickBox");
                // Each open costs exactly one key, and the open counter equals the round number n.
                Assert.Equal(keys - 1, Keys);
                Assert.Equal(n, gm.GiftOpenNum);
                // RandomItem holds the result of the last open; -1 marks the box that pays keys.
                int item = BoxCtrl.RandomItem;
                if (item == -1)
                {
                    keyBox = true;
                    Wait(1.3f);
                    // One key was spent and three come back after the fly-in, so the net change
                    // from before the click is +2.
                    Assert.Equal(keys + 2, Keys); // three keys fly to the counter
                }
                else
                {
                    Assert.InRange(item, 0, 14); // drill 2: items 0..14
                    Assert.True(dm.isItem[item]);
                    // HasItem grows only for an item not owned before. A repeat item instead adds
                    // one duplicate piece to HasBoxPiece.
                    if (dm.HasItem == items + 1)
                    {
                        newItem = true;
                        Assert.True(gm.ItemCanvas.activeSelf);
                        Assert.Equal(dm.ItemName[item], gm.FindText.text);
                        Click("GM.BtnItemOk");
                        Assert.False(gm.ItemCanvas.activeSelf);
                    }
                    else
                    {
                        owned = true;
                        Assert.Equal(pieces + 1, gm.HasBoxPiece);
                    }
                }
                // After 0.6 s the opened box should be gone, so the next round starts with no box
                // showing.
                Wait(0.6f);
                Assert.DoesNotContain(gm.Boxes, b => b.activeSelf);
            }
            Assert.True(keyBox && newItem && owned);
        }

        [Fact]
        public void Auto_drill_digs_by_itself_and_auto_open_opens_boxes()
        {
            EncryptedPlayerPrefs.SetInt("FS", 1);
            // ADS 2 means two digs per second, one every 0.5 s.
            EncryptedPlayerPrefs.SetFloat("ADS", 2f);
            EncryptedPlayerPrefs.SetInt("RBR", 1000);
            SeedDrill(2, 2);
            Game();
            var gm = GM.Instance;
            Click("GM.BtnAutoDrill");
            Assert.Equal(Color.yellow, gm.AutoDrillButton.GetComponent<Image>().color);
            Assert.True(gm.AutoDrillBuff.activeSelf);
            Assert.Equal("LanguageM.MainBuffAutoDrill = 자동 드릴", Run("show LanguageM.MainBuffAutoDrill"));
            Wait(2.1f);
            // About 2.1 s at one dig per 0.5 s gives 4 digs. The range also accepts 3 in case the
            // timer starts late or rounds differently.
            Assert.InRange(int.Parse(gm.DepthText.text.Split(' ')[0]), 3, 4); // every 1/2 s
            // Boxes appear during auto drilling, but none opens until auto open is turned on.
            Assert.Equal(0, gm.GiftOpenNum);
            Click("GM.BtnAutoOpen");
            // Auto open is a static flag on GM, which is why GameTest resets it before each test.
            Assert.True(GM.isAutoBox);
            Wait(2.5f);
            Assert.True(gm.GiftOpenNum >= 2, "boxes open 1 s after they appear");
            // A second click on each button switches that feature off.
            Click("GM.BtnAutoDrill");
            Click("GM.BtnAutoOpen");
            Assert.False(GM.isAutoBox);
            string depth = gm.DepthText.text;
            Wait(1.5f);
            // Depth must not change for 1.5 s once auto drill is off.
            Assert.Equal(depth, gm.DepthText.text);
            Assert.False(gm.AutoDrillBuff.activeSelf);
            Assert.Equal("LanguageM.MainBuffAutoDrill = 자동 드릴 (hidden)", Run("show LanguageM.MainBuffAutoDrill"));
        }

        /// <summary>
        /// Digs until an active RoyalBoxCtrl exists, up to 2000 digs. The short wait after finding
        /// one lets the box finish appearing before it is clicked.
        /// </summary>
        RoyalBoxCtrl DigForRareBox()
        {
            for (int i = 0; i < 2000; i++)
            {
                var boxes = UnityEngine.Object.FindObjectsOfType<RoyalBoxCtrl>(false);
                if (boxes.Length > 0) { Wait(0.1f); return boxes[0]; }
                Click("GM.BtnDig");
            }
            throw new Exception("no rare box in 2000 digs");
        }

        [Fact]
        public void A_rare_box_takes_one_rare_key_and_without_one_offers_deletion()
        {
            EncryptedPlayerPrefs.SetInt("FS", 1);
            // Drill 17 is the first drill whose zone holds rare boxes, as the check on RoyalZone
            // shows.
            SeedDrill(17, 17); // Shield Drill: the rare zone
            ObscuredPrefs.SetInt("RKNAT", 1);
            Game();
            // Reseeded after start so the search for rare boxes and the item roll follow the same
            // sequence every run.
            UnityEngine.Random.InitState(3);
            var gm = GM.Instance;
            var dm = DataM.Instance;
            Assert.True(gm.RoyalZone.activeSelf);
            var box = DigForRareBox();
            Click("RoyalBoxCtrl.ClickBox");
            // The second click comes while the box is still opening, so the rare key count must
            // fall from 1 to 0 only once.
            Click("RoyalBoxCtrl.ClickBox"); // the same box again while it opens: no second key
            Assert.Equal(0, (int)gm.RoyalKeyNumAnti);
            Assert.Equal(1, gm.ItemRoyalOpenNum);
            Assert.False(gm.RoyalBoxDeleteImage.activeSelf);
            Assert.True(gm.RoyalItemPanel.activeSelf);
            // Getting rare item 0 shows the get panel. A miss instead shows the raised chance for
            // next time.
            if (dm.isItemRoyal[0]) Assert.True(gm.RoyalGetPanel.activeSelf);
            else Assert.Equal("14%", gm.RoyalNextText.text); // 10 % + 4 next time
            Click("GM.BtnRoyalOk");
            Wait(0.6f);
            // After OK and the wait, the box object is destroyed, which Unity's == reports as
            // null.
            Assert.True(box == null);
            box = DigForRareBox();
            Click("RoyalBoxCtrl.ClickBox");
            // With no rare key left, clicking a rare box shows the warning and opens the delete
            // prompt instead.
            Assert.Equal("희귀 열쇠가 부족합니다.", gm.warningText.text);
            Assert.True(gm.RoyalBoxDeleteImage.activeSelf);
            Click("GM.BtnRoyalBoxDeleteCancel");
            // Cancel keeps the box; a later click with OK deletes it.
            Assert.True(box != null);
            Click("RoyalBoxCtrl.ClickBox");
            Click("GM.BtnRoyalBoxDeleteOk");
            Assert.True(box == null);
            Assert.False(gm.RoyalBoxDeleteImage.activeSelf);
        }

        [Fact]
        public void Drills_grow_by_rubies_or_items_and_dig_and_auto_levels_rise()
        {
            SeedRubies(100);
            EncryptedPlayerPrefs.SetInt("FS", 1);
            // Item 5 is the item needed for the item-based upgrade; the test expects it to stay
            // owned afterwards.
            SeedItems(5); // the need item of drill 1
            Game();
            var gm = GM.Instance;
            Click("MenuM.MenuBtn");
            // The ruby upgrade costs 10 rubies (100 → 90) and raises the best drill to 1, saved as
            // DTMSAT. It also selects that drill.
            Click("GM.BtnDrillUpRuby");
            Assert.Equal(90, Rubies);
            Assert.Equal(1, gm.DrillTypeMax);
            Assert.Equal(1, ObscuredPrefs.GetInt("DTMSAT", 0));
            Assert.Equal(1, gm.DrillType);
            // Reaching drill 1 marks the first drill quest as reached, but not yet claimed.
            Assert.Equal(1, PlayerPrefs.GetInt("FDQ")); // first drill quest reached
            Assert.True(gm.NewDrillPanel.activeSelf);
            Assert.Equal(DataM.Instance.DrillName[1], gm.NewDrillText.text);
            Assert.Equal("50 M", gm.NewDrillRangeText.text);
            Click("GM.BtnNewDrillOk");
            // The item route upgrades from 1 to 2 while keeping item 5. The next item upgrade
            // fails because its need item is not owned.
            Click("GM.BtnDrillUpItem");
            Assert.Equal(2, gm.DrillTypeMax);
            Assert.True(DataM.Instance.isItem[5]); // kept
            Click("GM.BtnDrillUpItem");
            Assert.Equal("필요 수집품이 부족합니다.", gm.warningText.text);
            Click("GM.BtnDrillSelect 0");
            Assert.Equal(0, gm.DrillType);
            Assert.Equal(DataM.Instance.DrillName[0], LanguageM.Instance.MenuDrillNameReal.text);
            Assert.Equal(0, GM.NowDrillType);
            // Index 9 is above the best drill of 2, so the selection stays at 0.
            Click("GM.BtnDrillSelect 9");
            Assert.Equal(0, gm.DrillType); // above the best drill: ignored
            // With no KNAT seeded the test expects the starting keys to be used up, leaving 0. The
            // dig level rises to 2 and RandomBoxRate to 53.
            Click("GM.BtnDigUp"); // 10 keys
            Assert.Equal(0, Keys);
            Assert.Equal(2, gm.DigValueStep);
            Assert.Equal(53, gm.RandomBoxRate);
            Click("GM.BtnDigUp");
            Assert.Equal("열쇠가 부족합니다.", gm.warningText.text);
            // Auto drill upgrade costs 5 rubies (90 → 85), and the next cost shown rises to 10.
            Click("GM.BtnAutoDrillUp"); // 5 rubies
            Assert.Equal(85, Rubies);
            Assert.Equal(2f, gm.AutoDrillSpeed);
            Assert.Equal("10", gm.AutoCostText.text);
            // After a restart, the upgraded values must be read back from storage, not kept in
            // memory.
            Restart();
            Assert.Equal(new object[] { 2, 0, 2, 53, 2f }, new object[] { GM.Instance.DrillTypeMax, GM.Instance.DrillType,
                GM.Instance.DigValueStep, GM.Instance.RandomBoxRate, GM.Instance.AutoDrillSpeed });
        }

        [Fact]
        public void The_menu_opens_its_panels_and_shows_owned_items_only()
        {
            EncryptedPlayerPrefs.SetInt("FS", 1);
            // Only item 3 is owned, so selecting item 4 opens no panel while item 3 does.
            SeedItems(3);
            Game();
            var menu = MenuM.Instance;
            var gm = GM.Instance;
            Click("MenuM.MenuBtn");
            Assert.True(menu.MenuCanvas.gameObject.activeSelf);
            Assert.True(menu.DrillPanel.activeSelf);
            // The menu slides in; after 0.6 s it is expected to rest exactly at the origin.
            Wait(0.6f);
            Assert.Equal(Vector3.zero, menu.MenuCanvas.transform.position);
            Click("MenuM.btnItem");
            Assert.True(menu.ItemPanel.activeSelf && menu.basicPanel.activeSelf && !menu.DrillPanel.activeSelf);
            Click("MenuM.BtnItemSelect 4");
            Assert.False(menu.ItemSelectPanel.gameObject.activeSelf);
            Click("MenuM.BtnItemSelect 3");
            Assert.Equal(DataM.Instance.ItemName[3], menu.ItemSelectText.text);
            Click("MenuM.BtnItemSelectOk");
            Assert.False(menu.ItemSelectPanel.gameObject.activeSelf);
            Click("MenuM.BtnRoyalPanel");
            // Opening the rare tab before the shield drill still switches panels but shows the
            // warning.
            Assert.Equal("방패 드릴부터 얻을 수 있습니다.", gm.warningText.text);
            Assert.True(menu.royalPanel.activeSelf && !menu.basicPanel.activeSelf);
            // An unowned rare item gives a warning and opens no detail panel.
            Click("MenuM.BtnItemRoyalSelect 0");
            Assert.Equal("아직 얻을 수 없습니다.", gm.warningText.text);
            Assert.False(menu.ItemRoyalSelectPanel.gameObject.activeSelf);
            Click("MenuM.BtnBasicPanel");
            Assert.True(menu.basicPanel.activeSelf);
            Click("MenuM.btnQuest");
            Assert.True(menu.QuestPanel.activeSelf && !menu.ItemPanel.activeSelf);
            Click("MenuM.btnShop");
            Assert.True(menu.ShopPanel.activeSelf);
            Click("MenuM.btnSetting");
            Assert.True(menu.SettingPanel.activeSelf && !menu.ShopPanel.activeSelf);
            Click("MenuM.btnDrill");
            Assert.True(menu.DrillPanel.activeSelf);
            Click("MenuM.MenuBtn");
            // Closing slides the canvas back out to x = 6.5 and deactivates it once the move ends.
            Wait(0.6f);
            Assert.False(menu.MenuCanvas.gameObject.activeSelf);
            Assert.Equal(new Vector3(6.5f, 0, 0), menu.MenuCanvas.transform.position); // DOMove ends exactly
        }

        [Fact]
        public void Quests_pay_rubies_1_2_s_after_the_claim()
        {
            SeedRubies(0);
            // On a new save both first-time quests are unreached, so the claims pay nothing and
            // FIQ and FDQ stay 0.
            Game(); // a new game: neither first-time quest is reached
            Click("MenuM.MenuBtn");
            Click("MenuM.btnQuest");
            Click("QuestM.Btn_FirstItemQuest");
            Click("QuestM.Btn_FirstDrillQuest");
            Wait(1.3f);
            Assert.Equal(0, Rubies);
            Assert.Equal(0, PlayerPrefs.GetInt("FIQ"));
            Assert.Equal(0, PlayerPrefs.GetInt("FDQ"));
            // Engine.Reset clears the running game but keeps the same prefs file, so the values
            // seeded next are what the next Game() loads.
            Engine.Reset();
            EncryptedPlayerPrefs.SetInt("FS", 1); // first item found
            SeedDrill(1);    // first drill upgrade done
            // Items 0 to 9 give 10 owned items. BDN, GON and IRON at 10 meet the count quests,
            // which is why the box quest shows "10 / 10".
            SeedItems(Range(10));
            PlayerPrefs.SetInt("BDN", 10);
            EncryptedPlayerPrefs.SetInt("GON", 10);
            EncryptedPlayerPrefs.SetInt("IRON", 10);
            Game();
            var quest = QuestM.Instance;
            Assert.Equal(1, PlayerPrefs.GetInt("FIQ"));
            Click("MenuM.MenuBtn");
            Click("MenuM.btnQuest");
            Assert.Equal("10 / 10", quest.BoxGetNumText.text);
            Click("QuestM.Btn_FirstItemQuest");
            // The reward arrives between 1.1 s and 1.3 s after the claim, and FIQ becomes 2,
            // meaning claimed.
            Wait(1.1f);
            Assert.Equal(0, Rubies);
            Wait(0.2f);
            Assert.Equal(5, Rubies);
            Assert.Equal(2, PlayerPrefs.GetInt("FIQ"));
            Assert.True(Refused("QuestM.Btn_FirstItemQuest"));
            Click("QuestM.Btn_FirstDrillQuest");
            Click("QuestM.Btn_ItemGetNumQuest");
            Click("QuestM.Btn_BoxGetNumQuest");
            Click("QuestM.Btn_GiftGetNumQuest");
            Click("QuestM.Btn_ItemRoyalGetNumQuest");
            Wait(1.3f);
            // Six claims have paid: the first item quest's 5 earlier, plus 5 + 5 + 10 + 10 + 10
            // from the five claims above, giving 45. The box quest's goal then moves from 10 to
            // 17.
            Assert.Equal(5 + 5 + 5 + 10 + 10 + 10, Rubies);
            Assert.Equal("10 / 17", quest.BoxGetNumText.text);
            Assert.True(Refused("QuestM.Btn_BoxGetNumQuest"));
            Restart();
            // A claimed quest is read back as claimed after restart: its button is disabled or
            // marked yellow.
            Assert.False(QuestM.Instance.FirstItemQuestButton.enabled); // claimed stays claimed
            Assert.Equal(Color.yellow, QuestM.Instance.FirstDrillQuestButton.GetComponent<Image>().color);
        }

        [Fact]
        public void The_shop_pays_rewarded_ads_exchanges_and_declines_unpaid_purchases()
        {
            SeedRubies(100);
            EncryptedPlayerPrefs.SetInt("FS", 1);
            ObscuredPrefs.SetInt("KNAT", 250);
            ObscuredPrefs.SetInt("RKNAT", 3);
            PlayerPrefs.SetInt("HI", 350);
            Game();
            var gm = GM.Instance;
            Click("MenuM.MenuBtn");
            Click("MenuM.btnShop");
            Click("GM.BtnADFreeKey");
            // A rewarded video adds 30 keys, from 250 to 280, and starts a cooldown. The text
            // shows 300s or 299s depending on where the tick falls.
            Assert.Contains("ad: rewarded video shown", Out.ToString());
            Assert.Equal(280, Keys);
            Assert.True(Refused("GM.BtnADFreeKey"));
            Assert.Matches("^(300|299)s$", gm.FreeKeyCoolText.text);
            Click("GM.BtnADKeyRich");
            // The key-rich buff sets KeyRate to 1 while it runs; after the 60 s wait below it is
            // back at 3.
            Assert.Equal(1, gm.KeyRate);
            Assert.True(gm.KeyRichBuff.activeSelf);
            Click("GM.BtnADDrillOil");
            Assert.True(gm.DrillOilBuff.activeSelf);
            // Worked exchange: 50 rubies buy 400 keys (100 → 50 rubies, 280 → 680 keys). Then 200
            // keys buy 10 rubies (60 rubies, 480 keys).
            Click("GM.BtnChangeKey400");
            Assert.Equal(new[] { 50, 680 }, new[] { Rubies, Keys });
            Click("GM.BtnChangeRuby10");
            Assert.Equal(new[] { 60, 480 }, new[] { Rubies, Keys });
            // 100 keys buy one rare key (480 → 380). The rare key counts only after its fly-in,
            // going from 3 to 4.
            Click("GM.BtnChangeRoyalKey");
            Assert.Equal(380, Keys);
            Wait(1.3f); // the rare key flies to the counter
            Assert.Equal(4, (int)gm.RoyalKeyNumAnti);
            // Three rare keys become one ruby: rare keys 4 → 1, rubies 60 → 61.
            Click("GM.BtnChangeRuby");
            Assert.Equal(new[] { 61, 1 }, new[] { Rubies, (int)gm.RoyalKeyNumAnti });
            // The three piece exchanges use all 350 duplicate pieces seeded as HI and add 111 keys
            // (380 → 491). A fourth exchange then warns that pieces are lacking.
            Click("GM.BtnChangeKey1");
            Click("GM.BtnChangeKey10");
            Click("GM.BtnChangeKey100");
            Assert.Equal(new[] { 0, 491 }, new[] { gm.HasBoxPiece, Keys });
            Click("GM.BtnChangeKey1");
            Assert.Equal("중복 수집품이 부족합니다.", gm.warningText.text);
            // Purchases are declined by the simulated store, and closing the info panel either way
            // leaves rubies at 61.
            Click("IAPM.BuyConsumable100");
            Assert.True(IAPM.instance.InAppInfo.activeSelf);
            Click("IAPM.BtnInAppOk");
            Assert.Contains("declined", Out.ToString());
            Assert.False(IAPM.instance.InAppInfo.activeSelf);
            Click("IAPM.BuyConsumable1000");
            Click("IAPM.BtnInAppCl");
            Assert.False(IAPM.instance.InAppInfo.activeSelf);
            Assert.Equal(61, Rubies);
            // After 60 s both ad buffs have run out.
            Wait(60f);
            Assert.Equal(3, gm.KeyRate);
            Assert.False(gm.KeyRichBuff.activeSelf || gm.DrillOilBuff.activeSelf);
            Click("MenuM.MenuBtn"); // closing stops the countdowns
            Restart();
            Click("MenuM.MenuBtn");
            Click("MenuM.btnShop");
            Assert.True(Refused("GM.BtnADFreeKey")); // the ad stamps survive a restart
            Assert.True(Refused("GM.BtnADDrillOil"));
        }

        [Fact]
        public void Settings_switch_sound_background_music_language_and_open_links()
        {
            Game();
            var menu = MenuM.Instance;
            Click("MenuM.MenuBtn");
            Click("MenuM.btnSetting");
            Click("MenuM.BtnSetting_Sound");
            Assert.Equal("[ OFF ]", menu.SettingSoundText.text);
            Assert.Equal(0f, AudioListener.volume);
            // GetInt with default 1 returns 0 only if SOF was actually written as 0.
            Assert.Equal(0, PlayerPrefs.GetInt("SOF", 1));
            Click("MenuM.BtnSetting_Sound");
            Assert.Equal(1f, AudioListener.volume);
            Click("MenuM.BtnSetting_Background");
            var back = BackgroundCtrl.Instance;
            Assert.Equal("[바닷 속]", back.BackNameText.text);
            // Background 1 shows only the second of the three quads. Two more clicks wrap the
            // index back to 0, which is saved as NowB.
            Assert.Equal(new[] { false, true, false }, back.QuadBack.Select(q => q.activeSelf).ToArray());
            Click("MenuM.BtnSetting_Background");
            Click("MenuM.BtnSetting_Background");
            Assert.Equal(0, back.BackIdx);
            Assert.Equal(0, EncryptedPlayerPrefs.GetInt("NowB", -1));
            Click("MenuM.BtnSetting_BackBGM");
            Assert.Equal("[bgm2]", BackBGM.Instance.BgmText.text);
            Assert.Equal(1, PlayerPrefs.GetInt("BGM"));
            var lang = LanguageM.Instance;
            // The first switch goes from Korean (LG 1) to English (LG 0), and texts such as the
            // critical label change with it. The test expects two more clicks to return LG to 1.
            Click("LanguageM.Translation");
            Wait(0.1f);
            Assert.Equal(new[] { 0, 0 }, new[] { lang.isKorean, PlayerPrefs.GetInt("LG") });
            Assert.Equal("MENU", lang.MainMenu.text);
            Assert.Equal("CRITICAL!!\n+10M", GM.Instance.CriticalText.text);
            Click("LanguageM.Translation");
            Click("LanguageM.Translation");
            Wait(0.1f);
            Assert.Equal(1, PlayerPrefs.GetInt("LG"));
            Assert.Equal("메뉴", lang.MainMenu.text);
            Click("MenuM.BtnSetting_Coupon");
            // The shell's type command puts text into the input field; an unknown coupon shows the
            // warning and clears the field.
            Run("type MenuM.CouponInputField nothing");
            Click("MenuM.btnCouponOk");
            Assert.Equal("이미 사용하거나\n올바르지 않은 쿠폰입니다", GM.Instance.warningText.text);
            Assert.Equal("", menu.CouponInputField.text);
            Click("MenuM.btnCouponCl");
            Assert.False(menu.CouponImage.gameObject.activeSelf);
            Click("MenuM.BtnSetting_Cafe");
            Click("MenuM.BtnSetting_PrivacyPolicy");
            Click("MenuM.BtnSetting_Share");
            // The link and share buttons only log what they would open or share, so the log is the
            // place to check.
            Assert.Contains("OpenURL: http://cafe.naver.com/minevik", Out.ToString());
            Assert.Contains("OpenURL: https://cafe.naver.com/minevik/3", Out.ToString());
            Assert.Contains("share: 드릴키우기 | 노가다와 운빨의 운명적인 만남!", Out.ToString());
            Click("MenuM.BtnSetting_Update");
            Assert.True(menu.UpdateImage.gameObject.activeSelf);
            Click("MenuM.BtnUpdateImageOK");
            Assert.False(menu.UpdateImage.gameObject.activeSelf);
            Click("MenuM.BtnSetting_PlayImage");
            Assert.True(menu.PlayContentKR.activeSelf && !menu.PlayContentEN.activeSelf);
            Click("MenuM.BtnUpdatePlayImageOK");
            Assert.False(menu.PlayImage.gameObject.activeSelf);
        }

        [Fact]
        public void Cloud_save_then_load_restores_the_saved_game_after_a_restart()
        {
            Game();
            var menu = MenuM.Instance;
            Click("MenuM.MenuBtn");
            Click("MenuM.btnSetting");
            Click("MenuM.BtnSetting_Cloud");
            Assert.True(menu.CloudImage.activeSelf);
            // The replacement platform refuses every sign-in. finally puts the normal platform
            // back even if an assertion fails, so later steps can sign in.
            Social.Active = new Declined(); // the user does not sign in: the load gives up after 5 tries
            try
            {
                Click("MenuM.BtnCloudLoad");
                Click("MenuM.BtnCloudLoadOk");
                // The failed sign-in retries are expected to give up within 10.1 s, leaving the
                // failure text and clearing onLoading.
                Wait(10.1f);
            }
            finally { GooglePlayGames.PlayGamesPlatform.Activate(); }
            Assert.Equal("Fail\n로드 실패.", menu.CloudLoadText.text);
            Assert.False(GPGSLOGO.Instance.onLoading);
            // The result panel closes about 3 s after a result is shown.
            Wait(3.1f);
            Click("MenuM.BtnCloudLoad");
            Assert.Equal("데이터 로딩이 완료되면 게임이 종료됩니다. 재시작해주세요.", menu.CloudLoadText.text);
            Click("MenuM.BtnCloudLoadOk");
            // Loading before any save fails even when signed in.
            Assert.Equal("Fail\n로드 실패.", menu.CloudLoadText.text); // never saved
            Wait(3.1f);
            Assert.False(menu.CloudLoadImage.activeSelf);
            Click("MenuM.BtnCloudSave");
            Wait(0.1f);
            Assert.Equal("Success.\n저장 성공", menu.CloudLoadText.text);
            Assert.Contains("cloud: saved", Out.ToString());
            Assert.True(Refused("MenuM.BtnCloudSave")); // 1000 s cooldown
            // Rubies are earned after the save, so the later load should bring them back to 0.
            Click("GM.BtnEventOpen");
            Click("GM.BtnEvent 1");
            Assert.Equal(100, Rubies);
            Click("MenuM.BtnCloudLoad");
            Click("MenuM.BtnCloudLoadCL");
            Assert.False(menu.CloudLoadImage.activeSelf);
            Click("MenuM.BtnCloudLoad");
            Click("MenuM.BtnCloudLoadOk");
            Wait(1.2f);
            // A successful load asks the app to quit; the restart then reads the loaded values: no
            // rubies and event 1 unclaimed.
            Assert.True(Engine.QuitRequested);
            Restart();
            Assert.Equal(0, Rubies);
            Assert.Equal(0, PlayerPrefs.GetInt("ED1"));
            Click("MenuM.MenuBtn");
            Click("MenuM.btnSetting");
            Click("MenuM.BtnSetting_Cloud");
            // The save cooldown survives the restart.
            Assert.True(Refused("MenuM.BtnCloudSave"));
            Click("MenuM.BtnCloudImageClose");
            Assert.False(MenuM.Instance.CloudImage.activeSelf);
        }

        /// <summary>
        /// A social platform whose sign-in and score reports report failure through their
        /// callbacks, and whose local user is itself, with empty id and name.
        /// </summary>
        class Declined : UnityEngine.SocialPlatforms.ISocialPlatform, UnityEngine.SocialPlatforms.ILocalUser
        {
            public UnityEngine.SocialPlatforms.ILocalUser localUser { get { return this; } }
            public string id { get { return ""; } }
            public string userName { get { return ""; } }
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
            public void ShowLeaderboardUI() { }
        }

        [Fact]
        public void The_free_ruby_pays_1_2_s_later_and_rests_700_s_also_after_a_restart()
        {
            Game();
            // Only active CheckM objects are returned; the first is the button under test.
            var check = UnityEngine.Object.FindObjectsOfType<CheckM>(false)[0];
            Assert.True(check.ThisBtn.enabled);
            Click("CheckM.CheckOpen");
            Assert.True(check.CheckPanel.activeSelf);
            Assert.False(check.ThisBtn.enabled);
            // The free ruby arrives between 1.1 s and 1.3 s after opening, and the button then
            // rests; that rest survives a restart with the ruby kept.
            Wait(1.1f);
            Assert.Equal(0, Rubies);
            Wait(0.2f);
            Assert.Equal(1, Rubies);
            Assert.True(Refused("CheckM.CheckOpen"));
            Click("CheckM.CheckClose");
            Assert.False(check.CheckPanel.activeSelf);
            Restart();
            Assert.True(Refused("CheckM.CheckOpen"));
            Assert.Equal(1, Rubies);
        }

        [Fact]
        public void Each_event_pays_100_rubies_once()
        {
            Game();
            Click("GM.BtnEventOpen");
            Assert.True(GM.Instance.EventPanel.activeSelf);
            Click("GM.BtnEvent 3");
            Assert.Equal(100, Rubies);
            Assert.Equal(1, PlayerPrefs.GetInt("ED3"));
            Click("GM.BtnEvent 3");
            Assert.Equal("이미 받았습니다.", GM.Instance.warningText.text);
            // Each event index is tracked separately (ED3 for event 3), so event 10 still pays and
            // the total reaches 200.
            Click("GM.BtnEvent 10");
            Assert.Equal(200, Rubies);
            Click("GM.BtnEventClose");
            Assert.False(GM.Instance.EventPanel.activeSelf);
        }

        [Fact]
        public void Escape_asks_before_quitting()
        {
            Game();
            // The shell's key command presses Escape; Cancel closes the prompt without quitting,
            // OK requests quit.
            Run("key Escape");
            Assert.True(GM.Instance.ExitPanel.activeSelf);
            Assert.Equal("게임을 종료하시겠습니까?", GM.Instance.ExitText.text);
            Click("GM.BtnExitCancel");
            Assert.False(GM.Instance.ExitPanel.activeSelf);
            Assert.False(Engine.QuitRequested);
            Run("key Escape");
            Click("GM.BtnExitOk");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void The_mini_scene_and_back_keep_one_data_manager()
        {
            SeedRubies(12);
            Game();
            var data = DataM.Instance;
            Click("GM.BtnMiniGame");
            Assert.Equal("mini", Run("scene"));
            // The data manager object is kept across the switch to the mini scene, so the ruby
            // total shows there.
            Assert.True(data != null && data == DataM.Instance, "_DataM survives the load");
            Wait(0.1f);
            Assert.Equal("12", MGM.Instance.RubyText.text);
            Click("MGM.BtnMainGame");
            Wait(0.1f);
            Assert.Equal("game", Run("scene"));
            // Back in the game scene the kept manager is destroyed, leaving exactly one DataM and
            // one ADM.
            Assert.True(data == null);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<DataM>(true));
            Assert.Single(UnityEngine.Object.FindObjectsOfType<ADM>(true));
            Assert.Equal("12", GM.Instance.RubyText.text);
        }

        [Fact]
        public void The_lobby_shows_rubies_drill_need_items_cooldowns_floor_and_power()
        {
            SeedRubies(7);
            SeedDrill(5);
            // DATATIME is a comma-separated list whose first field is a DateTime in ToBinary form;
            // here mini game 1 ended 290 s ago.
            PlayerPrefs.SetString("DATATIME", DateTime.Now.AddSeconds(-290).ToBinary() + ",0,0"); // mini game 1 played 290 s ago
            Mini();
            Wait(0.1f);
            var mgm = MGM.Instance;
            Assert.Equal("7", mgm.RubyText.text);
            Assert.Equal(DataM.Instance.DrillName[0], mgm.DrillName.text);
            var need = Enumerable.Range(0, 8).Select(i => PlayerPrefs.GetInt("NUIL" + i + "0", -1)).ToArray();
            // Eight distinct need items are drawn, each from item indexes 0 to 39.
            Assert.Equal(8, need.Distinct().Count());
            Assert.All(need, n => Assert.InRange(n, 0, 39)); // from the items of drills up to 5 + 2
            Assert.Equal(DataM.Instance.ItemSprite[need[0]], mgm.NeedUpItemImage[0].sprite);
            // A need item that is not owned is drawn black.
            Assert.Equal(Color.black, mgm.NeedUpItemImage[0].color); // not owned
            Assert.False(mgm.Mini1Button.enabled);
            // With a 300 s rest and 290 s passed, about 10 s remain. The range 8 to 10 allows for
            // the time spent loading, and after 11 s the button is enabled again.
            Assert.InRange(int.Parse(mgm.Mini1CoolText.text.TrimEnd('s')), 8, 10);
            Assert.True(mgm.Mini2Button.enabled && mgm.Mini3Button.enabled);
            Assert.Equal("지하 1층 입장", mgm.StageNameText.text);
            Assert.Equal("0.5P", mgm.MyPowerText.text);
            Assert.Equal("드릴 피하기", LanguageMini.Instance.MainMiniGame1.text);
            // Drill images up to the best drill 5 are white; drill 6 and above are black.
            Assert.Equal(Color.white, mgm.DrillScrollImage[5].color);
            Assert.Equal(Color.black, mgm.DrillScrollImage[6].color);
            Wait(11f);
            Assert.True(mgm.Mini1Button.enabled);
        }

        [Fact]
        public void Mini_game_1_scores_passing_hurdles_until_one_hits_the_drill()
        {
            SeedRubies(5);
            Mini();
            var mgm = MGM.Instance;
            // Starting costs one ruby (5 → 4).
            Click("MGM.Btn_Mini1Start");
            Assert.Equal(4, Rubies);
            Assert.Equal("MGM.Mini1SubText = 장애물을 피해\\n최대한 멀리 가세요~!", Run("show MGM.Mini1SubText"));
            Assert.True(mgm.MiniGame1.activeSelf && !mgm.MiniMainPanel.activeSelf);
            Click("MGM.Btn_Mini1Left");
            Wait(0.1f);
            // Left moves the drill to x = -1.9 and right returns it to the centre at x = 0.
            Assert.Equal(new Vector3(-1.9f, 3, 0), mgm.MiniDrill1.transform.position);
            Click("MGM.Btn_Mini1Right");
            Wait(0.1f);
            Assert.Equal(new Vector3(0, 3, 0), mgm.MiniDrill1.transform.position);
            // Runs up to 120 s of simulated time until a hurdle ends the run.
            WaitUntil(() => mgm.Mini1GameOver.activeSelf, 120, "a hurdle hits the drill");
            int score = int.Parse(mgm.ScoreText.text);
            Assert.Equal(score, PlayerPrefs.GetInt("MNBS1"));
            Assert.Equal("점수 : " + score + " 점", mgm.Mini1ScoreText.text);
            // Worked example: score 37 pays 37 / 10 + 1 = 4 rubies, giving 4 + 4 = 8. The score is
            // also stored as the best and reported to the leaderboard.
            Assert.Equal(4 + score / 10 + 1, Rubies);
            Assert.Contains("leaderboard: LEADERBOARD_MINI1_ID " + score, Out.ToString());
            Assert.True(Refused("MGM.Btn_Mini1Left"));
            Click("MGM.Btn_Mini1Share");
            Assert.Contains("share: 드릴키우기 | [드릴 피하기] 내 점수는~??\n  " + score, Out.ToString());
            Click("MGM.Btn_Mini1OK");
            Assert.True(mgm.MiniMainPanel.activeSelf && !mgm.MiniGame1.activeSelf);
            Assert.True(Refused("MGM.Btn_Mini1Start")); // 300 s rest
        }

        [Fact]
        public void Mini_game_2_counts_taps_for_30_s()
        {
            SeedRubies(5);
            Mini();
            var mgm = MGM.Instance;
            Click("MGM.Btn_Mini2Start");
            Assert.Equal(4, Rubies);
            Assert.Equal("MGM.Mini2SubText = 제한 시간 내에\\n최대한 많이 연타해보세요~!", Run("show MGM.Mini2SubText"));
            // Taps are refused during the 3 s countdown.
            Assert.True(Refused("MGM.Btn_Mini2btn")); // 3 s to get ready
            Wait(3.1f);
            for (int i = 0; i < 5; i++) Click("MGM.Btn_Mini2btn");
            Assert.Equal("5회", mgm.Mini2ScoreText.text);
            // Each tap shows one more effect object, so five taps light five.
            Assert.Equal(5, mgm.ItemEffect.Count(e => e.activeSelf));
            // With 29 s of play gone the game is still running; it must end within 3 more seconds.
            Wait(29f);
            Assert.False(mgm.Mini2GameOver.activeSelf);
            WaitUntil(() => mgm.Mini2GameOver.activeSelf, 3, "30 s of taps");
            Assert.Equal("점수 : 5 점", mgm.Mini2ScoreOverText.text);
            // Five taps pay one ruby, taking the total from 4 to 5.
            Assert.Equal(5, Rubies);
            Assert.True(Refused("MGM.Btn_Mini2btn"));
            Click("MGM.Btn_Mini2Share");
            Assert.Contains("[드릴 누르기] 내 점수는~??\n  5점", Out.ToString());
            Click("MGM.Btn_Mini2OK");
            Assert.True(mgm.MiniMainPanel.activeSelf);
            Assert.True(Refused("MGM.Btn_Mini2Start"));
        }

        [Fact]
        public void Mini_game_3_goes_on_after_a_find_and_ends_on_a_miss()
        {
            SeedRubies(5);
            Mini();
            var mgm = MGM.Instance;
            Click("MGM.Btn_Mini3Start");
            Assert.Equal(4, Rubies);
            Assert.Equal("MGM.Mini3SubText = 드릴을 찾아주세요~!", Run("show MGM.Mini3SubText"));
            // Picks are refused while the cups shuffle, and again right after a pick.
            Assert.True(Refused("MGM.Btn_Mini3_123 0"));
            WaitUntil(() => mgm.Mini3Btn[0].enabled, 15, "the shuffle ends");
            Wait(0.2f);
            // Cup maps the head image x to a cup: -1.6 gives 0, 0 gives 1 and 1.6 gives 2.
            Click("MGM.Btn_Mini3_123 " + Cup(mgm));
            Assert.True(Refused("MGM.Btn_Mini3_123 0"));
            WaitUntil(() => mgm.Mini3ScoreText.text == "1", 3, "a find scores");
            WaitUntil(() => mgm.Mini3Btn[0].enabled, 15, "the faster shuffle ends");
            Wait(0.2f);
            // (cup + 1) % 3 always names a different cup, so this pick is a miss. The run ends
            // with score 1, which pays 2 rubies.
            Click("MGM.Btn_Mini3_123 " + (Cup(mgm) + 1) % 3);
            WaitUntil(() => mgm.Mini3GameOver.activeSelf, 2, "a miss ends the game");
            Assert.Equal(1, PlayerPrefs.GetInt("MNBS3"));
            Assert.Equal(4 + 2, Rubies);
            Assert.Contains("leaderboard: LEADERBOARD_MINI3_ID 1", Out.ToString());
            Click("MGM.Btn_Mini3Share");
            Assert.Contains("[드릴 찾기] 내 점수는~??", Out.ToString());
            Click("MGM.Btn_Mini3OK");
            Assert.True(mgm.MiniMainPanel.activeSelf);
            Assert.True(Refused("MGM.Btn_Mini3Start"));
        }

        // The cup the drill hides under, as the player sees it.
        static int Cup(MGM mgm) { return (int)Math.Round(mgm.HeadImage[1].transform.position.x / 1.6f) + 1; }

        [Fact]
        public void The_dungeon_race_is_won_by_tapping_faster_than_the_enemy()
        {
            SeedRubies(0);
            SeedDrill(39);
            // MYPOWER 2 makes floor 1 take 50 taps, per the existing comment.
            PlayerPrefs.SetFloat("MYPOWER", 2f); // 50 taps for floor 1
            Mini();
            var mgm = MGM.Instance;
            Click("MGM.Btn_MainGameStart");
            Assert.True(mgm.MainGamePanl.activeSelf && !mgm.MiniMainPanel.activeSelf);
            Assert.Equal("MGM.MainSubText = 상대 드릴보다 더 빠르게\\n땅을 파주세요!", Run("show MGM.MainSubText"));
            // Taps are refused during the 3 s countdown before the race.
            Assert.True(Refused("MGM.Btn_MyButton"));
            Wait(3.1f);
            // Exactly 50 taps clear floor 1: 5 rubies, STAGE 2, and the next floor's name.
            for (int i = 0; i < 50; i++) Click("MGM.Btn_MyButton");
            Assert.True(mgm.GameOverPanel.activeSelf);
            Assert.Equal("지하 1층 돌파!", mgm.GameOverText.text);
            Assert.Equal(5, Rubies);
            Assert.Equal(2, PlayerPrefs.GetInt("STAGE"));
            Assert.Equal("지하 2층 입장", mgm.StageNameText.text);
            Assert.Contains(mgm.Mypieces, p => p.activeSelf);
            Assert.True(Refused("MGM.Btn_MyButton"));
            Click("MGM.Btn_BackMove");
            Assert.True(mgm.MiniMainPanel.activeSelf && !mgm.GameOverPanel.activeSelf);
            Click("MGM.Btn_MainGameStart");
            Wait(3.1f);
            // Without taps the enemy finishes after 100 steps of 0.4 s, which is 40 s, inside the
            // 45 s limit. A loss pays nothing and keeps STAGE at 2.
            WaitUntil(() => mgm.GameOverPanel.activeSelf, 45, "the enemy wins"); // 100 steps of 0.4 s
            Assert.Equal("돌파 실패...", mgm.GameOverText.text);
            Assert.False(mgm.RubyGetText.activeSelf);
            Assert.Equal(5, Rubies);
            Assert.Equal(2, PlayerPrefs.GetInt("STAGE"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Power_up_spends_the_8_need_items_and_10_rubies(bool owned)
        {
            SeedRubies(10);
            SeedDrill(5);
            // Range(370) owns every item, so all eight need items are held.
            if (owned) SeedItems(Range(370));
            Mini();
            var mgm = MGM.Instance;
            var need = Enumerable.Range(0, 8).Select(i => PlayerPrefs.GetInt("NUIL" + i + "0")).ToArray();
            Click("MGM.BtnUp");
            if (!owned)
            {
                Assert.Equal("필요 수집품이 부족합니다.", mgm.warningText.text);
                Assert.Equal("0.5P", mgm.MyPowerText.text);
                return;
            }
            Assert.Equal(0, Rubies);
            // The upgrade spends 10 rubies and raises power from 0.5 to 0.8.
            Assert.Equal(0.8f, PlayerPrefs.GetFloat("MYPOWER"), 5);
            Assert.Equal("0.8P", mgm.MyPowerText.text);
            Assert.All(need, n => Assert.False(DataM.Instance.isItem[n]));
            // The eight need items are removed, leaving 362 owned, and a new need list is drawn.
            Assert.Equal(370 - 8, DataM.Instance.isItem.Count(x => x));
            Assert.NotEqual(need, Enumerable.Range(0, 8).Select(i => PlayerPrefs.GetInt("NUIL" + i + "0")).ToArray());
            Assert.True(mgm.UpWhiteImage.gameObject.activeSelf);
        }

        [Fact]
        public void The_lobby_drill_is_chosen_among_owned_and_hidden_drills()
        {
            SeedDrill(5);
            PlayerPrefs.SetInt("HDTM", 1);
            Mini();
            var mgm = MGM.Instance;
            Assert.Equal("대표 드릴 선택", mgm.DrillScrollText.text);
            Click("MGM.BtnDrillScroll");
            Assert.True(mgm.DrillScroll.activeSelf && mgm.DrillScrollHidden.activeSelf);
            Assert.Equal("닫기", mgm.DrillScrollText.text);
            Click("MGM.BtnDrillScrollImage 3");
            Assert.Equal(3, PlayerPrefs.GetInt("MD"));
            Assert.Equal(DataM.Instance.DrillName[3], mgm.DrillName.text);
            Click("MGM.BtnDrillScrollImage 6");
            // Drill 6 is above the best drill 5, so the choice stays at 3.
            Assert.Equal(3, mgm.MainDrill);
            Click("MGM.BtnHiddenDrillScrollImage 1");
            // Hidden drill 1 is stored as 76, after the 75 regular drills. With HDTM 1, hidden
            // drill 2 is not taken and MD stays 76.
            Assert.Equal(75 + 1, mgm.MainDrill);
            Assert.Equal("모자 드릴", mgm.DrillName.text);
            Click("MGM.BtnHiddenDrillScrollImage 2");
            Assert.Equal(76, PlayerPrefs.GetInt("MD"));
            Click("MGM.BtnDrillScroll");
            Assert.False(mgm.DrillScroll.activeSelf);
            Assert.Equal("대표 드릴 선택", mgm.DrillScrollText.text);
        }

        [Fact]
        public void Rankings_show_the_boards_and_sign_in_reports_the_floor()
        {
            PlayerPrefs.SetInt("STAGE", 4);
            Mini();
            Click("GPGSM.Btn_GoogleLogin");
            Assert.Equal(Social.localUser.userName, GPGSM.Instance.txtID.text);
            Assert.Contains("leaderboard: LEADERBOARD_MINI_ID 4", Out.ToString());
            Click("GPGSM.Btn_ReaderBoardShow");
            Click("GPGSM.Btn_ReaderBoardShowMini1");
            Click("GPGSM.Btn_ReaderBoardShowMini3");
            // Each of the three board buttons is expected to log one line naming the floor board
            // with floor 4.
            Assert.Equal(3, Count("leaderboards: LEADERBOARD_MINI_ID 4"));
            Click("MGM.RANK");
            // The RANK button only shows a warning.
            Assert.Equal("준비 중입니다.", MGM.Instance.warningText.text);
        }

        [Theory]
        [InlineData(new[] { 0f, 0f, 0f, 1f }, 16515072f)]   // 63 << 18
        [InlineData(new[] { 1f, 1f, 1f, 1f }, 16777215f)]   // all 24 bits
        [InlineData(new[] { 2f, -1f, 0.5f, 0f }, 127039f)]  // clamped: 63 + (31 << 12)
        [InlineData(new[] { 1f, 0.5f, 0f }, 32767f)]        // 255 + (127 << 8)
        [InlineData(new[] { 0f, 1f }, 16773120f)]           // 4095 << 12
        [InlineData(new[] { 0.5f, 2f }, 16775167f)]         // 2047 + (4095 << 12)
        public void Packer_packs_channels_into_one_float(float[] v, float packed)
        {
            // Four channels use 6 bits each, three use 8 and two use 12, so every packed value
            // fits in 24 bits and a float holds it exactly. Inputs are clamped to 0..1 and scaled
            // down to whole steps: 0.5 × 63 = 31.5 becomes 31.
            if (v.Length == 4)
            {
                Assert.Equal(packed, Packer.ToFloat(v[0], v[1], v[2], v[3]));
                Assert.Equal(packed, Packer.ToFloat(new Vector4(v[0], v[1], v[2], v[3])));
            }
            else if (v.Length == 3) Assert.Equal(packed, Packer.ToFloat(v[0], v[1], v[2]));
            else Assert.Equal(packed, Packer.ToFloat(v[0], v[1]));
        }

        [Fact]
        public void The_effect_demo_scene_sets_time_opens_captures_and_closes_its_dialog()
        {
            Engine.LoadScene("UIEffect_Demo");
            Engine.Frame();
            var demo = UnityEngine.Object.FindObjectsOfType<UIEffect_Demo>(false)[0];
            var dialog = UnityEngine.Object.FindObjectsOfType<UIEffect_Demo_Dialog>(false)[0];
            Assert.True(demo.GetComponent<RectMask2D>().enabled);
            Click("UIEffect_Demo.SetTimeScale 0.5");
            // The demo sets Time.timeScale directly, and opening the dialog captures its
            // background image.
            Assert.Equal(0.5f, Time.timeScale);
            Click("UIEffect_Demo.Open Dialog");
            Assert.True(dialog.gameObject.activeSelf);
            Assert.True(dialog.GetComponentInChildren<UIEffectCapturedImage>().captured);
            Click("UIEffect_Demo.Capture Dialog");
            Click("UIEffect_Demo.Close Dialog");
            Click("UIEffect_Demo_Dialog.Close");
            // The dialog's Animator records every trigger in order, including the two Close calls.
            Assert.Equal(new[] { "Open", "Capture", "Close", "Close" }, dialog.GetComponent<Animator>().triggers.ToArray());
            // Closed deactivates the dialog and Open activates it again.
            Click("UIEffect_Demo_Dialog.Closed");
            Assert.False(dialog.gameObject.activeSelf);
            Click("UIEffect_Demo_Dialog.Open");
            Assert.True(dialog.gameObject.activeSelf);
            // Passing false switches the canvas to camera mode and true back to overlay.
            Click("UIEffect_Demo.SetCanvasOverlay False");
            Assert.Equal(RenderMode.ScreenSpaceCamera, demo.GetComponent<Canvas>().renderMode);
            Click("UIEffect_Demo.SetCanvasOverlay True");
            Assert.Equal(RenderMode.ScreenSpaceOverlay, demo.GetComponent<Canvas>().renderMode);
        }
    }
}
