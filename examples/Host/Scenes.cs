// The scenes, built as the Unity editor's scenes hold them: the objects the scripts find or are
// wired to, named as the code names them, with the game's components and their public fields set.
// There is no art: sprites are names and models are the engine stand-in's blank placeholders.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Each scene name maps to a builder that EngineHost runs on load; all four battle names share
    /// BuildBattle, so loading any of them builds the same layout. Register has to run before the
    /// first LoadScene.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("scene_main", BuildMain);
        EngineHost.RegisterScene("scene_loading", BuildLoading);
        foreach (string battle in new[] { "scene_leiTai", "scene_feiChuan", "scene_jingJiChang", "changJing_leiTai" })
            EngineHost.RegisterScene(battle, BuildBattle);
        EngineHost.RegisterScene("scene_sdkTest", BuildSdkTest);
    }

    /// <summary>
    /// Passing a null parent leaves the object as a scene root, which a show path starts from.
    /// Active is set last. Objects made inactive here can still be reached by show through
    /// Transform.Find below an active root.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.active = active;
        return go;
    }

    /// <summary>
    /// This returns the added component rather than the object, so callers can wire its fields
    /// directly and get at its transform from it.
    /// </summary>
    static T Node<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Every button gets both a UISprite and a UIButton, so show reports sprite and button state
    /// for it. It returns the Transform because most wired fields and child parents take one.
    /// </summary>
    static Transform Button(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<UISprite>();
        go.AddComponent<UIButton>();
        return go.transform;
    }

    /// <summary>
    /// Dialogs start inactive; BaseDialog.openScale activates them recursively and scales them up
    /// from zero.
    /// </summary>
    static T Dialog<T>(string name, Transform parent) where T : BaseDialog
    {
        return Node<T>(name, parent, false);
    }

    /// <summary>
    /// The store is built before main so that store.ui_main can point at it, and its transform is
    /// handed to the top bar. The guide is built last, after every other object under UI Root.
    /// </summary>
    static void BuildMain()
    {
        Node<Platform>("Platform", null);
        GameObject camera = Node("Main Camera", null);
        // The MainCamera tag is what Camera.main looks up.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<mainCamera>();
        Transform root = Node("UI Root", null).transform;
        root.gameObject.AddComponent<UI_start>();
        Camera uiCamera = Node<Camera>("UI Camera", root);

        MyStoreManager store = BuildStore(root);
        UI_main main = Node<UI_main>("main", root);
        store.ui_main = main;
        BuildTopBar(root, uiCamera, store.transform);
        BuildMainMenu(main);
        main.ui_newBox = BuildNewBox(root);
        main.dailyBonus = BuildDailyBonus(root);

        main.option = Dialog<UI_option>("option", root);
        // The labels and icons are children of their buttons, so a path such as "UI
        // Root/option/sound/Label" reaches the sound label through show.
        main.option.soundButton = Button("sound", main.option.transform);
        main.option.musicButton = Button("music", main.option.transform);
        main.option.sound_on_off = Node<UILabel>("Label", main.option.soundButton);
        main.option.music_on_off = Node<UILabel>("Label", main.option.musicButton);
        main.option.sound_icon = Node<UISprite>("icon", main.option.soundButton);
        main.option.music_icon = Node<UISprite>("icon", main.option.musicButton);
        main.option.exit = Button("exit", main.option.transform);
        main.rate = Dialog<UI_rate>("rate", root);
        main.rate.rateButton = Button("rate", main.rate.transform);
        main.rate.exit = Button("exit", main.rate.transform);
        main.sales = Dialog<UI_sales>("sales", root);
        main.sales.daojishi = Node<UILabel>("time", main.sales.transform);
        main.sales.exit = Button("exit", main.sales.transform);
        main.sales.buy = Button("buy", main.sales.transform);
        main.unLockLevel = Dialog<UI_unLockLevel>("unLockLevel", root);
        main.unLockLevel.exit = Button("exit", main.unLockLevel.transform);
        main.boxUnlock = Dialog<UI_boxUnlock>("boxUnlock", root);
        main.boxUnlock.openButton = Button("open", main.boxUnlock.transform);
        main.boxUnlock.exit = Button("exit", main.boxUnlock.transform);

        Transform editor = Node("editor", root).transform;
        // There are three save slots, each with a UI_save whose areaBtn is the listener on the
        // slot object itself.
        for (int i = 0; i < 3; i++)
        {
            GameObject save = Node("save" + i, editor);
            save.AddComponent<UITexture>();
            save.AddComponent<UI_save>().areaBtn = UIEventListener.Get(save);
        }
        foreach (string test in new[] { "test", "test2" })
        {
            GameObject button = Button(test, editor).gameObject;
            button.AddComponent<UI_test>().areaBtn = UIEventListener.Get(button);
        }
        BuildGuide(root);
    }

    /// <summary>
    /// MyStoreManager is added only after every child exists, so anything it looks up when it is
    /// added is already in place.
    /// </summary>
    static MyStoreManager BuildStore(Transform root)
    {
        GameObject store = Node("store", root);
        // The inner call builds the tab and the outer call builds its child button; for i = 0 this
        // gives store/type_0/Sprite.
        for (int i = 0; i < 3; i++) Button("Sprite", Button("type_" + i, store.transform));
        Transform goods = Node("UI_gouMaiJieMian_diBan_da", store.transform).transform;
        for (int i = 1; i <= 6; i++)
        {
            Transform slot = Button("UI_gouMaiJieMian_diBan_" + i, goods);
            Button("UI_gouMaiJieMian_diBan_qian_1", slot);
            Transform buy = Node("UI_gouMaiJieMian_anNiu_1", slot).transform;
            Node<UILabel>("Label_shuLiang", buy);
            Node<UILabel>("Label_qian", buy);
            Node<UISprite>("icon_qian", buy);
            // Only slots 2 to 6 get the nested Sprite/Sprite pair; slot 1 has none.
            if (i > 1) Node<UISprite>("Sprite", Node("Sprite", slot).transform);
        }
        return store.AddComponent<MyStoreManager>();
    }

    /// <summary>
    /// Each counter is a button with a Label child holding the number. The store's transform and
    /// the UI camera are wired straight into UI_up.
    /// </summary>
    static void BuildTopBar(Transform root, Camera uiCamera, Transform store)
    {
        UI_up up = Node<UI_up>("up", root);
        up.gold = Button("gold", up.transform);
        up.diamond = Button("diamond", up.transform);
        up.cup = Button("cup", up.transform);
        up.goldNum = Node<UILabel>("Label", up.gold);
        up.diamondNum = Node<UILabel>("Label", up.diamond);
        up.cupNum = Node<UILabel>("Label", up.cup);
        up.upLebal = Node<UILabel>("title", up.transform);
        up.store = store;
        up.uiCamera = uiCamera;
    }

    /// <summary>
    /// boxLabels, chooseTypeButton and itemGrid are filled by index 0 to 3 without being allocated
    /// here, so UI_main must already hold at least four entries in each. stage_tr gets three
    /// entries and smallSamllChoose gets five, both allocated here.
    /// </summary>
    static void BuildMainMenu(UI_main main)
    {
        Transform t = main.transform;
        main.quickButton = Button("quick", t);
        main.boxButton = Button("box", t);
        main.editorButton = Button("editor", t);
        main.challengeButton = Button("challenge", t);
        main.optionButton = Button("option", t);
        main.sailButton = Button("sale", t);
        main.backButton = Button("back", t);
        for (int i = 0; i < 4; i++) main.boxLabels[i] = Node<UILabel>("box" + i, t);
        // The four item grids sit under "items", which carries itemDragFix and a UIPanel.
        Transform items = Node<itemDragFix>("items", t).transform;
        items.gameObject.AddComponent<UIPanel>();
        for (int i = 0; i < 4; i++)
        {
            main.chooseTypeButton[i] = Button("kind_" + i, t);
            main.itemGrid[i] = Node("grid_" + i, items).transform;
        }
        main.stage_tr = new Transform[3];
        for (int i = 0; i < 3; i++) main.stage_tr[i] = Button("stage_" + i, t);
        main.smallSamllChoose = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            main.smallSamllChoose[i] = Button("level_" + i, t);
            // All five level buttons start hidden.
            main.smallSamllChoose[i].gameObject.active = false;
        }
    }

    /// <summary>
    /// ItemCard and GoldCard build the same hidden card with icon and Label children; they differ
    /// only in the card component.
    /// </summary>
    static DialogItemShow ItemCard(string name, Transform parent)
    {
        DialogItemShow card = Node<DialogItemShow>(name, parent, false);
        card.icon = Node<UISprite>("icon", card.transform);
        card.label = Node<UILabel>("Label", card.transform);
        return card;
    }

    static DialogGoldShow GoldCard(string name, Transform parent)
    {
        DialogGoldShow card = Node<DialogGoldShow>(name, parent, false);
        card.icon = Node<UISprite>("icon", card.transform);
        card.label = Node<UILabel>("Label", card.transform);
        return card;
    }

    static UI_newBox BuildNewBox(Transform root)
    {
        UI_newBox box = Node<UI_newBox>("newBox", root);
        Transform t = box.transform;
        // Button takes no active flag, so boxDiban and itemDiban are built active and hidden
        // straight after.
        box.boxDiban = Button("boxDiban", t);
        box.boxDiban.gameObject.active = false;
        box.boxUI = Node<DialogBox>("boxUI", t, false);
        box.itemDiban = Button("itemDiban", t);
        box.itemDiban.gameObject.active = false;
        box.itemUI = ItemCard("itemUI", t);
        box.totalItemUI = Node("totalItemUI", t).transform;
        // openTexiao is filled by index 0 to 2, so UI_newBox must already hold at least three
        // entries.
        for (int i = 0; i < 3; i++) box.openTexiao[i] = Node<ParticleSystem>("texiao_" + i, t, false).transform;
        box.dialogItemShowINstance = ItemCard("itemShow", t);
        box.dialogGoldShow = GoldCard("goldShow", t);
        box.dialogDiamondShow = GoldCard("diamondShow", t);
        return box;
    }

    static MyDailyBonusManager BuildDailyBonus(Transform root)
    {
        // The dialog starts hidden. It has seven day buttons, each with a day sprite, a tick and a
        // reward sprite carrying a count label.
        GameObject dialog = Node("dailyBonus", root, false);
        for (int i = 0; i < 7; i++)
        {
            Transform day = Button("UI_DAY_" + i, dialog.transform);
            Node<UISprite>("UI_kaiShiJieMian_DAY_1", day);
            Node<UISprite>("UI_duiHao", day);
            // Only the day at index 6, the seventh, gets a second reward sprite.
            foreach (string reward in i == 6 ? new[] { "UI_kaiShiJieMian_DAY_jiangLi", "UI_kaiShiJieMian_DAY_jiangLi_2" } : new[] { "UI_kaiShiJieMian_DAY_jiangLi" })
                Node<UILabel>("Label_shuLiang", Node<UISprite>(reward, day).transform);
        }
        MyDailyBonusManager bonus = dialog.AddComponent<MyDailyBonusManager>();
        // The close button is built and wired only after MyDailyBonusManager has been added.
        bonus.buttonClose = Button("close", dialog.transform).gameObject;
        return bonus;
    }

    // The guide's overlay: steps 1 to 14 and the assemble steps, each hidden until its turn.
    static void BuildGuide(Transform root)
    {
        NewPlayerGuide guide = Node<NewPlayerGuide>("guide", root);
        // Both arrays are one longer than the number of steps, so each index equals its step
        // number and index 0 stays empty.
        Transform[] steps = new Transform[15];
        for (int i = 1; i <= 14; i++)
        {
            steps[i] = Node("step" + i, guide.transform, false).transform;
            // Steps 3 and 7 to 13 are animated themselves, and steps 8, 9, 10 and 13 also get an
            // animated arrow.
            if (i == 3 || (i >= 7 && i <= 13)) Anim(steps[i].gameObject);
            if (i == 8 || i == 9 || i == 10 || i == 13) Node<UISprite>("jiantou", steps[i]).gameObject.AddComponent<NewPlayerArrayAnim>();
        }
        // Steps 2, 4 and 5 get animated frames as children; step 5 gets two of them.
        Anim(Node("kuang", steps[2]));
        Anim(Node("kuang1", steps[4]));
        Anim(Node("kuang1", steps[5]));
        Anim(Node("kuang2", steps[5]));
        guide.step1 = steps[1]; guide.step2 = steps[2]; guide.step3 = steps[3]; guide.step4 = steps[4];
        guide.step5 = steps[5]; guide.step6 = steps[6]; guide.step7 = steps[7]; guide.step8 = steps[8];
        guide.step9 = steps[9]; guide.step10 = steps[10]; guide.step11 = steps[11]; guide.step12 = steps[12];
        guide.step13 = steps[13]; guide.step14 = steps[14];
        guide.newGuideCoverAll = Node<UISprite>("coverAll", guide.transform, false).transform;

        Transform[] ass = new Transform[5];
        for (int i = 1; i <= 4; i++)
        {
            ass[i] = Node("ass_step" + i, guide.transform, false).transform;
            // ass_step2 gets two frames and nothing more. ass_step1 gets one frame and stops at
            // the second continue. ass_step3 and ass_step4 each get a frame, a tap-to-continue
            // label and a hand with two hidden fake items.
            if (i == 2)
            {
                Anim(Node("kuang1", ass[i]));
                Anim(Node("kuang2", ass[i]));
                continue;
            }
            Anim(Node("kuang", ass[i]));
            if (i == 1) continue;
            Node<UILabel>("tap_to_continue", ass[i]);
            NewPlayerGuideHand hand = Node<NewPlayerGuideHand>("hand", ass[i]);
            hand.fakeItem1 = Node<UISprite>("fakeItem1", ass[i], false).transform;
            hand.fakeItem2 = Node<UISprite>("fakeItem2", ass[i], false).transform;
        }
        guide.ass_step1 = ass[1]; guide.ass_step2 = ass[2]; guide.ass_step3 = ass[3]; guide.ass_step4 = ass[4];
    }

    /// <summary>
    /// An animated guide piece is a sprite with NewPlayerGuideAnim.
    /// </summary>
    static void Anim(GameObject go)
    {
        go.AddComponent<UISprite>();
        go.AddComponent<NewPlayerGuideAnim>();
    }

    static void BuildLoading()
    {
        Transform root = Node("UI Root", null).transform;
        // The bar sprite is a sibling of the loading object, not its child.
        Node<UI_Loading>("loading", root).jindutiao = Node<UISprite>("bar", root);
    }

    // The battle scenes share one layout: the ground, the camera, the battle's controller and its UI.
    // Only the first battle carries the guide, for its steps 4 to 6.
    static void BuildBattle()
    {
        // Half of the collider's height is 0.5, so centring it at y = -0.5 puts the ground's top
        // at y = 0.
        GameObject land = Node("land", null);
        land.layer = LayerMask.NameToLayer("land");
        land.transform.position = new Vector3(0, -0.5f, 0);
        land.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
        GameObject camera = Node("Main Camera", null);
        camera.tag = "MainCamera";
        // When BattleControlCenter is added, its Awake places the player at
        // MyCarControler.initPos. The camera's Start, which runs later, stores its offset from the
        // player, so this position and initPos together fix the follow offset.
        camera.transform.position = new Vector3(0, 12, -30);
        camera.AddComponent<Camera>();
        camera.AddComponent<BattleCameraControlByFinger>();
        Node<BattleControlCenter>("battle", null);

        Transform root = Node("UI Root", null).transform;
        UI_battleButton button = Node<UI_battleButton>("button", root);
        button.gameObject.AddComponent<UISprite>();
        button.cdSprite = Node<UISprite>("cd", button.transform);
        // cdTr is simply the cd sprite's own transform.
        button.cdTr = button.cdSprite.transform;
        button.iconSprite = Node<UISprite>("icon", button.transform);
        UI_gameTime time = Node<UI_gameTime>("time", root);
        time.timeLabel = Node<UILabel>("Label", time.transform);
        time.daojishi = Node<UISprite>("go", time.transform);
        // The same currentStep == 4 check pauses the battle in BattleControlCenter.Awake, so the
        // guide and the pause always come together.
        if (NewPlayerGuide.currentStep == 4) BuildGuide(root);
    }

    static void BuildSdkTest()
    {
        // The SDK test scene has a root Platform object and one object carrying both test
        // components.
        Node<Platform>("Platform", null);
        GameObject test = Node("test", null);
        test.AddComponent<TestPlatform>();
        test.AddComponent<TestTest>();
    }
}
