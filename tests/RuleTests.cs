// The rules, branches and error paths the jobs rest on, related cases grouped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class RuleTests : GameTest
    {
        /// <summary>
        /// Two rounds run in one test. The first round checks that owned items, rare items and
        /// per-item range upgrades survive a Restart. The second round seeds saves built with
        /// shorter arrays and checks that loading grows them to the current sizes.
        /// </summary>
        [Fact]
        public void DataM_item_and_rare_item_saves_round_trip_and_older_shorter_saves_grow()
        {
            Game();
            var dm = DataM.Instance;
            dm.GetItem(5);
            dm.GetItem(369);
            dm.GetItemRoyal(3);
            // GetItemRoyalRange(4) is called twice on purpose. The assertion below expects 18,
            // while an untouched entry such as index 5 reads 10, so the two calls must both count.
            dm.GetItemRoyalRange(4);
            dm.GetItemRoyalRange(4);
            Restart();
            dm = DataM.Instance;
            // Only indices 5 and 369 may come back true. Index 369 is the last slot scanned, so
            // losing the array's end on save would show up here.
            Assert.Equal(new[] { 5, 369 }, Range(370).Where(i => dm.isItem[i]).ToArray());
            Assert.Equal(2, dm.HasItem);
            Assert.Equal(new[] { 3 }, Range(58).Where(i => dm.isItemRoyal[i]).ToArray());
            Assert.Equal(1, dm.HasItemRoyal);
            Assert.Equal(18, dm.ItemRoyalRange[4]);
            Assert.Equal(10, dm.ItemRoyalRange[5]);

            // A game saved before the last items and rare items were added.
            Engine.Reset();
            // The item save holds 300 flags, which is fewer than the 370 slots scanned above.
            PlayerPrefs.SetString("ITEMSAVE", Serialize(new DataM.ISITEMSAVE { isItemSave = Enumerable.Repeat(true, 300).ToArray() }));
            SeedRoyal(50, Enumerable.Repeat(true, 50).ToArray(), 30);
            Game();
            dm = DataM.Instance;
            // HasItem counts the 300 loaded flags. The slots from 300 up are new, so they must
            // read false rather than throw or wrap.
            Assert.Equal(300, dm.HasItem);
            Assert.True(dm.isItem[299] && !dm.isItem[300] && !dm.isItem[369]);
            Assert.True(dm.isItemRoyal[49] && !dm.isItemRoyal[50]);
            // Index 49 keeps its seeded 30. The grown entries 50 and 57 take the same 10 that an
            // untouched range showed in the first round.
            Assert.Equal(new[] { 30, 10, 10 }, new[] { dm.ItemRoyalRange[49], dm.ItemRoyalRange[50], dm.ItemRoyalRange[57] });
            Assert.Equal(50, dm.HasItemRoyal);
        }

        /// <summary>
        /// Each key is loaded with a serialized System.Version in place of the type its loader
        /// expects. The load must fail with SerializationException, not hand back a wrongly typed
        /// object.
        /// </summary>
        [Theory]
        [InlineData("ITEMSAVE")]
        [InlineData("ITEMROYALSAVE")]
        [InlineData("GMTIMEDATA")]
        public void DataM_refuses_saves_holding_other_types(string key)
        {
            Game();
            var dm = DataM.Instance;
            PlayerPrefs.SetString(key, Serialize(new Version(1, 2)));
            // This picks the DataM loader that reads the key under test, so one theory covers all
            // three saves.
            Action load = key == "ITEMSAVE" ? dm.Get_ItemSave : key == "GMTIMEDATA" ? (Action)dm.Get_GMTimeData : dm.Get_ItemRoyalSave;
            Assert.Throws<SerializationException>(load);
        }

        /// <summary>
        /// The plain prefs RNS and DTMS seed an old-style save. The "Antti" flag set to 1 shows
        /// that the move has run, and a second move must not happen.
        /// </summary>
        [Fact]
        public void DataM_moves_old_plain_saves_into_the_obscured_ones_once()
        {
            PlayerPrefs.SetInt("RNS", 33);
            PlayerPrefs.SetInt("DTMS", 4);
            Game();
            Assert.Equal(33, Rubies);
            Assert.Equal(4, GM.Instance.DrillTypeMax);
            Assert.Equal(1, PlayerPrefs.GetInt("Antti"));
            Click("GM.BtnEventOpen");
            Click("GM.BtnEvent 1");
            // RNS is changed after the move has already run. If a restart copied it again, Rubies
            // would become 99 instead of 133.
            PlayerPrefs.SetInt("RNS", 99);
            Restart();
            // 133 is the migrated 33 plus the 100 that the event button paid in this session.
            Assert.Equal(133, Rubies);
            Assert.Equal("133", GM.Instance.RubyText.text);
        }

        /// <summary>
        /// Every source feeding the cloud string is seeded with a distinct value, so a swapped or
        /// dropped field shows up as a wrong position.
        /// </summary>
        [Fact]
        public void GPGSLOGO_cloud_data_round_trips_all_41_values()
        {
            EncryptedPlayerPrefs.SetInt("FS", 1);
            SeedRubies(123);
            SeedDrill(20, 19);
            ObscuredPrefs.SetInt("KNAT", 77);
            ObscuredPrefs.SetInt("RKNAT", 3);
            EncryptedPlayerPrefs.SetInt("RBR", 62);
            EncryptedPlayerPrefs.SetInt("DVS", 5);
            EncryptedPlayerPrefs.SetInt("REVIEW", 1);
            EncryptedPlayerPrefs.SetInt("GON", 14);
            EncryptedPlayerPrefs.SetInt("IRON", 6);
            EncryptedPlayerPrefs.SetFloat("ADS", 3f);
            PlayerPrefs.SetInt("HI", 9);
            PlayerPrefs.SetInt("BDN", 31);
            SeedItems(1, 2, 3, 100);
            SeedRoyal(58, new[] { true, false, true }, 22);
            // For i = 1 to 10, i % 2 gives 1,0,1,0,…,0. That is the alternating run at the head of
            // the second expectation below.
            for (int i = 1; i <= 10; i++) PlayerPrefs.SetInt("ED" + i, i % 2);
            var ints = new Dictionary<string, int> { { "FIQ", 2 }, { "FDQ", 1 }, { "IGNQ", 20 }, { "BGNQ", 17 }, { "GGNQ", 18 },
                { "IRGNQ", 32 }, { "LG", 0 }, { "STAGE", 7 }, { "HDTM", 0 }, { "MD", 3 }, { "MNBS1", 12 }, { "MNBS3", 4 } };
            foreach (var kv in ints) PlayerPrefs.SetInt(kv.Key, kv.Value);
            PlayerPrefs.SetFloat("MYPOWER", 1.1f);
            PlayerPrefs.SetString("DATATIME", "1,2,3");
            ObscuredPrefs.SetInt("ADAT", 1);
            Game();
            // CloudSave drives the menu and returns the joined string held by GPGSLOGO.
            string saved = CloudSave();
            var values = saved.Split(new[] { "~~~" }, StringSplitOptions.None);
            // The values are split on "~~~", and exactly 41 fields must result.
            Assert.Equal(41, values.Length);
            // The first 14 fields follow the seeded rubies, drill, key and counter values in their
            // cloud order. The two fields after them are left out of both checks.
            Assert.Equal(new[] { "1", "123", "20", "77", "3", "19", "62", "5", "1", "14", "6", "3", "9", "31" }, values.Take(14).ToArray());
            // MYPOWER's 1.1 sits between STAGE's 7 and HDTM's 0 here, so the cloud order differs
            // from the order the dictionary was seeded in.
            Assert.Equal(new[] { "1", "0", "1", "0", "1", "0", "1", "0", "1", "0", "2", "1", "20", "17", "18", "32", "0", "7", "1.1", "0", "3", "12", "4", "1,2,3", "1" },
                values.Skip(16).ToArray());

            // NewPrefs empties local storage, so anything the loaded game shows must come from the
            // cloud copy.
            NewPrefs(); // another phone, the same cloud
            Game();
            Click("MenuM.MenuBtn");
            Click("MenuM.btnSetting");
            Click("MenuM.BtnSetting_Cloud");
            Click("MenuM.BtnCloudLoad");
            Click("MenuM.BtnCloudLoadOk");
            // Loading ends with a quit request after a short delay. The test waits for that delay,
            // then restarts to read the restored prefs.
            Wait(1.2f);
            Assert.True(Engine.QuitRequested);
            Restart();
            // A byte-for-byte equal second save proves that all 41 values were written back.
            Assert.Equal(saved, CloudSave());
        }

        /// <summary>
        /// The helper opens the cloud panel from the main menu and saves. It fails fast if the
        /// panel does not show its success text.
        /// </summary>
        static string CloudSave()
        {
            Click("MenuM.MenuBtn");
            Click("MenuM.btnSetting");
            Click("MenuM.BtnSetting_Cloud");
            Click("MenuM.BtnCloudSave");
            Assert.Equal("Success.\n저장 성공", MenuM.Instance.CloudLoadText.text);
            return GPGSLOGO.Instance.saveData;
        }

        /// <summary>
        /// Each row gives a quest button, the pref holding that quest's current target, the ruby
        /// reward per claim, and the targets expected after each accepted click.
        /// </summary>
        [Theory]
        [InlineData("QuestM.Btn_ItemGetNumQuest", "IGNQ", 5, new[] { 20, 30 })]
        [InlineData("QuestM.Btn_BoxGetNumQuest", "BGNQ", 10, new[] { 17, 28, 47 })]
        [InlineData("QuestM.Btn_GiftGetNumQuest", "GGNQ", 10, new[] { 18, 32 })]
        [InlineData("QuestM.Btn_ItemRoyalGetNumQuest", "IRGNQ", 10, new[] { 18, 32 })]
        public void QuestM_targets_grow_while_the_count_still_reaches_them(string button, string key, int ruby, int[] targets)
        {
            // Rubies start at 0, so the final total equals the reward times the number of accepted
            // claims.
            SeedRubies(0);
            SeedItems(Range(25));               // 25 items
            PlayerPrefs.SetInt("BDN", 30);      // 30 boxes dug
            EncryptedPlayerPrefs.SetInt("GON", 20);  // 20 gift boxes opened
            EncryptedPlayerPrefs.SetInt("IRON", 20); // 20 rare boxes opened
            Game();
            Click("MenuM.MenuBtn");
            Click("MenuM.btnQuest");
            var seen = new List<int>();
            while (seen.Count < 5 && Run("click " + button) == "clicked " + button) seen.Add(PlayerPrefs.GetInt(key));
            Assert.Equal(targets, seen.ToArray());
            // The rewards land after a delay, so Rubies is read only after waiting.
            Wait(1.3f);
            // For the box quest, 3 claims times 10 rubies must give 30.
            Assert.Equal(ruby * targets.Length, Rubies);
        }

        /// <summary>
        /// FREETIME holds DateTime.ToBinary of the last claim. A claim 690 s old leaves 10 s of a
        /// 700 s cooldown.
        /// </summary>
        [Theory]
        [InlineData("690 s ago", 10)]
        [InlineData("not a time", 0)]
        [InlineData("9223372036854775807", 0)] // out of DateTime's range
        public void CheckM_rests_700_s_from_the_saved_claim_and_ignores_a_bad_one(string freetime, int offFor)
        {
            // Only the first row builds a real timestamp. The other rows store their raw text
            // unchanged.
            PlayerPrefs.SetString("FREETIME", freetime == "690 s ago" ? DateTime.Now.AddSeconds(-690).ToBinary().ToString() : freetime);
            Game();
            var check = UnityEngine.Object.FindObjectsOfType<CheckM>(false)[0];
            var button = check.ThisBtn;
            Assert.Equal(offFor == 0, button.enabled);
            Assert.Equal(offFor != 0, check.CoolImage.gameObject.activeSelf); // the countdown ran (a bad time throws nothing)
            if (offFor == 0) return;
            // After 8.5 of the 10 s the button is still off. Two seconds later, at 10.5 s, it is
            // back on, which brackets the end of the cooldown.
            Wait(offFor - 1.5f);
            Assert.False(button.enabled);
            Wait(2f);
            Assert.True(button.enabled);
        }

        /// <summary>
        /// Each code is redeemed once, then tried again both in the same session and after a
        /// restart. The repeat must be refused both times without paying.
        /// </summary>
        [Theory]
        [InlineData("drilldrill")]
        [InlineData("indies777")]
        [InlineData("newschool")]
        public void Coupons_pay_100_rubies_once_also_after_a_restart(string code)
        {
            Game();
            Click("MenuM.MenuBtn");
            Click("MenuM.btnSetting");
            Click("MenuM.BtnSetting_Coupon");
            Run("type MenuM.CouponInputField " + code);
            Click("MenuM.btnCouponOk");
            Assert.False(MenuM.Instance.CouponImage.gameObject.activeSelf);
            // Rubies arrive after an animation, so the test polls for up to 4 s instead of
            // asserting at once.
            WaitUntil(() => Rubies == 100, 4, "30 rubies fly, then the count");
            for (int pass = 0; pass < 2; pass++)
            {
                // Pass 0 repeats the code at once. Pass 1 restarts first, so the used-code record
                // must come from saved prefs, not from memory.
                if (pass == 1)
                {
                    Restart();
                    Click("MenuM.MenuBtn");
                    Click("MenuM.btnSetting");
                }
                Click("MenuM.BtnSetting_Coupon");
                Run("type MenuM.CouponInputField " + code);
                Click("MenuM.btnCouponOk");
                Assert.Equal("이미 사용하거나\n올바르지 않은 쿠폰입니다", GM.Instance.warningText.text);
                Wait(2.1f);
                Assert.Equal(100, Rubies);
            }
        }

        /// <summary>
        /// Setting KeyRate to 1 makes every box a key box, yet the first box of a fresh game must
        /// still give item 0 and mark the game as started.
        /// </summary>
        [Fact]
        public void BoxCtrl_first_box_of_a_new_game_is_item_0_even_when_keys_are_due()
        {
            EncryptedPlayerPrefs.SetInt("RBR", 1000);
            Game();
            var gm = GM.Instance;
            Assert.True(gm.TutorialPanel[0].activeSelf);
            gm.KeyRate = 1; // as under "key rich": every box would hold keys
            Click("GM.BtnDig");
            Click("BoxCtrl.ClickBox");
            Assert.Equal(0, BoxCtrl.RandomItem);
            Assert.True(DataM.Instance.isItem[0]);
            Assert.Equal(1, DataM.Instance.isGameFirst);
            Assert.Equal(1, EncryptedPlayerPrefs.GetInt("FS", 0));
            Assert.Equal(1, PlayerPrefs.GetInt("FIQ"));
            Assert.True(gm.TutorialPanel[1].activeSelf);
            Assert.True(gm.FindNeedText.gameObject.activeSelf); // item 0 is the basic drill's need item
            // Keys start at 10 and each dig costs 1, so 9 remain after the first box.
            Assert.Equal(9, Keys);
            Wait(0.6f);
            Click("GM.BtnDig");
            Click("BoxCtrl.ClickBox");
            Assert.Equal(-1, BoxCtrl.RandomItem); // from then on keys come
            Wait(1.3f);
            // The second dig takes keys to 8, and a key box adds 3, giving 11.
            Assert.Equal(11, Keys);
        }

        /// <summary>
        /// Part one checks that a new game's 10 m drill stalls. An upgrade lets it dig past that
        /// limit, and switching back to the shallow drill stops digging again. Part two checks that
        /// at the last drill every upgrade reports MAX and spends nothing.
        /// </summary>
        [Fact]
        public void GM_a_deeper_drill_digs_past_the_old_limit_and_growth_stops_at_the_tables_end()
        {
            SeedRubies(10);
            Game(); // a new game
            var gm = GM.Instance;
            Assert.True(gm.TutorialPanel[0].activeSelf);
            Click("GM.BtnTutorialOk 1");
            Assert.False(gm.TutorialPanel[0].activeSelf);
            // Ten digs exhaust drill 1's depth, so digging stops and isDrillDig is false.
            for (int i = 0; i < 10; i++) Click("GM.BtnDig");
            Assert.False(GM.isDrillDig);
            Click("MenuM.MenuBtn");
            Click("GM.BtnDrillUpRuby"); // drill 1 reaches 50 m
            Assert.True(GM.isDrillDig);
            Assert.False(gm.ReplayButton.activeSelf);
            Assert.True(gm.TutorialPanel[2].activeSelf); // the first upgrade shows tutorial 3, then 4
            Click("GM.BtnTutorialOk 3");
            Assert.True(gm.TutorialPanel[3].activeSelf);
            Click("GM.BtnTutorialOk 4");
            Assert.False(gm.TutorialPanel[3].activeSelf);
            Click("GM.BtnDig");
            // The upgraded drill goes one metre past the old 10 m limit.
            Assert.Equal("11 M", gm.DepthText.text);
            Click("GM.BtnDrillSelect 0"); // back to the 10 m drill: stopped
            Assert.False(GM.isDrillDig);
            Assert.True(gm.ReplayButton.activeSelf);

            // A fresh state seeded at drill 74 with large balances, so any upgrade that spent
            // would change the totals checked at the end.
            Engine.Reset();
            SeedRubies(1000);
            SeedDrill(74, 74);
            ObscuredPrefs.SetInt("KNAT", 1000);
            EncryptedPlayerPrefs.SetInt("DVS", 46);
            EncryptedPlayerPrefs.SetFloat("ADS", 24f);
            Game();
            gm = GM.Instance;
            Assert.Equal(new[] { "MAX", "MAX", "MAX" }, new[] { gm.DrillUpRubyText.text, gm.DigCostText.text, gm.AutoCostText.text });
            Click("MenuM.MenuBtn");
            foreach (var b in new[] { "GM.BtnDrillUpRuby", "GM.BtnDrillUpItem", "GM.BtnDigUp", "GM.BtnAutoDrillUp" })
            {
                // The warning is cleared before each press, so a MAX left over from the previous
                // button cannot pass the check.
                gm.warningText.text = "";
                Click(b);
                Assert.Equal("MAX", gm.warningText.text);
            }
            // Rubies, keys and the drill maximum are all unchanged after four refused upgrades.
            Assert.Equal(new[] { 1000, 1000, 74 }, new[] { Rubies, Keys, gm.DrillTypeMax });
        }

        [Fact]
        public void A_protected_value_changed_in_the_prefs_file_quits_the_game_or_reads_as_the_default()
        {
            SeedRubies(50);
            SeedDrill(3, 3);
            // A cheater edits the file: the obscured values and the checksummed drill type get a digit changed.
            string file = Environment.GetEnvironmentVariable("DRILL_PREFS");
            // Each prefs line holds three space-separated fields, and the key and value are Base64
            // of UTF-8 text. For keys starting "OP" and for "DT", the first character of the value
            // becomes "2" if it was "1", and "1" otherwise. The value is then re-encoded, and the
            // first field is kept as it stood.
            System.IO.File.WriteAllLines(file, System.IO.File.ReadAllLines(file).Select(line =>
            {
                var p = line.Split(' ');
                string key = Text(p[1]), value = Text(p[2]);
                if (key.StartsWith("OP") || key == "DT") value = (value[0] == '1' ? "2" : "1") + value.Substring(1);
                return p[0] + " " + p[1] + " " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));
            }).ToArray());
            // The edited file is read on a cold start through the LOGO scene. The wait covers the
            // delay before the quit request.
            Engine.Reset();
            Engine.LoadScene("LOGO");
            Wait(1.2f);
            Assert.True(Engine.QuitRequested); // DataM's alteration handler quits
            Assert.Equal(0, GM.Instance.DrillType); // the broken checksum reads as the default
        }

        /// <summary>
        /// Decodes one Base64 field of the prefs file as UTF-8 text.
        /// </summary>
        static string Text(string base64) { return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(base64)); }

        [Fact]
        public void ObjectPool_lends_more_keys_than_it_holds()
        {
            EncryptedPlayerPrefs.SetInt("FS", 1);
            EncryptedPlayerPrefs.SetInt("RBR", 1000);
            Game();
            // With every box holding keys, four simultaneous boxes need more key objects in flight
            // than a small pool holds.
            GM.Instance.KeyRate = 1; // as under "key rich": every box holds three keys
            Click("GM.BtnAutoOpen");
            for (int i = 0; i < 4; i++) Click("GM.BtnDig"); // four boxes open together: 12 keys in flight
            Wait(2.5f);
            // Start with 10 keys, spend 4 on digs, and receive 12 back, for 18.
            Assert.Equal(10 - 4 + 12, Keys);
            // This turns auto-open off again, since the button toggles it.
            Click("GM.BtnAutoOpen");
        }

        /// <summary>
        /// Run replies in text: "refused: … is hidden" or "… is disabled" for presses it will not
        /// make. Unknown names are echoed back, and "show" reports an object's active state.
        /// </summary>
        [Fact]
        public void Player_presses_only_live_buttons_and_names_what_it_cannot_find()
        {
            Game();
            Assert.Equal("refused: MenuM.btnShop is hidden", Run("click MenuM.btnShop")); // the menu is closed
            Assert.DoesNotContain("MenuM.btnShop", Run("buttons"));
            Click("MenuM.MenuBtn");
            Assert.Contains("MenuM.btnShop", Run("buttons"));
            // Opening the check panel disables its own open button, which the next refusal relies
            // on.
            Click("CheckM.CheckOpen");
            Assert.Equal("refused: CheckM.CheckOpen is disabled", Run("click CheckM.CheckOpen"));
            Assert.Contains("GM.Nothing", Run("click GM.Nothing"));
            Assert.Contains("Nothing", Run("show Nothing.Field"));
            Assert.Contains("Field", Run("show GM.Field"));
            Assert.Equal("GM.ExitPanel = inactive", Run("show GM.ExitPanel"));
            Assert.Equal("game", Run("scene"));
        }

        /// <summary>
        /// HDTM -1 means no hidden drill. Clearing floor 50 sets it to 0 and floor 100 sets it to
        /// 1, while floors in between leave it unchanged.
        /// </summary>
        [Theory]
        [InlineData(38, 1, -1, -1)]  // the Yellow Dragon drill (39) opens the dungeon
        [InlineData(39, 49, -1, -1)]
        [InlineData(39, 50, -1, 0)]  // a hidden drill at floor 50
        [InlineData(39, 99, 0, 0)]
        [InlineData(39, 100, 0, 1)]  // and every 50 floors on
        public void MGM_dungeon_needs_drill_39_and_gives_a_hidden_drill_every_50_floors(int drill, int stage, int hidden, int hiddenAfter)
        {
            SeedDrill(drill);
            PlayerPrefs.SetInt("STAGE", stage);
            PlayerPrefs.SetInt("HDTM", hidden);
            // Integer division sets the power per tap. Stage 1 gives 0, raised to 100; stage 49
            // gives 4500; stage 100 gives 10000. Power is a fiftieth of that, so exactly 50 taps
            // clear the floor.
            int range = Math.Max(100, stage / 5 * 500);
            PlayerPrefs.SetFloat("MYPOWER", range / 50f); // 50 taps win
            Mini();
            var mgm = MGM.Instance;
            Click("MGM.Btn_MainGameStart");
            // Drills up to 38 are refused with a warning, and the game panel never opens.
            if (drill <= 38)
            {
                Assert.Equal("황룡 드릴부터 입장할 수 있습니다.", mgm.warningText.text);
                Assert.False(mgm.MainGamePanl.activeSelf);
                return;
            }
            Wait(3.1f);
            for (int i = 0; i < 50; i++) Click("MGM.Btn_MyButton");
            Assert.Equal("지하 " + stage + "층 돌파!", mgm.GameOverText.text);
            Assert.Equal(stage + 1, PlayerPrefs.GetInt("STAGE"));
            Assert.Equal(hiddenAfter, PlayerPrefs.GetInt("HDTM"));
            Wait(2f);
            // The new-drill panel appears only when the floor changed HDTM. Its text and its
            // scroll image's colour are indexed by the new HDTM value.
            Assert.Equal(hiddenAfter != hidden, mgm.NewDrillPanel.activeSelf);
            if (hiddenAfter == hidden) return;
            Assert.Equal(new[] { "토끼 드릴", "모자 드릴" }[hiddenAfter], mgm.NewDrillText.text);
            Assert.Equal(Color.white, mgm.HiddenDrillScrollImage[hiddenAfter].color);
            Click("MGM.NewDrillOK");
            Assert.False(mgm.NewDrillPanel.activeSelf);
        }

        [Fact]
        public void BackgroundCtrl_recycles_its_holes_as_the_drill_goes_down()
        {
            // Drill 2 reaches 100 m, which leaves enough depth for 50 digs. Each dig waits 0.15 s
            // so the holes finish moving before positions are read.
            SeedDrill(2, 2); // 100 m deep
            Game();
            var back = BackgroundCtrl.Instance;
            Func<int, float> y = i => back.Hole[i].transform.position.y;
            for (int dig = 1; dig <= 50; dig++)
            {
                Click("GM.BtnDig");
                Wait(0.15f);
                // The checks at chosen digs trace the recycle order. Hole 0 leads, then hole 1
                // rises to 4.5/-3.5, then hole 2, after which hole 0 is switched off and holes 1
                // and 2 alternate.
                if (dig == 17) Assert.Equal(new[] { 4f, -11.5f, -31.5f }, new[] { y(0), y(1), y(2) });
                if (dig == 18) Assert.Equal(new[] { 4.5f, -3.5f }, new[] { y(0), y(1) }); // hole 1 comes up next
                if (dig == 31) Assert.True(back.FirstBack.activeSelf);
                if (dig == 32) Assert.False(back.FirstBack.activeSelf); // the first backdrop passed y 15
                if (dig == 33) Assert.Equal(4f, y(1));
                if (dig == 34)
                {
                    Assert.Equal(-3.5f, y(2)); // then hole 2, and hole 0 is done
                    Assert.False(back.Hole[0].activeSelf);
                }
                if (dig == 50) Assert.Equal(new[] { 4.5f, -3.5f }, new[] { y(2), y(1) }); // then 1 and 2 take turns
            }
        }

        /// <summary>
        /// Each row names a shop button, the rubies expected from 0, and whether the pack also
        /// removes ads.
        /// </summary>
        [Theory]
        [InlineData("IAPM.BuyConsumable100", 200, 0)]
        [InlineData("IAPM.BuyConsumable1000", 1300, 1)]
        public void IAPM_credits_a_paid_purchase_with_a_valid_receipt(string buy, int rubies, int adsRemoved)
        {
            SeedRubies(0);
            Game();
            Click("MenuM.MenuBtn");
            Click("MenuM.btnShop");
            Click(buy);
            // PaidStore serves as both the store controller and the extension provider. Purchases
            // complete inside the OK click.
            var store = new PaidStore();
            ((IStoreListener)IAPM.instance).OnInitialized(store, store);
            try { Click("IAPM.BtnInAppOk"); }
            // IAPM keeps its store in a static: drop it, so the next game's IAPM takes the stand-in's again.
            finally { typeof(IAPM).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); }
            Assert.Equal(rubies, Rubies);
            Assert.Equal(rubies.ToString(), GM.Instance.RubyText.text);
            // Only the 1000 pack sets isAdmob and ADAT to 1 and destroys the banner. The 100 pack
            // leaves all three at 0.
            Assert.Equal(adsRemoved, (int)DataM.Instance.isAdmob);
            Assert.Equal(adsRemoved, ObscuredPrefs.GetInt("ADAT", 0));
            Assert.Equal(adsRemoved == 1, Out.ToString().Contains("ad: banner destroyed"));
            // A receipt the validator does not accept credits nothing.
            var forged = new Product(new ProductDefinition("ruby100")) { receipt = "forged" };
            // A rejected receipt still finishes the transaction as Complete, so the store does not
            // retry it, yet the balance stays put.
            Assert.Equal(PurchaseProcessingResult.Complete, IAPM.instance.ProcessPurchase(new PurchaseEventArgs(forged)));
            Assert.Equal(rubies, Rubies);
        }

        // The one store that takes payment, kept among the tests: it signs a receipt and hands it to IAPM.
        class PaidStore : IStoreController, IExtensionProvider
        {
            /// <summary>
            /// The product list holds only the two consumable ids that IAPM declares.
            /// </summary>
            public ProductCollection products { get; } = new ProductCollection(
                new[] { IAPM.kProductIDConsumable1, IAPM.kProductIDConsumable2 }.Select(id => new Product(new ProductDefinition(id))));

            public void InitiatePurchase(Product product)
            {
                // The receipt is built from GooglePlayTangle data, the Google Play store name, the
                // app identifier, the product id, a new 32-hex-digit transaction id and the
                // current UTC ticks. It is then handed straight to ProcessPurchase, so crediting
                // happens synchronously.
                product.receipt = CrossPlatformValidator.Sign(GooglePlayTangle.Data(), GooglePlay.Name, Application.identifier,
                    product.definition.id, Guid.NewGuid().ToString("N"), DateTime.UtcNow.Ticks.ToString());
                IAPM.instance.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }

        [Fact]
        public void MaterialCache_counts_references_and_rebuilds_a_destroyed_material()
        {
            // materialCaches is static and shared by every test, so it is cleared on entry and
            // again on exit.
            MaterialCache.materialCaches.Clear();
            int made = 0;
            Func<Material> make = () => { made++; return new Material(); };
            var a = MaterialCache.Register(1, make);
            // A second Register with the same hash returns the same entry and raises its count to
            // 2, without calling the factory again.
            Assert.Same(a, MaterialCache.Register(1, make));
            Assert.Equal(2, a.referenceCount);
            Assert.Equal(1, made);
            var b = MaterialCache.Register(2, null, make);
            Assert.Equal(new[] { a, b }, MaterialCache.materialCaches.ToArray());
            MaterialCache.Unregister(a);
            Assert.Equal(1, a.referenceCount);
            Assert.Contains(a, MaterialCache.materialCaches);
            // The second Unregister brings the count to 0. The entry leaves the list and its
            // material is nulled, while Unregister(null) is simply ignored.
            MaterialCache.Unregister(a);
            Assert.DoesNotContain(a, MaterialCache.materialCaches);
            Assert.Null(a.material);
            MaterialCache.Unregister(null);
            Assert.Same(b, MaterialCache.Register(2, null, make));
            Assert.Equal(2, b.referenceCount);
            // Destroy takes effect only at the frame's end, so Engine.Frame runs before Register
            // is asked again.
            UnityEngine.Object.Destroy(b.material);
            Engine.Frame();
            // The entry's material is destroyed, so Register builds a fresh entry, making the
            // factory's third call. The stale entry drops out of the list.
            var c = MaterialCache.Register(2, null, make);
            Assert.NotSame(b, c);
            Assert.Equal(1, c.referenceCount);
            Assert.Equal(3, made);
            Assert.Equal(new[] { c }, MaterialCache.materialCaches.ToArray());
            MaterialCache.materialCaches.Clear();
        }

        [Fact]
        public void EffectArea_gives_the_rect_the_unit_rect_or_the_fit_of_the_vertices_reshaped_to_a_ratio()
        {
            var image = new GameObject("graphic").AddComponent<Image>();
            image.rectTransform.sizeDelta = new Vector2(100, 50);
            var vh = new VertexHelper();
            // RectTransform gives the rect around the centred pivot, so 100×50 yields
            // (-50,-25,100,50).
            Assert.Equal(new Rect(-50, -25, 100, 50), EffectArea.RectTransform.GetEffectArea(vh, image));
            Assert.Equal(new Rect(0, 0, 1, 1), EffectArea.Character.GetEffectArea(vh, image));
            var empty = EffectArea.Fit.GetEffectArea(vh, image);
            // With no vertices, Fit starts from inverted bounds, and its width and height stay
            // negative.
            Assert.True(empty.width < 0 && empty.height < 0); // no vertices: inverted
            vh.AddVert(new Vector3(-10, 5, 0), Color.white, new Vector2(0, 0));
            vh.AddVert(new Vector3(30, -15, 0), Color.white, new Vector2(0, 0));
            vh.AddVert(new Vector3(0, 25, 0), Color.white, new Vector2(0, 0));
            // The vertex bounds run from x -10 to 30 and y -15 to 25, giving 40×40.
            Assert.Equal(new Rect(-10, -15, 40, 40), EffectArea.Fit.GetEffectArea(vh, image));
            // A ratio keeps the rect's x and y. A wide-or-square rect keeps its width and sets
            // height to width divided by the ratio: 100/4 = 25, and 40/2 = 20.
            Assert.Equal(new Rect(-50, -25, 100, 25), EffectArea.RectTransform.GetEffectArea(vh, image, 4)); // wide: height = width / 4
            Assert.Equal(new Rect(-10, -15, 40, 20), EffectArea.Fit.GetEffectArea(vh, image, 2));           // square counts as wide
            image.rectTransform.sizeDelta = new Vector2(20, 60);
            // Since 20 wide is less than 60 high, the rect counts as tall. Width becomes height
            // times the ratio, 60 × 0.5 = 30, while x stays at -10.
            Assert.Equal(new Rect(-10, -30, 30, 60), EffectArea.RectTransform.GetEffectArea(vh, image, 0.5f)); // tall: width = height * 0.5
        }

        [Theory]
        [InlineData(1f, 0f, 50f, 25f, 0.5f, 0.5f)]   // the rect's centre
        [InlineData(1f, 0f, 0f, 0f, 0f, 0f)]
        [InlineData(1f, 0f, 100f, 50f, 1f, 1f)]
        [InlineData(0f, 1f, 100f, 25f, 0.5f, 1f)]    // a quarter turn about the centre
        public void Matrix2x3_maps_a_rect_to_0_1_turned_about_its_centre(float cos, float sin, float x, float y, float u, float v)
        {
            // Matrix2x3 is looked up by name in the assembly that holds MaterialCache. Its *
            // operator is called through op_Multiply.
            var type = typeof(MaterialCache).Assembly.GetType("Coffee.UIExtensions.Matrix2x3");
            object m = Activator.CreateInstance(type, new Rect(0, 0, 100, 50), cos, sin);
            // The point is divided into the rect's 0–1 space, centred, and turned by cos/sin. For
            // the last row, (100,25) becomes (1,0.5), then (0.5,0); a quarter turn gives (0,0.5),
            // and shifting back by 0.5 gives (0.5,1).
            var p = (Vector2)type.GetMethod("op_Multiply").Invoke(null, new object[] { m, new Vector2(x, y) });
            Assert.Equal(u, p.x, 5);
            Assert.Equal(v, p.y, 5);
        }
    }
}
