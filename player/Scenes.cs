// The scenes, built in code as the scene files held them: objects, components, filled fields, wired buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds each scene in code. Begin resets the registry and makes one root object per script
    /// type. Table then creates, parents, hides and wires the objects that script fields name. End
    /// gives every script field still null a placeholder. Table runs before End, and End only fills
    /// null fields, so any parent, active state or extra component chosen in a table line is kept.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// DeclaredOnly makes GetFields and FieldOf see only the fields the exact class declares,
        /// so Fill walks base classes itself, and a name declared only on a base class is not found
        /// by FieldOf.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Script components of the current scene keyed by simple type name; Add stores only the
        /// first of each type, so a later script of the same type never replaces it.
        /// </summary>
        static Dictionary<string, Component> comps;
        /// <summary>
        /// Every script added through Add, in creation order; End and Prefab fill from this list.
        /// </summary>
        static List<Component> scripts;

        // Array sizes the code indexes ("Type.Field" wins over "Field"). Boxes 10 and pool 9 are chosen.
        static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>
        {
            { "DrillSprite", 75 }, { "DrillImage", 75 }, { "PieceSprite", 75 }, { "DrillScrollImage", 75 },
            { "ItemSprite", 370 }, { "ItemImage", 370 }, { "ItemSpriteNoLine", 370 },
            { "ItemRoyalSprite", 58 }, { "ItemRoyalImage", 58 },
            { "HiddenDrillSprite", 14 }, { "HiddenDrillImage", 14 }, { "HiddenPieceSprite", 14 }, { "HiddenDrillScrollImage", 14 },
            { "Mypieces", 20 }, { "Enemypieces", 20 }, { "Pieces", 20 }, { "Boxes", 10 }, { "ItemEffect", 10 }, { "HurdleItem", 6 },
            { "NeedUpItemImage", 8 }, { "HeadImage", 3 }, { "Mini3Btn", 3 }, { "Hole", 2 }, { "EnemyHole", 2 },
            { "BackgroundCtrl.Hole", 3 }, { "QuadBack", 3 }, { "BGFirst", 3 }, { "TutorialPanel", 4 },
        };

        /// <summary>
        /// Program calls this once, before loading the first scene by name.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("LOGO", Logo);
            Engine.RegisterScene("game", Game);
            Engine.RegisterScene("mini", Mini);
            Engine.RegisterScene("UIEffect_Demo", Demo);
        }

        static void Logo()
        {
            // Each type gets its own active root object named after the type, so comps resolves
            // "IAPM" and the rest to these components.
            Begin(typeof(LOGO), typeof(LOGOAD), typeof(LOGOADinterstitial), typeof(LOGOADreward), typeof(GPGSLOGO), typeof(IAPM));
            // "-" means no parent, and a name that is not a field of its type becomes a new button
            // calling that method. "IAPM.InAppInfo!" fills that field with a hidden child of
            // IAPM's object, and the third line adds two buttons under it.
            Table("-: LOGOADinterstitial.ShowInterstitial", "IAPM: IAPM.InAppInfo!", "IAPM.InAppInfo: IAPM.BtnInAppOk IAPM.BtnInAppCl");
            End();
        }

        static void Game()
        {
            Begin(typeof(DataM));
            // Read back from comps because Begin stores the component under its type name.
            var dm = (DataM)comps["DataM"];
            dm.gameObject.name = "_DataM";
            // These counts equal the DrillSprite, ItemSprite and ItemRoyalSprite sizes (75, 370,
            // 58) in Sizes and must change with them.
            dm.DrillNum = 75;
            dm.ItemNum = 370;
            dm.ItemRoyalNum = 58;
            // One object carries seven scripts; each is registered under its own type name, so the
            // casts below all resolve to components of this "GM" object.
            New("GM", null, true, typeof(GM), typeof(MenuM), typeof(QuestM), typeof(LanguageM), typeof(CheckM), typeof(SoundM), typeof(ObjectPool));
            New("_AD", null, true, typeof(ADM));
            New("BackgroundCtrl", null, true, typeof(BackgroundCtrl));
            New("BackBGM", null, true, typeof(BackBGM), typeof(AudioSource));
            New("MainLogo", null, true, typeof(MainLogo));
            var gm = (GM)comps["GM"];
            var menu = (MenuM)comps["MenuM"];
            var quest = (QuestM)comps["QuestM"];
            var check = (CheckM)comps["CheckM"];

            var ruby = Prefab("Ruby", typeof(SpriteRenderer));
            // One Ruby template is shared by all three scripts' RubyObj fields.
            menu.RubyObj = quest.RubyObj = check.RubyObj = ruby;
            // Prefab fills the object's own script fields before making the template, so their
            // placeholders are inside it.
            gm.RoyalKey = Prefab("RoyalKey", typeof(RoyalKeyCtrl), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(AudioSource));
            gm.RoyalBox = Prefab("RoyalBox", typeof(RoyalBoxCtrl), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(AudioSource));
            ((ObjectPool)comps["ObjectPool"]).poolInfo = new[] { new PoolInfo { poolName = "Key", poolCount = 9,
                prefab = Prefab("Key", typeof(KeyCtrl), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(AudioSource)) } };

            // Lines are processed in order, and a parent must already exist, because the part
            // before ": " is read back through Value.
            // "GM.Boxes!+BoxCtrl+Image+Rigidbody2D+AudioSource=BoxCtrl.ClickBox" makes 10 hidden
            // boxes carrying those components; each button calls its own BoxCtrl with its index.
            // "GM.BtnEvent(1-10)" makes ten buttons, "GM.BtnEvent 1" to "GM.BtnEvent 10", each
            // passing its number. "|" puts the same object in a second script's field. "&" adds a
            // second listener to one button. "#i" names one array element as a parent.
            Table(
                "-: GM.BtnDig ADM.ShowInterstitialAds MenuM.MenuBtn CheckM.ThisBtn=CheckM.CheckOpen GM.AutoDrillButton=GM.BtnAutoDrill GM.AutoOpenButton=GM.BtnAutoOpen"
                    + " GM.BtnEventOpen GM.BtnMiniGame GM.ReplayButton!=GM.BtnReplay GM.CriticalText!|LanguageM.MainCritical GM.RoyalZone GM.AutoDrillBuff! GM.AutoOpenBuff!"
                    + " GM.KeyRichBuff! GM.DrillOilBuff! GM.warningImage! GM.ItemCanvas! GM.RoyalItemPanel! GM.RoyalBoxDeleteImage!"
                    + " GM.NewDrillPanel! GM.EventPanel! GM.ExitPanel! GM.TutorialPanel! CheckM.CheckPanel! MenuM.MenuCanvas!",
                "GM: GM.Boxes!+BoxCtrl+Image+Rigidbody2D+AudioSource=BoxCtrl.ClickBox GM.Pieces!+PieceCtrl+SpriteRenderer+Rigidbody2D",
                "BackgroundCtrl: BackgroundCtrl.FirstBack+SpriteRenderer BackgroundCtrl.QuadBack+QuadBackCtrl+Renderer BackgroundCtrl.Hole+SpriteRenderer",
                "GM.warningImage: GM.warningText",
                "GM.RoyalZone: LanguageM.MainRoyalZone", "GM.ReplayButton: LanguageM.MainReplay",
                "GM.AutoDrillBuff: LanguageM.MainBuffAutoDrill", "GM.AutoOpenBuff: LanguageM.MainBuffAutoOpen",
                "GM.KeyRichBuff: LanguageM.MainBuffKeyRich", "GM.DrillOilBuff: LanguageM.MainBuffDrillOil",
                "GM.ItemCanvas: GM.BtnItemOk GM.FindImage GM.FindText GM.FindNeedText",
                "GM.RoyalItemPanel: GM.BtnRoyalOk GM.RoyalGetPanel GM.RoyalFailPanel",
                "GM.RoyalBoxDeleteImage: GM.BtnRoyalBoxDeleteOk GM.BtnRoyalBoxDeleteCancel",
                "GM.NewDrillPanel: GM.BtnNewDrillOk GM.NewDrillText",
                "GM.EventPanel: GM.BtnEvent(1-10) GM.BtnEventClose",
                "GM.ExitPanel: GM.BtnExitOk GM.BtnExitCancel GM.ExitText",
                "GM.TutorialPanel#0: GM.BtnTutorialOk(1)", "GM.TutorialPanel#1: GM.BtnTutorialOk(2)",
                "GM.TutorialPanel#2: GM.BtnTutorialOk(3)", "GM.TutorialPanel#3: GM.BtnTutorialOk(4)",
                "CheckM.CheckPanel: CheckM.CheckClose",
                "MenuM.MenuCanvas: MenuM.btnDrill MenuM.btnItem MenuM.btnQuest MenuM.btnShop MenuM.btnSetting MenuM.DrillPanel! MenuM.ItemPanel!"
                    + " MenuM.QuestPanel! MenuM.ShopPanel! MenuM.SettingPanel! MenuM.CouponImage! MenuM.UpdateImage! MenuM.CloudImage! MenuM.PlayImage!",
                "MenuM.DrillPanel: DataM.DrillImage=GM.BtnDrillSelect GM.BtnDrillUpRuby GM.BtnDrillUpItem GM.BtnDigUp GM.BtnAutoDrillUp",
                "MenuM.ItemPanel: MenuM.BtnBasicPanel MenuM.BtnRoyalPanel MenuM.basicPanel MenuM.royalPanel! MenuM.ItemSelectPanel! MenuM.ItemRoyalSelectPanel!",
                "MenuM.basicPanel: DataM.ItemImage=MenuM.BtnItemSelect",
                "MenuM.royalPanel: DataM.ItemRoyalImage=MenuM.BtnItemRoyalSelect",
                "MenuM.ItemSelectPanel: MenuM.BtnItemSelectOk",
                "MenuM.ItemRoyalSelectPanel: MenuM.BtnItemRoyalSelectOk",
                "MenuM.QuestPanel: QuestM.FirstItemQuestButton=QuestM.Btn_FirstItemQuest QuestM.FirstDrillQuestButton=QuestM.Btn_FirstDrillQuest"
                    + " QuestM.ItemGetNumButton=QuestM.Btn_ItemGetNumQuest QuestM.BoxGetNumButton=QuestM.Btn_BoxGetNumQuest"
                    + " QuestM.GiftGetNumButton=QuestM.Btn_GiftGetNumQuest QuestM.ItemRoyalGetNumButton=QuestM.Btn_ItemRoyalGetNumQuest",
                "MenuM.ShopPanel: GM.FreeKeyButton=GM.BtnADFreeKey GM.KeyRichButton=GM.BtnADKeyRich GM.DrillOilButton=GM.BtnADDrillOil"
                    + " GM.BtnChangeKey400 GM.BtnChangeRuby10 GM.BtnChangeRoyalKey GM.BtnChangeRuby GM.BtnChangeKey1 GM.BtnChangeKey10"
                    + " GM.BtnChangeKey100 IAPM.BuyConsumable100 IAPM.BuyConsumable1000",
                "MenuM.SettingPanel: MenuM.BtnSetting_Sound MenuM.BtnSetting_Background MenuM.BtnSetting_BackBGM LanguageM.Translation"
                    + " MenuM.BtnSetting_Coupon MenuM.BtnSetting_Cafe MenuM.BtnSetting_PrivacyPolicy MenuM.BtnSetting_Share"
                    + " MenuM.BtnSetting_Update MenuM.BtnSetting_PlayImage MenuM.BtnSetting_Cloud",
                "MenuM.CouponImage: MenuM.CouponInputField MenuM.btnCouponOk MenuM.btnCouponCl",
                "MenuM.UpdateImage: MenuM.BtnUpdateImageOK",
                "MenuM.PlayImage: MenuM.BtnUpdatePlayImageOK MenuM.PlayContentKR MenuM.PlayContentEN",
                "MenuM.CloudImage: MenuM.CloudSaveButton=MenuM.BtnCloudSave&GPGSLOGO.BtnGPGSCloudGetData MenuM.BtnCloudLoad"
                    + " MenuM.BtnCloudImageClose MenuM.CloudSaveTimeImage MenuM.CloudLoadImage!",
                "MenuM.CloudLoadImage: MenuM.CloudLoadText MenuM.CloudLoadOkButton=MenuM.BtnCloudLoadOk&GPGSLOGO.BtnGPGSCloudSetData"
                    + " MenuM.CloudLoadCLButton=MenuM.BtnCloudLoadCL");
            // Set by hand, because End would otherwise create a separate placeholder for this
            // Transform field instead of using the canvas built by Table.
            gm.ItemCanvasTR = gm.ItemCanvas.transform;
            menu.MenuCanvas.transform.position = new Vector3(6.5f, 0, 0);
            // These four quest buttons start with Button.enabled false, so a click command on them
            // answers "is disabled" until game code enables them.
            foreach (var b in new[] { quest.ItemGetNumButton, quest.BoxGetNumButton, quest.GiftGetNumButton, quest.ItemRoyalGetNumButton })
                b.enabled = false;
            // Runs after Table has made the boxes and before End, so each box's item field gets
            // this hidden child instead of a placeholder from End.
            foreach (var box in gm.Boxes)
                box.GetComponent<BoxCtrl>().item = New("item", box.transform, false, typeof(SpriteRenderer));
            End();
        }

        static void Mini()
        {
            // Four separate root objects; Add then gives MGM an AudioSource and QuadBackCtrl a
            // Renderer, or returns the component already there.
            Begin(typeof(LanguageMini), typeof(MGM), typeof(GPGSM), typeof(QuadBackCtrl));
            Add(comps["MGM"].gameObject, typeof(AudioSource));
            Add(comps["QuadBackCtrl"].gameObject, typeof(Renderer));
            // "MGM.Mini3Btn+Outline=MGM.Btn_Mini3_123" gives three buttons with indexes 0 to 2,
            // per the Mini3Btn size. Mypieces and Enemypieces each give 20 hidden objects.
            Table(
                "-: MGM.MiniMainPanel MGM.MiniGame1! MGM.MiniGame2! MGM.MiniGame3! MGM.MainGamePanl! MGM.NewDrillPanel! MGM.warningImage!"
                    + " MGM.UpWhiteImage! MGM.Drill+SpriteRenderer MGM.Mypieces!+MiniMyPiece+SpriteRenderer MGM.Enemypieces!+MiniEnemyPiece+SpriteRenderer",
                "MGM.warningImage: MGM.warningText",
                "MGM.MiniMainPanel: MGM.Mini1Button=MGM.Btn_Mini1Start MGM.Mini2Button=MGM.Btn_Mini2Start MGM.Mini3Button=MGM.Btn_Mini3Start"
                    + " MGM.BtnMainGame MGM.Btn_MainGameStart MGM.BtnUp MGM.DrillScrollButton=MGM.BtnDrillScroll MGM.DrillScroll! MGM.DrillScrollHidden!"
                    + " MGM.RANK GPGSM.Btn_ReaderBoardShow GPGSM.Btn_ReaderBoardShowMini1 GPGSM.Btn_ReaderBoardShowMini3 GPGSM.Btn_GoogleLogin",
                "MGM.DrillScrollButton: MGM.DrillScrollText|LanguageMini.MainDrillSelect",
                "MGM.DrillScroll: MGM.DrillScrollImage=MGM.BtnDrillScrollImage",
                "MGM.DrillScrollHidden: MGM.HiddenDrillScrollImage=MGM.BtnHiddenDrillScrollImage",
                "MGM.MiniGame1: MGM.LeftButton=MGM.Btn_Mini1Left MGM.RightButton=MGM.Btn_Mini1Right MGM.MiniDrill1+BoxCollider"
                    + " MGM.HurdleItem!+MG1HurdleCtrl+SpriteRenderer+BoxCollider MGM.Mini1GameOver! MGM.Mini1SubText!|LanguageMini.Mini1Sub",
                "MGM.Mini1GameOver: MGM.Btn_Mini1OK MGM.Btn_Mini1Share",
                "MGM.MiniGame2: MGM.Mini2ClickButton=MGM.Btn_Mini2btn MGM.ItemEffect!+MG2Item+SpriteRenderer+Rigidbody2D MGM.Mini2GameOver! MGM.Mini2SubText!|LanguageMini.Mini2Sub",
                "MGM.Mini2GameOver: MGM.Btn_Mini2OK MGM.Btn_Mini2Share",
                "MGM.MiniGame3: MGM.Mini3Btn+Outline=MGM.Btn_Mini3_123 MGM.Mini3GameOver! MGM.Mini3SubText!|LanguageMini.Mini3Sub",
                "MGM.Mini3GameOver: MGM.Btn_Mini3OK MGM.Btn_Mini3Share",
                "MGM.MainGamePanl: MGM.MyButton=MGM.Btn_MyButton MGM.Btn_BackMove MGM.GameOverPanel! MGM.EnemyObj+Animator MGM.EnemyAniObj+Animator MGM.MainSubText!|LanguageMini.MainSub",
                "MGM.NewDrillPanel: MGM.NewDrillButton=MGM.NewDrillOK");
            ((MGM)comps["MGM"]).MiniDrill1.tag = "MINI1";
            End();
        }

        static void Demo()
        {
            // With no types, Begin only resets the registry; this scene's objects are made by hand
            // below.
            Begin();
            var canvas = New("Canvas", null, true, typeof(Canvas), typeof(RectMask2D), typeof(UIEffect_Demo));
            var dialog = New("Dialog", canvas.transform, true, typeof(Animator), typeof(UIEffect_Demo_Dialog));
            New("CapturedImage", dialog.transform, true, typeof(UIEffectCapturedImage));
            // Both fields are set before Table, because Args reads UIEffect_Demo_Dialog.m_Animator
            // through Value to pass it to Open, Close and Capture.
            Set(comps["UIEffect_Demo"], "mask", canvas.GetComponent<RectMask2D>());
            Set(comps["UIEffect_Demo_Dialog"], "m_Animator", dialog.GetComponent<Animator>());
            // "SetTimeScale(0.1,0.5,1)" makes three buttons, each passing one value converted to
            // the method's parameter type. "SetCanvasOverlay(true,false)" makes two.
            Table("UIEffect_Demo: UIEffect_Demo.SetTimeScale(0.1,0.5,1) UIEffect_Demo.Open(UIEffect_Demo_Dialog.m_Animator)"
                    + " UIEffect_Demo.Close(UIEffect_Demo_Dialog.m_Animator) UIEffect_Demo.Capture(UIEffect_Demo_Dialog.m_Animator)"
                    + " UIEffect_Demo.SetCanvasOverlay(true,false) UIEffect_Demo_Dialog.Open",
                "UIEffect_Demo_Dialog: UIEffect_Demo_Dialog.Close UIEffect_Demo_Dialog.Closed");
            End();
        }

        // ---- building blocks ----

        static void Begin(params Type[] objects)
        {
            // Entries of the previous scene are dropped, so Comp finds objects from earlier scenes
            // only through the live-object search.
            comps = new Dictionary<string, Component>();
            scripts = new List<Component>();
            foreach (var t in objects) New(t.Name, null, true, t);
        }

        // Fills every unfilled reference field of the scene's scripts.
        static void End()
        {
            // Indexed instead of foreach because Fill can add scripts to this list while it runs
            // (a field whose type is a script gets a new object carrying it); this loop fills
            // those too.
            for (int i = 0; i < scripts.Count; i++) Fill(scripts[i]);
        }

        static GameObject Prefab(string name, params Type[] types)
        {
            // The template is built active. ToList copies the matching scripts first, since Fill
            // may add more while the loop runs.
            var go = New(name, null, true, types);
            foreach (var c in scripts.Where(c => c.gameObject == go).ToList()) Fill(c);
            // A RoyalBoxCtrl object becomes its own button calling its own ClickBox, with no
            // argument.
            if (go.GetComponent<RoyalBoxCtrl>() != null) Wire(go, "RoyalBoxCtrl.ClickBox", null);
            return Engine.MakePrefab(go);
        }

        static Component Add(GameObject go, Type t)
        {
            // Returns an existing component of that type, so repeated adds, such as Image from
            // both Make and Wire, are harmless.
            var c = go.GetComponent(t);
            if (c != null) return c;
            c = go.AddComponent(t);
            // Only scripts go into comps and scripts; built-in components are never filled or
            // looked up by name.
            if (c is MonoBehaviour)
            {
                scripts.Add(c);
                if (!comps.ContainsKey(t.Name)) comps[t.Name] = c;
            }
            return c;
        }

        static GameObject New(string name, Transform parent, bool active, params Type[] types)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent);
            foreach (var t in types) Add(go, t);
            // The object is hidden only after all its components are added.
            if (!active) go.SetActive(false);
            return go;
        }

        // One placeholder for a field (or array element): an object named after it carrying its type, or a named asset.
        static object Make(Type t, string name, Transform parent, bool active, Type[] extras)
        {
            // Unity objects that are neither GameObjects nor components, such as sprites, are
            // created with a possibly non-public constructor and named after the field.
            if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
            {
                var o = (UnityEngine.Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            var types = new List<Type>();
            // A Button gets an Image first, giving it a graphic.
            if (t == typeof(Button)) types.Add(typeof(Image));
            if (t != typeof(GameObject)) types.Add(t);
            var go = New(name, parent, active, types.Concat(extras).ToArray());
            // For a component type the result is the component on the new object. For Transform
            // that is the one every GameObject already has.
            return t == typeof(GameObject) ? go : (object)go.GetComponent(t);
        }

        static object Create(Component owner, FieldInfo f, Transform parent, bool active, Type[] extras)
        {
            // Single fields become one placeholder named after the field.
            if (!f.FieldType.IsArray) return Make(f.FieldType, f.Name, parent, active, extras);
            int n;
            // The "Owner.Field" size wins, and "Field" is tried next. BackgroundCtrl.Hole gives 3
            // and any other Hole gives 2. With neither key, n stays 0 and the array is empty.
            if (!Sizes.TryGetValue(owner.GetType().Name + "." + f.Name, out n)) Sizes.TryGetValue(f.Name, out n);
            var a = Array.CreateInstance(f.FieldType.GetElementType(), n);
            // Element names drop "Sprite": DrillSprite element 4 is named "Drill 4". All elements
            // share one parent, active flag and extra component list.
            for (int i = 0; i < n; i++) a.SetValue(Make(a.GetType().GetElementType(), f.Name.Replace("Sprite", "") + " " + i, parent, active, extras), i);
            return a;
        }

        static void Fill(Component c)
        {
            // Walks from the script's class up through base classes while they are in GM's
            // assembly, so engine base classes are skipped and each declared field is visited
            // once.
            for (var t = c.GetType(); t.Assembly == typeof(GM).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    var e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    // Only public or [SerializeField] fields whose type, or array element type, is
                    // a Unity object, and only when still null; placeholders are active children
                    // of the script's own object.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && typeof(UnityEngine.Object).IsAssignableFrom(e) && f.GetValue(c) == null)
                        f.SetValue(c, Create(c, f, c.transform, true, Type.EmptyTypes));
                }
        }

        static FieldInfo FieldOf(Type t, string name)
        {
            // Returns null when the class does not itself declare the name; Item relies on this to
            // treat the name as a method.
            return t.GetField(name, All);
        }

        static void Set(Component c, string field, object v)
        {
            FieldOf(c.GetType(), field).SetValue(c, v);
        }

        static Component Comp(string type)
        {
            Component c;
            // Falls back to the first component of that type anywhere; an unknown type name gives
            // null through Shell.First.
            if (comps.TryGetValue(type, out c)) return c;
            return Shell.First(Shell.TypeNamed(type));
        }

        // "Type" (its object), "Type.Field" or "Type.Field#i".
        static object Value(string r)
        {
            // "GM" gives the GM component, "GM.Boxes" the array, and "GM.TutorialPanel#2" its
            // third element.
            var p = r.Split('#');
            int dot = p[0].IndexOf('.');
            var owner = Comp(dot < 0 ? p[0] : p[0].Substring(0, dot));
            object v = dot < 0 ? owner : FieldOf(owner.GetType(), p[0].Substring(dot + 1)).GetValue(owner);
            return p.Length > 1 ? ((Array)v).GetValue(int.Parse(p[1])) : v;
        }

        static GameObject ObjOf(object v)
        {
            // Accepts a GameObject or any component; any other value throws an invalid cast.
            return v as GameObject ?? ((Component)v).gameObject;
        }

        // Lines "parent: item item ...". An item is a field "Type.Field[!][|Type.Field][+Comp...][=Type.Method[&Type.Method]]"
        // (! starts hidden; | fills a second script's field with the same object; = wires a Button on it, with the index
        // as argument for arrays), or a new button "Type.Method[(args)]" (args "a-b" or "x,y,z").
        static void Table(params string[] lines)
        {
            foreach (var line in lines)
            {
                // Only the first ": " splits, and items are split on single spaces, so no item may
                // contain a space.
                var p = line.Split(new[] { ": " }, 2, StringSplitOptions.None);
                var parent = p[0] == "-" ? null : ObjOf(Value(p[0])).transform;
                foreach (var item in p[1].Split(' ')) Item(parent, item);
            }
        }

        /// <summary>
        /// Example "GM.CriticalText!|LanguageM.MainCritical": eq and left hold the whole item, same
        /// has two parts, r is "GM.CriticalText", and the "!" marks the new object hidden.
        /// </summary>
        static void Item(Transform parent, string item)
        {
            var eq = item.Split('=');
            var left = eq[0].Split('+');
            var same = left[0].Split('|');
            string r = same[0].TrimEnd('!');
            int dot = r.IndexOf('.'), paren = r.IndexOf('(');
            var owner = Comp(r.Substring(0, dot));
            // A type with no object in this scene and no live instance elsewhere makes the whole
            // item be skipped.
            if (owner == null) return;
            string name = paren < 0 ? r.Substring(dot + 1) : r.Substring(dot + 1, paren - dot - 1);
            var f = FieldOf(owner.GetType(), name);
            if (f == null)
            {
                // One new button per argument; with no parentheses Args yields one null, so the
                // button is just named "GM.BtnDig".
                foreach (var a in Args(owner, name, paren < 0 ? null : r.Substring(paren + 1).TrimEnd(')')))
                    Wire(New(r.Substring(0, paren < 0 ? r.Length : paren) + (a == null ? "" : " " + a), parent, true), r.Substring(0, dot) + "." + name, a);
                return;
            }
            var v = f.GetValue(owner);
            // An existing value is reused as it is, neither parented nor hidden again. Extra
            // "+Type" names are resolved through Shell.TypeNamed.
            if (v == null)
                f.SetValue(owner, v = Create(owner, f, parent, !same[0].EndsWith("!"), left.Skip(1).Select(Shell.TypeNamed).ToArray()));
            // Runs even for a reused value, so every script after "|" holds the same reference.
            foreach (var s in same.Skip(1))
            {
                var other = Comp(s.Substring(0, s.IndexOf('.')));
                FieldOf(other.GetType(), s.Substring(s.IndexOf('.') + 1)).SetValue(other, v);
            }
            if (eq.Length < 2) return;
            var arr = v as Array;
            // An array gives one button per element, passing its index. A single object gives one
            // button with no argument.
            for (int i = 0; i < (arr == null ? 1 : arr.Length); i++)
                foreach (var h in eq[1].Split('&'))
                    Wire(ObjOf(arr == null ? v : arr.GetValue(i)), h, arr == null ? null : (object)i);
        }

        static IEnumerable<object> Args(Component owner, string method, string s)
        {
            // A single null makes the caller build exactly one button.
            if (s == null) return new object[] { null };
            var m = Regex.Match(s, @"^(\d+)-(\d+)$");
            if (m.Success)
            {
                int a = int.Parse(m.Groups[1].Value);
                return Enumerable.Range(a, int.Parse(m.Groups[2].Value) - a + 1).Cast<object>();
            }
            // Other lists are converted to the method's first parameter type, and a component
            // parameter is looked up with Value, such as "UIEffect_Demo_Dialog.m_Animator".
            var pt = owner.GetType().GetMethod(method).GetParameters()[0].ParameterType;
            return s.Split(',').Select(x => typeof(Component).IsAssignableFrom(pt) ? Value(x) : Convert.ChangeType(x, pt, CultureInfo.InvariantCulture));
        }

        // A Button on go (with an Image) calling the handler on go's own component of that type, else the scene's.
        static void Wire(GameObject go, string handler, object arg)
        {
            int dot = handler.IndexOf('.');
            // A script on the button's own object wins, which is how each box calls its own
            // BoxCtrl. Otherwise the scene's or any live instance is used, and when none exists no
            // button is made.
            var target = go.GetComponent(Shell.TypeNamed(handler.Substring(0, dot))) ?? Comp(handler.Substring(0, dot));
            if (target == null) return;
            string m = handler.Substring(dot + 1);
            // A parameterless handler drops the argument, so array indexes only reach methods that
            // take one.
            if (target.GetType().GetMethod(m).GetParameters().Length == 0) arg = null;
            // Add reuses an existing Button, so "&" handlers stack as listeners on one button.
            Add(go, typeof(Image));
            ((Button)Add(go, typeof(Button))).onClick.AddPersistentListener(target, m, arg);
        }
    }
}
