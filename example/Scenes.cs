// The scenes, built in code in place of the engine's scene files: the objects each scene holds, with
// the values the scene sets. The table lies on the x-z plane under a camera looking down; the 2D
// screens lie on the x-y plane. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Scene;

/// <summary>
/// Builds each scene in code. Build opens a load, runs the one builder the name picks, and lets
/// FillAll give every serialized reference still empty a placeholder or a shared component. It then
/// gives an AudioSource to each object carrying AchSpriteAnim that lacks one, and closes the load.
/// Every builder calls Common first, then makes objects through Scene's helpers and wires their
/// fields directly; objects whose result is not kept are fetched afterwards with Named. Single
/// registers one component per type, and Make hands that component to any empty field of the same
/// type, so the builders only wire what differs from that default. The table scenes share Table,
/// Ball, ShotSet and ShotPanel, so nine-ball, eight-ball and challenge get the same pockets, cue
/// and shot panel.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each value serves both as an object's layer and as a bit position in a mask: 1 &lt;&lt;
    /// TableLayer is 2048, so a ray with that mask reaches only objects on layer 11.
    /// </summary>
    const int BallLayer = 8, WallLayer = 9, HoleCheckLayer = 10, TableLayer = 11, HoleLayer = 12;

    /// <summary>Builds the named scene (names as the game loads them, any case).</summary>
    public static void Build(string name)
    {
        // Every object of the scene is made between BeginLoad and EndLoad, including the
        // placeholders FillAll creates and the AudioSources added below, so keep all building
        // between these two calls.
        Engine.BeginLoad();
        // The name is lowercased, so "NineBall", "nineball" and "NINEBALL" all pick the same case.
        switch (name.ToLowerInvariant())
        {
            case "title": Title(); break;
            // Both table games share one builder; the flag only decides whether
            // EightBallButtonTiming is added.
            case "nineball": case "eightball": NineBall(name.ToLowerInvariant() == "eightball"); break;
            case "select": Select(); break;
            case "challenge": Challenge(); break;
            // An unknown name throws here, after BeginLoad and before FillAll and EndLoad run.
            default: throw new ArgumentException("no scene " + name);
        }
        // FillAll must come after the builder, because it reads the components the builder
        // registered with Single; it empties that registry when it ends, so the next Build starts
        // with none.
        FillAll();
        // This runs after FillAll because Make can create AchSpriteAnim and MultipleAchAnim
        // placeholder objects; the object list is copied first because components are added while
        // it is walked.
        foreach (GameObject go in Engine.Objects.ToList())
            if (go.GetComponent<AchSpriteAnim>() != null && go.GetComponent<AudioSource>() == null)
                go.AddComponent<AudioSource>();
        Engine.EndLoad();
    }

    /// <summary>
    /// Every scene therefore holds one camera tagged MainCamera at (0, 1000, 0), above the x-z
    /// table, plus an AudioManager with its clip arrays and a FadeManager. Program.Click measures
    /// button distance from Camera.main's x, which is 0 here.
    /// </summary>
    static void Common()
    {
        Obj("Main Camera", null, 0, 1000, 0, "MainCamera").AddComponent<Camera>();
        AudioManager audio = New<AudioManager>("AudioManager");
        // Placeholder clips carry only their names; their order in the array is what any index
        // into BGM selects.
        audio.BGM = Clips("Billiards9_BGM_Menu_0", "Billiards9_BGM_Mission_0", "Billiards9_BGM_Mission_1", "Billiards9_BGM_Mission_2",
            "Billiards9_BGM_NineBall_0", "Billiards9_BGM_NineBall_1", "Billiards9_BGM_NineBall_2");
        // Five sound-effect clips, in the order an index into SE selects them.
        audio.SE = Clips("se_ok", "BackButton_2", "MissionClear", "MissionFailure", "pocketIn");
        New<FadeManager>("FadeManager");
    }

    /// <summary>
    /// Every button gets both a tk2dSprite and a tk2dButton; the returned T is the existing one
    /// when T is either of those, otherwise a new T added beside them. Button&lt;tk2dSprite&gt;
    /// returns the sprite just made, and Button&lt;DataSave&gt; adds DataSave next to the two.
    /// </summary>
    static T Button<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        GameObject go = Obj(name, parent, x, y, z);
        go.AddComponent<tk2dSprite>();
        go.AddComponent<tk2dButton>();
        // A T found by GetComponent is returned as is, so no second component of that type is
        // added.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // ---------------------------------------------------------------- title

    static void Title()
    {
        // Common runs before Single so the camera, audio and fade objects exist before the title
        // objects.
        Common();
        NewTitleMaster title = Single<NewTitleMaster>("TitleMaster");
        // TitleMaster starts with Switch on, which the back button follows as the seventh
        // MenuButton entry.
        title.Switch = true;
        // The menu buttons slide between y -800 (start) and y -200 (end) at x 0; the back button's
        // markers are at x -300, from y -800 to y -500.
        title.TitleButtonStartPos = Obj("TitleButtonStartPos", null, 0, -800);
        title.TitleButtonEndPos = Obj("TitleButtonEndPos", null, 0, -200);
        title.BuckButtonStartPos = Obj("BuckButtonStartPos", null, -300, -800);
        title.BuckButtonEndPos = Obj("BuckButtonEndPos", null, -300, -500);
        // The select window starts at (0, -800), the same point as its target marker, so it begins
        // at rest on it.
        title.SelectWindowMove = New<Splitemove>("SelectWindow", null, 0, -800);
        title.SelectWindowMove.target = title.TitleButtonStartPos;
        // The menu buttons open the select window, the back button closes it (click ... SelectWindowMoveUpDown 0 or 1);
        // the back button is the seventh entry of MenuButton, so it follows Switch as they do.
        title.BuckButtonMove = Button<Splitemove>("BuckButton", title.gameObject, -300, -800);
        // The back button likewise starts on its own target, both at (-300, -800).
        title.BuckButtonMove.target = title.BuckButtonStartPos;
        // Seven slots: six menu buttons and the back button in the last slot.
        title.MenuButton = new tk2dButton[7];
        // Menu button i sits at y 200 - 100i: 200, 100, 0, -100, -200 and -300 for i from 0 to 5,
        // all under TitleMaster's object.
        for (int i = 0; i < 6; i++) title.MenuButton[i] = Button<tk2dButton>("MenuButton" + i, title.gameObject, 0, 200 - i * 100);
        // Slot 6 holds the tk2dButton already on BuckButton, not a new one, so whatever
        // TitleMaster does through MenuButton[6] acts on the back button itself.
        title.MenuButton[6] = title.BuckButtonMove.GetComponent<tk2dButton>();

        // The start handlers: DataSave, and the older NineBallDataSave with its own selectors.
        DataSave data = Button<DataSave>("StartButton", null, 0, -400);
        // Both start handlers point back at the same TitleMaster.
        data.TitleMaster = title;
        // A two-item selector at y -600 is the only ScrollMaster_ButtleSetting that DataSave
        // receives; the next two selectors are kept only by name, and WhiteBallSelect is fetched
        // by Named further down.
        data.ScrollMaster_EightBall = Selector<ScrollMaster_ButtleSetting>("EightBallPeopleSelect", "EightBall_Player", 2, -600);
        Selector<ScrollMaster_ButtleSetting>("GameTypeSelect", "GameTypeNumber", 2, 400);
        Selector<ScrollMaster_ButtleSetting>("WhiteBallSelect", "WhiteBallDesign", 3, -100);
        // The second start handler sits at y -500, below DataSave at -400.
        NineBallDataSave old = Button<NineBallDataSave>("NineBallStartButton", null, 0, -500);
        old.TitleMaster = title;
        // Four people items at y 200 and three design items at y 50; both types are passed to
        // Centre, so they must derive from ScrollMaster_ButtleSetting, as Selector's constraint
        // also demands.
        old.NumberOfPeopleButton = Selector<NumberOfPeopleButton>("PeopleSelect", "NineBall_Player", 4, 200);
        old.DesignButton = Selector<DesignButton>("DesignSelect", "Design", 3, 50);

        // Volume sliders: the knob lies between its two ends; the name of the saved value decides
        // whether it is the BGM or the SE slider.
        BgmManager_Title bgm = New<BgmManager_Title>("BgmManager_Title");
        // The BGM slider sits at y 600 and the SE slider at y 500; the last argument sets
        // SeSlider.
        bgm.BgmSlider = Slider("BgmSlider", "BgmVolume", 600, false);
        bgm.SeSlider = Slider("SeSlider", "SeVolume", 500, true);
        // The title's music source is a child of BgmManager_Title: the menu clip, looping and set
        // to play on awake.
        bgm.bgm = New<AudioSource>("TitleBgm", bgm.gameObject);
        bgm.bgm.clip = Clips("Billiards9_BGM_Menu_0")[0];
        bgm.bgm.loop = true;
        bgm.bgm.playOnAwake = true;
        // The sound-effect source holds the confirm clip.
        bgm.Se = New<AudioSource>("TitleSe", bgm.gameObject);
        bgm.Se.clip = Clips("se_ok")[0];

        // Selector items scale and fade by their distance from the selector's centre: the people
        // items themselves, the design items with their labels, and a label over each cue-ball item.
        GameObject centre = Centre(old.NumberOfPeopleButton);
        // Each of the four people items gets a size animation and a fade, both measured from the
        // same centre object with Percentage 400; the fade acts on the item's own sprite.
        foreach (tk2dSprite item in old.NumberOfPeopleButton.Sprites)
        {
            ScrollSizeAnim size = item.gameObject.AddComponent<ScrollSizeAnim>();
            size.OriginPosObj = centre;
            size.Percentage = 400;
            ScrollAchAnim fade = item.gameObject.AddComponent<ScrollAchAnim>();
            fade.OriginPosObj = centre;
            fade.TargetSprite = item;
            fade.Percentage = 400;
        }
        // A fresh centre is made for the design selector, at (0, 50).
        centre = Centre(old.DesignButton);
        foreach (tk2dSprite item in old.DesignButton.Sprites)
        {
            // Each design item fades together with a TextMesh label placed at the item's own
            // position and parented to it.
            MultipleScrollAchAnim fade = item.gameObject.AddComponent<MultipleScrollAchAnim>();
            fade.OriginPosObj = centre;
            fade.AnimSprite = new[] { item };
            fade.AnimText = new[] { New<TextMesh>(item.name + "Label", item.gameObject, item.transform.position.x, item.transform.position.y) };
            fade.Percentage = 400;
        }
        // Selector's return value was dropped above, so the white-ball selector is found by name;
        // Named prefers an active object.
        ScrollMaster_ButtleSetting whiteBall = Named("WhiteBallSelect").GetComponent<ScrollMaster_ButtleSetting>();
        centre = Centre(whiteBall);
        foreach (tk2dSprite item in whiteBall.Sprites)
        {
            // The label is a child of the item, 60 above it, with its own new tk2dSprite as the
            // fade target and the item's object as MasterObject.
            MasterScrollAchAnim fade = New<MasterScrollAchAnim>(item.name + "Label", item.gameObject, item.transform.position.x, item.transform.position.y + 60);
            fade.TargetSprite = fade.gameObject.AddComponent<tk2dSprite>();
            fade.OriginPosObj = centre;
            fade.MasterObject = item.gameObject;
            fade.Percentage = 400;
        }
        // Fades in as the title opens, then turns its button on.
        ButtonAchAnim fadeIn = title.MenuButton[4].gameObject.AddComponent<ButtonAchAnim>();
        // The fade drives MenuButton[4]'s own button and sprite.
        fadeIn.tk2dButton = title.MenuButton[4];
        fadeIn.tk2dSprite = title.MenuButton[4].GetComponent<tk2dSprite>();
        // Alpha 0 makes the button start fully transparent.
        fadeIn.tk2dSprite.color = new Color(1, 1, 1, 0);
        fadeIn.AnimState = 1;
        // These objects get no values here; FillAll fills their empty serialized references after
        // the builder ends.
        New<PeopleSelectChangeMaster>("PeopleSelectChangeMaster");
        New<ModeSerect>("ModeSerect");
        New<ButtonCersol>("ButtonCersol");
        New<BGMButtonSpriteChange>("BGMButton");
        New<BallControlHelpWindowMaster>("BallControlHelpWindow");
        // New's result for PeopleSelectChangeMaster was not kept, so it is found again by name.
        data.PeopleSelectChangeMaster = Named("PeopleSelectChangeMaster").GetComponent<PeopleSelectChangeMaster>();
        BallControlHelp(Named("BallControlHelpWindow").GetComponent<BallControlHelpWindowMaster>());
    }

    /// <summary>The fixed point a selector's chosen item stops on.</summary>
    static GameObject Centre(ScrollMaster_ButtleSetting selector)
    {
        // A new object per call, at x 0 and the selector's y, named after the selector: for
        // PeopleSelect at y 200 this is "PeopleSelectCentre" at (0, 200).
        return Obj(selector.name + "Centre", null, 0, selector.transform.position.y);
    }

    static T Selector<T>(string name, string saveName, int count, float y) where T : ScrollMaster_ButtleSetting, new()
    {
        // The selector is made unparented at (0, y).
        T s = New<T>(name, null, 0, y);
        // Each selector saves under its own name, such as "Design".
        s.SaveName = saveName;
        s.Save = true;
        s.SpriteSizeChange = true;
        s.ButtonOff = true;
        // ScrollPos[i] is the negative of item i's x offset: for three items the items sit at x 0,
        // 200 and 400 and ScrollPos holds (0,0,0), (-200,0,0) and (-400,0,0).
        s.ScrollPos = Enumerable.Range(0, count).Select(i => new Vector3(-200 * i, 0, 0)).ToArray();
        // Items are children of the selector at its y; each comes from Button, so each has a
        // tk2dButton, and the array holds their sprites.
        s.Sprites = Enumerable.Range(0, count).Select(i => Button<tk2dSprite>(name + "Item" + i, s.gameObject, 200 * i, y)).ToArray();
        // The arrows stay on the screen while the selector glides; they send to the selector.
        s.Play_LeftButton = Button<tk2dButton>(name + "Left", null, -300, y);
        s.Play_RightButton = Button<tk2dButton>(name + "Right", null, 300, y);
        // With targetObject set, a tap on either arrow is sent to the selector's object instead of
        // the arrow's.
        s.Play_LeftButton.targetObject = s.Play_RightButton.targetObject = s.gameObject;
        return s;
    }

    /// <summary>
    /// The knob starts at (200, y), the same x as the Max end.
    /// </summary>
    static Slider Slider(string name, string saveName, float y, bool se)
    {
        Slider s = New<Slider>(name, null, 200, y);
        s.SaveName = saveName;
        s.AnchorDistanceName = saveName + "_Anchor";
        s.SeSlider = se;
        // The order matters: Min at x -200, Max at x 200 and the gauge at x 0 are indices 0, 1 and
        // 2, and the mask below reads index 2 as its gauge.
        s.SliderObjPos = new[] { Obj(name + "Min", null, -200, y).transform, Obj(name + "Max", null, 200, y).transform, Obj(name + "Gage", null, 0, y).transform };
        // The mask follows the knob's transform as its anchor.
        SliderMask mask = New<SliderMask>(name + "Mask", null, 0, y);
        mask.AnchorPos = s.transform;
        mask.GagePos = s.SliderObjPos[2];
        return s;
    }

    /// <summary>
    /// The help window copies the panel's layout: ten pages and ten buttons, numbered by ThisGyro.
    /// </summary>
    static void BallControlHelp(BallControlHelpWindowMaster help)
    {
        // Ten entries: the nine spin types and the jump button (9).
        help.HelpPage = Enumerable.Range(0, 10).Select(i => New<tk2dSprite>("BallHelpPage" + i, help.gameObject).gameObject).ToArray();
        // Only the first page shows until a type is chosen.
        for (int i = 1; i < 10; i++) help.HelpPage[i].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        // Slot 9 is the jump button's own object; slots 0 to 8 are separate aim sprites.
        help.TheAimSpriteObj = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Every help button sends to the same master, and ThisGyro tells them apart.
            HelpBallGyroSet set = Button<HelpBallGyroSet>("HelpGyro" + i, help.gameObject);
            set.BallControlHelpWindowMaster = help;
            set.ThisGyro = i;
            help.TheAimSpriteObj[i] = i == 9 ? set.gameObject : New<tk2dSprite>("HelpAim" + i, help.gameObject).gameObject;
        }
    }

    // ---------------------------------------------------------------- nine-ball / eight-ball

    static readonly Vector3[] RackSpots =
    {
        new Vector3(0, 20, 300), new Vector3(-28, 20, 348), new Vector3(28, 20, 348), new Vector3(-56, 20, 396), new Vector3(56, 20, 396),
        new Vector3(-28, 20, 444), new Vector3(28, 20, 444), new Vector3(0, 20, 492), new Vector3(0, 20, 396),
    };

    /// <summary>
    /// Pocket i lies at PocketSpots[i]: corners at x ±340, z ±670 and side pockets at x ±350, z 0.
    /// Hole0 is therefore (-340, 0, -670), the pocket Program's pocket command uses when none is
    /// named.
    /// </summary>
    static readonly Vector3[] PocketSpots =
    {
        new Vector3(-340, 0, -670), new Vector3(340, 0, -670), new Vector3(-350, 0, 0),
        new Vector3(350, 0, 0), new Vector3(-340, 0, 670), new Vector3(340, 0, 670),
    };

    /// <summary>Table, cushions (tag Wall) and pockets (trigger tagged Hole, or SelectHole).</summary>
    static GameObject[] Table(string selectHole = null)
    {
        // The table box is 20 high, centred at y -10, so its top face lies at y 0; it is on
        // TableLayer, which the touch ray's mask selects.
        GameObject table = Obj("Table", null, 0, -10, 0, "Yuka", TableLayer);
        table.AddComponent<BoxCollider>().size = new Vector3(700, 20, 1400);
        // The cushions are 50 thick and 80 high, centred at y 20, along x ±340 and z ±670.
        Wall("WallLeft", -340, 0, 50, 1400);
        Wall("WallRight", 340, 0, 50, 1400);
        Wall("WallTop", 0, 670, 700, 50);
        Wall("WallBottom", 0, -670, 700, 50);
        // One non-trigger check sphere per pocket is collected under this parent, which is
        // deactivated once the loop ends.
        GameObject checks = Obj("HoleColliderMaster");
        GameObject[] holes = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            Vector3 p = PocketSpots[i];
            // Each pocket is tagged Hole, on HoleLayer, with a trigger of radius 40.
            holes[i] = Obj("Hole" + i, null, p.x, p.y, p.z, "Hole", HoleLayer);
            Trigger(holes[i]);
            // The chosen pocket holds a second trigger that tells it apart.
            if (holes[i].name == selectHole) Trigger(Obj(selectHole + "Select", holes[i], p.x, p.y, p.z, "SelectHole", HoleLayer));
            // A marker at ball height y 20 above each pocket.
            Obj("Hole" + i + "_SetHolecheck", holes[i], p.x, 20, p.z);
            // The check sphere has the same radius as the pocket trigger, on HoleCheckLayer, the
            // layer RayScan's hole mask selects.
            Obj("HoleCheck" + i, checks, p.x, 20, p.z, "HoleCheckColider", HoleCheckLayer).AddComponent<SphereCollider>().radius = 40;
        }
        // Deactivating the parent leaves every HoleCheck sphere inactive in the hierarchy.
        checks.SetActive(false);
        // Returned in pocket order, Hole0 to Hole5.
        return holes;
    }

    static void Trigger(GameObject pocket)
    {
        // Program.Pocket fires Engine.Trigger for every active trigger under a pocket, so the
        // chosen pocket delivers both its Hole trigger and its SelectHole trigger.
        SphereCollider trigger = pocket.AddComponent<SphereCollider>();
        trigger.radius = 40;
        trigger.isTrigger = true;
    }

    static void Wall(string name, float x, float z, float sx, float sz)
    {
        // Every wall is centred at y 20, the balls' height, and tagged Wall on WallLayer.
        Obj(name, null, x, 20, z, "Wall", WallLayer).AddComponent<BoxCollider>().size = new Vector3(sx, 80, sz);
    }

    static GameObject Ball(string name, Vector3 pos, GameObject parent = null)
    {
        // Every ball is tagged Ball on BallLayer, the layer RayScan's masks use.
        GameObject ball = Obj(name, parent, pos.x, pos.y, pos.z, "Ball", BallLayer);
        Rigidbody body = ball.AddComponent<Rigidbody>();
        // Drag 1.2 and mass 0.13 are shared by every ball in both table scenes.
        body.drag = 1.2f;
        body.mass = 0.13f;
        // Resting on the table: the engine holds a ball on the cloth once it touches it.
        body.constraints = RigidbodyConstraints.FreezePositionY;
        // A radius of 25 is shared by the ball colliders and the probe spheres that stand in for a
        // ball.
        ball.AddComponent<SphereCollider>().radius = 25;
        ball.AddComponent<AudioSource>();
        // Each ball starts with LifeFlg and StopBall both true.
        ball.AddComponent<BallManager>().LifeFlg = true;
        ball.GetComponent<BallManager>().StopBall = true;
        return ball;
    }

    /// <summary>The cue ball's shot, cue, aim arrow, guide line and touch input.</summary>
    static BallTouchManager ShotSet(GameObject cueBall, GameObject touchParent, BallControlUIMaster panel)
    {
        // The shot component is on the cue ball itself and reports to the shot panel.
        BallShot shot = cueBall.AddComponent<BallShot>();
        shot.BallControlUIMaster = panel;
        BallShadow shadow = cueBall.AddComponent<BallShadow>();
        shadow.ShadowObj = Obj("WhiteBallShadow", cueBall);
        // The touch manager is placed under touchParent; in the challenge scene that parent sits
        // under Pausable.
        BallTouchManager touch = New<BallTouchManager>("BallTouchManager", touchParent);
        // The shot sound sits on the touch manager's own AudioSource.
        touch.gameObject.AddComponent<AudioSource>().clip = Clips("shot")[0];
        touch.Shot = shot;
        // The touch ray hits the table's layer alone.
        touch.Mask = 1 << TableLayer;
        touch.ArrowIcon = Obj("ArrowIcon", touch.gameObject);
        touch.ArrowIcon.AddComponent<SpriteRenderer>();
        touch.LineManager = Obj("LineManager", touch.gameObject);
        // The arrow is top level, and both table builders later fetch it as Named("Arrow"), so
        // another object named Arrow could be found in its place.
        GameObject arrow = Obj("Arrow");
        arrow.AddComponent<SpriteRenderer>();
        ArrowRote rote = arrow.AddComponent<ArrowRote>();
        rote.ShotBall = cueBall;
        rote.TouchManager = touch;
        // The guide line is a child of the arrow, so it turns with it.
        GuidManager guide = New<GuidManager>("GuidLine", arrow);
        // The arrow turns with the drag; the guide line looks the other way, where the ball goes.
        guide.transform.localEulerAngles = new Vector3(0, 180, 0);
        guide.gameObject.AddComponent<LineRenderer>();
        guide.ShotBall = cueBall;
        guide.TouchManager = touch;
        touch.GuidManager = guide;
        // The cue object is a child of the touch manager; its BallTouchManager field takes the
        // GameObject, not the component.
        CuesManagerScript cue = New<CuesManagerScript>("Cues", touch.gameObject);
        cue.Arrow = arrow;
        cue.BallTouchManager = touch.gameObject;
        cue.LineManager = touch.LineManager;
        cue.BallControlUIMaster = panel;
        cue.cues = Obj("Cue", cue.gameObject);
        cue.cues.AddComponent<MeshRenderer>();
        cue.CuesEffect = Obj("CueEffect", cue.gameObject);
        cue.CuesEffect.AddComponent<tk2dSprite>();
        return touch;
    }

    /// <summary>The shot-type panel: buttons 0-8 choose a spin, 9 the jump.</summary>
    static BallControlUIMaster ShotPanel()
    {
        // Single registers the panel, so Make hands it to every empty BallControlUIMaster field in
        // the scene.
        BallControlUIMaster panel = Single<BallControlUIMaster>("BallControlWindowMaster");
        // The off-screen marker is at x 600 and the on-screen one at x 250, both at y -300.
        panel.WindowMovePos_OffScreen = Obj("PanelOffScreen", null, 600, -300);
        panel.WindowMovePosStart_OnScreen = Obj("PanelOnScreen", null, 250, -300);
        panel.Splitemove = New<Splitemove>("BallControlWindow", panel.gameObject, 600, -300);
        // The window starts at x 600 with the off-screen marker as its target, the point it
        // already stands on.
        panel.Splitemove.target = panel.WindowMovePos_OffScreen;
        // The panel's toggle is a child of the panel object, not of the sliding window, at (300,
        // -550), within 360 of the camera.
        panel.ButtonSpriteChange = Button<ButtonSpriteChange>("GyroButton", panel.gameObject, 300, -550);
        panel.ButtonSpriteChange.ButtonSprite = panel.ButtonSpriteChange.GetComponent<tk2dSprite>();
        panel.ButtonSpriteChange.OnSprite = "button_ballControlON";
        panel.ButtonSpriteChange.OffSprite = "button_ballControlOFF";
        // Two mask objects and two jump points sit under the sliding window.
        panel.maskSprites = new[] { Obj("Mask0", panel.Splitemove.gameObject), Obj("Mask1", panel.Splitemove.gameObject) };
        panel.JumpBallPoint = new[] { Obj("JumpPoint0", panel.Splitemove.gameObject), Obj("JumpPoint1", panel.Splitemove.gameObject) };
        // Ten slots each, one per button from 0 to 9.
        panel.TheAimSpriteObj = new GameObject[10];
        panel.TheAimSpriteObj_Mini = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Buttons 0-8 choose a spin and light its aim sprite; 9, the jump button, is its own sprite.
            BallGyroSet set = Button<BallGyroSet>("Gyro" + i, panel.Splitemove.gameObject);
            // Every button reports to the same panel, and ThisGyro tells them apart.
            set.BallControlUIMaster = panel;
            set.ThisGyro = i;
            // Slot 9 is the jump button's own object; slots 0 to 8 are separate aim sprites under
            // the sliding window.
            panel.TheAimSpriteObj[i] = i == 9 ? set.gameObject : New<tk2dSprite>("Aim" + i, panel.Splitemove.gameObject).gameObject;
            // The small aim objects hang under the panel object, outside the sliding window.
            panel.TheAimSpriteObj_Mini[i] = Obj("AimMini" + i, panel.gameObject);
        }
        return panel;
    }

    /// <summary>The table scene; the eight-ball scene alone holds the button timing that follows EightBallRules.</summary>
    static void NineBall(bool eightBall)
    {
        Common();
        // No pocket is chosen here, so no pocket gets a SelectHole trigger.
        GameObject[] holes = Table();
        // The six Single calls register these components, so FillAll gives each empty field of
        // these types the one made here.
        GameMaster gm = Single<GameMaster>("GameMaster");
        NineBallRules nine = Single<NineBallRules>("NineBallRules");
        EightBallRules eight = Single<EightBallRules>("EightBallRules");
        RealtimeNotLifeObjSearch groups = Single<RealtimeNotLifeObjSearch>("RealtimeNotLifeObjSearch");
        EightBallTargetMaercer markers = Single<EightBallTargetMaercer>("EightBallTargetMaercer");
        NineBallResultMaster result = Single<NineBallResultMaster>("NineBallResultMaster");
        // The result window holds four winner sprites, Winner1P to Winner4P, and a title button,
        // and starts inactive.
        result.ResultWindow = Obj("ResultWindow", result.gameObject);
        result.WinnerSprite = Enumerable.Range(1, 4).Select(p => New<tk2dSprite>("Winner" + p + "P", result.ResultWindow).gameObject).ToArray();
        Button<tk2dButton>("ResultTitleButton", result.ResultWindow);
        result.ResultWindow.SetActive(false);
        BallControlUIMaster panel = ShotPanel();

        // Balls 10 to 15 are parented here, and both rules receive this object as
        // ActiveFalseBalls.
        GameObject spare = Obj("ActiveFalseBalls");
        gm.ActiveFalseBalls = spare;
        // GameMaster's BallObj and BallManager arrays are indexed straight away, so they must
        // already hold 16 slots when the component is created.
        for (int i = 0; i < 16; i++)
        {
            // The cue ball is at (0, 20, -361). Ball 1 takes RackSpots[0], the front spot at z
            // 300; ball 9 takes RackSpots[8], the centre (0, 20, 396); balls 2 to 8 take
            // RackSpots[i-1]. Balls 10 to 15 line up at z 600, x = -300 + 40i, from 100 to 300.
            Vector3 pos = i == 0 ? new Vector3(0, 20, -361) : i <= 9 ? RackSpots[i == 9 ? 8 : i == 1 ? 0 : i - 1] : new Vector3(-300 + 40 * i, 20, 600);
            // Only balls 10 to 15 are parented to the spare object; the rest stay top level.
            gm.BallObj[i] = Ball("Ball" + i, pos, i >= 10 ? spare : null);
            gm.BallObj[i].AddComponent<GravitySensor>();
            gm.BallManager[i] = gm.BallObj[i].GetComponent<BallManager>();
            gm.BallManager[i].GameMaster = gm;
        }
        // Player 1 starts.
        gm.CurrentPlayer = 1;
        gm.HoleAnchor = holes;
        // Clone gives a separate array, so reordering SortHoleAnchor leaves HoleAnchor in pocket
        // order.
        gm.SortHoleAnchor = (GameObject[])holes.Clone();
        // These fields are reached by Scene.Set because it finds private fields too. FillAll then
        // fills each empty slot with a named placeholder, such as
        // "GameMaster.poolTableTextures[0]".
        Set(gm, "poolTableTextures", new Material[3]);
        Set(gm, "poolTableFrameTextures", new Material[3]);
        Set(gm, "WhiteBallTextures", new Material[3]);
        // Three table colours each for player and CPU games, in RGBA.
        gm.stageColor = new[] { new Color(0, 0.6f, 0.3f, 1), new Color(0, 0.3f, 0.6f, 1), new Color(0.6f, 0, 0.2f, 1) };
        gm.stageColor_CPU = new[] { new Color(0.8f, 0.2f, 0.2f, 1), new Color(0.8f, 0.4f, 0.1f, 1), new Color(0.5f, 0.1f, 0.5f, 1) };
        gm.FloorColor = new[] { Color.white, Color.white, Color.white };

        // This touch root is top level here, and the nine-ball and eight-ball rules both receive
        // it.
        GameObject touchSet = Obj("TouchManager");
        BallTouchManager touch = ShotSet(gm.BallObj[0], touchSet, panel);
        touch.GameMaster = gm;
        gm.BallTouchManager = touch;
        // These lookups find the objects ShotSet has just made.
        gm.arrow = Named("Arrow");
        gm.GuidLine = Named("GuidLine");
        gm.WhiteBallShadow = Named("WhiteBallShadow");
        gm.BallObj[0].GetComponent<BallShot>().GameMaster = gm;

        // Ball in hand: the dummy cue ball to drag, its OK button, and the AI's search collider.
        gm.WhiteBallDummy = Obj("WhiteBallDummy", null, 0, 7, -361);
        gm.WhiteBallDummy.AddComponent<SphereCollider>().radius = 25;
        gm.WhiteBallDummy.AddComponent<MeshRenderer>();
        gm.WhiteBallDummy.AddComponent<Splitemove>().enabled = false;
        gm.dummyHit = gm.WhiteBallDummy.AddComponent<DummyHit>();
        gm.dummyHit.GameMaster = gm;
        gm.OKButton_SpriteMaster = Obj("OKButton_SpriteMaster", gm.gameObject);
        // The OK button's mover drags the dummy ball.
        gm.OKButton_SpriteMaster.AddComponent<BallSetButtonMove>().DummySetBall = gm.WhiteBallDummy;
        gm.OKButton = Obj("OKButton", gm.OKButton_SpriteMaster);
        gm.OKButton.AddComponent<tk2dButton>();
        gm.OKButton_ButtonScript = gm.OKButton.GetComponent<tk2dButton>();
        gm.CursorAch = New<PlayerIconAch>("CursorAch", gm.OKButton_SpriteMaster);
        // A separate probe sphere the same size as a ball, flagged as the AI's collider.
        gm.BallSetSearch_AICollider = New<DummyHit>("AICollider");
        gm.BallSetSearch_AICollider.AICollider = true;
        gm.BallSetSearch_AICollider.GameMaster = gm;
        gm.BallSetSearch_AICollider.gameObject.AddComponent<SphereCollider>().radius = 25;
        gm.StraightLineSetPosMaster = Obj("StraightLineSetPosMaster");
        // The placement marker is 120 behind its parent on z.
        gm.SetBallPosObj = Obj("SetBallPosObj", gm.StraightLineSetPosMaster, 0, 0, -120);

        // CPU opponent and its ray probe.
        RayScan scan = Single<RayScan>("RayScan");
        scan.GameMaster = gm;
        // Only x is given, so the three guns sit at x 0, -20 and 20 under RayScan, and the two
        // hole guns at x -15 and 15.
        scan.gunObj = new[] { Obj("Gun0", scan.gameObject, 0).transform, Obj("Gun1", scan.gameObject, -20).transform, Obj("Gun2", scan.gameObject, 20).transform };
        scan.SetHolecheckGun = new[] { Obj("HoleGun0", scan.gameObject, -15).transform, Obj("HoleGun1", scan.gameObject, 15).transform };
        // Balls and walls give 256 | 512 = 768; the hole-check mask is 1024, and the ball mask is
        // 256.
        scan.mask = (1 << BallLayer) | (1 << WallLayer);
        scan.SetHolecheckMask_HoleMask = 1 << HoleCheckLayer;
        scan.SetHolecheckMask_BallMask = 1 << BallLayer;
        // The hole-check parent is found by name and is inactive at this point.
        scan.HoleColliderMaster = Named("HoleColliderMaster");
        scan.RayScanWall = Obj("RayScanWall");
        gm.RayScan = scan;
        NineBall_AI ai = New<NineBall_AI>("NineBall_AI");
        ai.gameObject.AddComponent<AudioSource>();
        ai.GameMaster = gm;
        ai.RayScan = scan;
        ai.CuesManagerScript = Named("Cues").GetComponent<CuesManagerScript>();
        // The AI starts disabled.
        ai.enabled = false;
        gm.NineBall_AI = ai;

        // Rules: both are in the scene; GameMaster runs the one its game type names.
        GameObject respot = Obj("BallCollider", null, 0, 20, 396);
        respot.AddComponent<NineBallSet>().NineBallRules = nine;
        SphereCollider probe = respot.AddComponent<SphereCollider>();
        probe.radius = 25;
        probe.isTrigger = true;
        respot.SetActive(false);
        // Nine markers, one per rack spot, shared by both rules.
        GameObject[] spots = RackSpots.Select((p, i) => Obj("RackSpot" + i, null, p.x, p.y, p.z)).ToArray();
        nine.GameMaster = gm;
        nine.BallCollider = respot;
        nine.NineBallStartPosObj = spots;
        nine.ActiveFalseBalls = spare;
        nine.TouchManager = touchSet;
        eight.GameMaster = gm;
        eight.NineBallStartPosObj = spots;
        eight.ActiveFalseBalls = spare;
        eight.TouchManager = touchSet;
        eight.EightBallTargetMaercer = markers;
        groups.GameMaster = gm;
        BallSetSearch search = Single<BallSetSearch>("BallSetSearch");
        DummyHit eightProbe = New<DummyHit>("EightBallSetCollider");
        eightProbe.EightBallSet = true;
        eightProbe.GameMaster = gm;
        eightProbe.gameObject.AddComponent<SphereCollider>().radius = 25;
        search.DummyHit = eightProbe;
        // 122 placement spots on a grid 13 wide: x = -300 + 50(i % 13) and z = 396 - 50(i / 13).
        // For i = 121 this gives x -100 and z -54.
        Set(search, "SetPos", Enumerable.Range(0, 122).Select(i => Obj("SetPos" + i, null, -300 + 50 * (i % 13), 20, 396 - 50 * (i / 13)).transform).ToArray());
        markers.GameMaster = gm;
        // The group markers: hidden until EightBallTargetMaercer puts them on the balls; GameMaster colours their sprites.
        markers.BallTarget_Rend = Enumerable.Range(1, 7).Select(i => New<MeshRenderer>("BallTarget" + i)).ToArray();
        foreach (MeshRenderer marker in markers.BallTarget_Rend) marker.enabled = false;
        // The marker sprites go onto the same seven objects and into GameMaster's private field.
        Set(gm, "TargetMarker_EightBall", markers.BallTarget_Rend.Select(r => r.gameObject.AddComponent<tk2dSprite>()).ToArray());
        EightBall_BallCheckerMaster checker = New<EightBall_BallCheckerMaster>("EightBall_BallCheckerMaster");
        checker.GameMaster = gm;
        // Low balls are 1 to 7; Range(9, 7) gives 9 to 15 for the high balls.
        checker.LowBall_BallManager = Enumerable.Range(1, 7).Select(i => gm.BallManager[i]).ToArray();
        checker.HightBall_BallManager = Enumerable.Range(9, 7).Select(i => gm.BallManager[i]).ToArray();
        if (eightBall)
        {
            // This object exists only in the eight-ball scene.
            EightBallButtonTiming timing = New<EightBallButtonTiming>("EightBallButtonTiming");
            timing.GM = gm;
            timing.BallTouchManager = touch;
        }

        // Aim display and debug texts.
        MaercerPos marcer = New<MaercerPos>("MaercerPos");
        marcer.gameObject.AddComponent<MeshRenderer>();
        marcer.GameMaster = gm;
        LocusEffectsMaster locus = New<LocusEffectsMaster>("LocusEffect");
        locus.gameObject.AddComponent<TrailRenderer>();
        // The trail follows ball 0, the cue ball.
        locus.BallManager = gm.BallManager[0];
        HudControl hud = New<HudControl>("Hud");
        hud.Cube = gm.BallObj[0];
        hud.DummyWhiteBall = gm.WhiteBallDummy;
        NumberCollider number = New<NumberCollider>("NumberCollider");
        // The number display tracks ball 9.
        number.Ball = gm.BallObj[9];
        number.NumberShow = true;
        ArrowCamBall arrowCam = New<ArrowCamBall>("ArrowCamBall");
        // The arrow's own SpriteRenderer, added in ShotSet.
        arrowCam.Arrow = Named("Arrow").GetComponent<SpriteRenderer>();
        arrowCam.ThisMesh = arrowCam.gameObject.AddComponent<MeshRenderer>();
        // Each debug text is a separate GUIText object.
        New<FpsMeasure>("FpsMeasure").Text = New<GUIText>("FpsText");
        New<PlayerDebugText>("PlayerDebugText").Text = New<GUIText>("PlayerText");
        New<NineBallPlayerManager>("NineBallPlayerManager");
        // The debug shot uses the cue ball's BallShot.
        New<HenkaDebug>("HenkaDebug").testShot = gm.BallObj[0].GetComponent<BallShot>();
        New<ReflecTes2>("ReflecTes2");
    }

    // ---------------------------------------------------------------- stage select

    static void Select()
    {
        Common();
        ChallengeSelectManager manager = Single<ChallengeSelectManager>("ChallengeSelectManager");
        // Stage numbers run from 0 to 98. Area a uses entries a*9 to a*9+8, so there are enough
        // for at most 11 areas (11 × 9 = 99).
        manager.stageNoList = Enumerable.Range(0, 99).ToArray();
        // The area spacing equals the 720-wide screen.
        manager.areaDistance = 720;
        ScrollManager scroll = Single<ScrollManager>("ScrollStrip", manager.gameObject);
        // One anchor per area, at x -720a. The challengeList array must already exist on the
        // manager, since it is never assigned here.
        scroll.mAutoScrollAnchor = Enumerable.Range(0, manager.challengeList.Length).Select(a => new Vector3(-720 * a, 0, 0)).ToArray();
        manager.scrollObj = scroll;
        // The arrows are at x ±300 and the skip arrows at x ±340, all within 360 of the camera.
        manager.ArrowButton_Button = new[] { Button<tk2dButton>("BackArrow", manager.gameObject, -300), Button<tk2dButton>("NextArrow", manager.gameObject, 300) };
        manager.ArrowButton_Sprite = manager.ArrowButton_Button.Select(b => b.GetComponent<tk2dSprite>()).ToArray();
        manager.ArrowButton_ButtonSkip = new[] { Button<tk2dButton>("BackSkipArrow", manager.gameObject, -340), Button<tk2dButton>("NextSkipArrow", manager.gameObject, 340) };
        manager.ArrowButton_SpriteSkip = manager.ArrowButton_ButtonSkip.Select(b => b.GetComponent<tk2dSprite>()).ToArray();
        // The popup stands 10 in front on z and starts inactive, so Program.Click reports its Yes
        // and No buttons as off.
        manager.popupObj = Obj("Popup", manager.gameObject, 0, 0, -10);
        manager.popupObj.SetActive(false);
        manager.stageSprite = New<tk2dSprite>("PopupStageSprite", manager.popupObj);
        Button<tk2dButton>("YesButton", manager.popupObj);
        Button<tk2dButton>("NoButton", manager.popupObj);
        manager.dialogObj = Obj("Dialog", manager.gameObject);
        // The dialog's text is a TextMesh child, and the dialog starts inactive.
        manager.dialogObj.AddComponent<ChallengeSelectDialog>().dialogText = New<TextMesh>("DialogText", manager.dialogObj);
        Button<tk2dButton>("DialogOKButton", manager.dialogObj);
        manager.dialogObj.SetActive(false);
        Button<tk2dButton>("BackButton", manager.gameObject);
        Button<tk2dButton>("HelpButton", manager.gameObject);
        Button<tk2dButton>("DebugButton", manager.gameObject);
        manager.debugObj = Obj("Debug", manager.gameObject);
        // The four debug buttons sit under the Debug object, which is deactivated right after, so
        // they answer only once it is shown.
        foreach (string debug in new[] { "DebugCloseButton", "ReleaseAreaButton", "ReleaseAreaAllButton", "InitAreaAllButton" })
            Button<tk2dButton>(debug, manager.debugObj);
        manager.debugObj.SetActive(false);
        manager.helpObj = Obj("Help", manager.gameObject);
        // Three help pages, hidden with their window.
        HelpPages(manager.helpObj, 3);
        Button<tk2dButton>("HelpCloseButton", manager.helpObj);
        manager.helpObj.SetActive(false);
        manager.selectFadeBackSprite = New<tk2dSprite>("FadeBack", manager.gameObject);
        manager.selectFadeBackSprite.gameObject.SetActive(false);
        manager.TextLocalize = New<TextLocalize>("TextLocalize");
        for (int a = 0; a < manager.challengeList.Length; a++)
        {
            // Area a lies at x 720a under the scroll strip, so it moves with the strip.
            ChallengeLevel level = New<ChallengeLevel>("Area" + a, scroll.gameObject, 720 * a);
            level.AreaNo = a;
            level.ChallengeSelectManager = manager;
            level.LockImage = Button<tk2dSprite>("Lock" + a, level.gameObject, 720 * a).gameObject;
            level.StageButton = new tk2dButton[9];
            for (int s = 0; s < 9; s++)
            {
                // A 3×3 grid: column s%3 gives an x offset of -200, 0 or 200, and row s/3 gives y
                // 200, 0 or -200. For a = 1, s = 4 this is "Stage14" at (720, 0), more than 360
                // from the camera until the strip moves it closer.
                ThisStageNoSet stage = Button<ThisStageNoSet>("Stage" + (a * 9 + s + 1), level.gameObject, 720 * a - 200 + 200 * (s % 3), 200 - 200 * (s / 3));
                // The stage number comes from stageNoList, so for a = 1, s = 4 it is 13, one below
                // the name's number.
                stage.StageNo = manager.stageNoList[a * 9 + s];
                stage.Area_No = a;
                stage.challengeSelectManager = manager;
                // The sprite name follows the stage number.
                stage.GetComponent<tk2dSprite>().SetSprite("stage_" + stage.StageNo);
                level.StageButton[s] = stage.GetComponent<tk2dButton>();
            }
            manager.challengeList[a] = level;
        }
    }

    /// <summary>Help window pages that slide by the arrows, each with its own objects.</summary>
    static HelpWindowMaster HelpPages(GameObject parent, int pages)
    {
        // The help window is a child of the given parent.
        HelpWindowMaster help = New<HelpWindowMaster>("HelpWindow", parent);
        // Three page markers: the middle at x 0, the left at -720 and the right at 720.
        help.TargetPos = new[] { Obj("PageMiddle", help.gameObject, 0), Obj("PageLeft", help.gameObject, -720), Obj("PageRight", help.gameObject, 720) };
        // Page i starts at x 720i, and every page targets the middle marker.
        help.PageSpriteMove = Enumerable.Range(0, pages).Select(i => New<Splitemove>("HelpPage" + i, help.gameObject, 720 * i)).ToArray();
        foreach (Splitemove page in help.PageSpriteMove) page.target = help.TargetPos[0];
        // Page 0 starts at the origin.
        help.PageSpriteMove[0].transform.position = Vector3.zero;
        help.ArrowButton_Button = new[] { Button<tk2dButton>("HelpBackArrow", help.gameObject), Button<tk2dButton>("HelpNextArrow", help.gameObject) };
        help.ArrowButton_Sprite = help.ArrowButton_Button.Select(b => b.GetComponent<tk2dSprite>()).ToArray();
        HelpPageObjMaster objects = New<HelpPageObjMaster>("HelpPageObjMaster", help.gameObject);
        objects.HelpWindowMaster = help;
        // One page object per page, under the page master.
        objects.PageObj = Enumerable.Range(0, pages).Select(i => Obj("HelpPageObj" + i, objects.gameObject)).ToArray();
        help.HelpPageObjMaster = objects;
        return help;
    }

    // ---------------------------------------------------------------- challenge

    /// <summary>
    /// Stage rules, by stage number: judge type, shots, red balls to pocket, and where the red
    /// (and black) balls lie. Stages past this list repeat it.
    /// </summary>
    static readonly (int judge, int shots, int reds, Vector3[] redPos, Vector3? black)[] Stages =
    {
        (0, 1, 1, new[] { new Vector3(0, 20, 300) }, null),
        (1, 2, 2, new[] { new Vector3(-100, 20, 300), new Vector3(100, 20, 300), new Vector3(0, 20, 450) }, null),
        (4, 1, 1, new[] { new Vector3(200, 20, 500) }, null),
        (5, 3, 2, new[] { new Vector3(-100, 20, 300), new Vector3(100, 20, 300) }, null),
        (0, 2, 1, new[] { new Vector3(0, 20, 300) }, new Vector3(0, 20, 0)),
    };

    static void Challenge()
    {
        Common();
        // Hole5 at (340, 0, 670) is the chosen pocket and gets the extra SelectHole trigger.
        Table("Hole5");
        // This ChallengeProduction object is named GameMaster, so Named("GameMaster") finds it in
        // this scene.
        ChallengeProduction production = Single<ChallengeProduction>("GameMaster");
        // Pause stops what lies under Pausable: the balls and the touch input.
        Pausable pause = Single<Pausable>("Pausable");
        // The balls, the touch root and every stage root are placed under this object.
        GameObject game = pause.gameObject;
        ChallengeMaster master = Single<ChallengeMaster>("ChallengeMaster");
        ChallengeRules rules = Single<ChallengeRules>("ChallengeRules");
        BallControlUIMaster panel = ShotPanel();
        SettingChallengeMode setting = Single<SettingChallengeMode>("SettingChallengeMode");
        // The setting component takes the same panel as everything else.
        setting.BallControlUIMaster = panel;

        GameObject touchSet = Obj("TouchManager", game);
        // The cue ball starts where it does on the nine-ball table, (0, 20, -361).
        GameObject cueBall = Ball("WhiteBall", new Vector3(0, 20, -361), game);
        BallTouchManager touch = ShotSet(cueBall, touchSet, panel);
        // The touch manager and ChallengeMaster point at each other.
        touch.ChallengeMaster = master;
        master.BallTouchManager = touch;
        master.arrow = Named("Arrow");
        master.GuidLine = Named("GuidLine");
        // The balls' names: a stage's red balls are the balls named like RedBall.
        master.RedBall = Obj("RedBall");
        // The red and black objects are single objects, deactivated on the next lines.
        master.BlackBall = Obj("BlackBall");
        master.RedBall.SetActive(false);
        master.BlackBall.SetActive(false);
        rules.ChallengeMaster = master;
        rules.ChallengeProduction = production;
        rules.BallTouchManager = touch;
        // The order effect goes to the live rules only; the per-stage rules do not get one.
        rules.OrderEffect = New<OrederBallEffect>("OrderEffect");

        // One object per stage: its balls, and its rule on a disabled ChallengeRules that
        // SettingChallengeMode copies.
        const int stageCount = 99;
        // One root per stage, named StageObj1 to StageObj99.
        setting.StageObj = new GameObject[stageCount];
        for (int s = 0; s < stageCount; s++)
        {
            // Stages repeat every five: for s = 7 the entry is Stages[2], judge 4, one shot and
            // one red at (200, 20, 500), under StageObj8.
            var stage = Stages[s % Stages.Length];
            GameObject root = Obj("StageObj" + (s + 1), game);
            setting.StageObj[s] = root;
            // The per-stage rule stays disabled.
            ChallengeRules rule = root.AddComponent<ChallengeRules>();
            rule.enabled = false;
            rule.JudgeType = stage.judge;
            rule.MaxShotNumber = stage.shots;
            // The required count can differ from the number of balls placed: the second entry
            // places three reds and requires 2.
            rule.RedBallSpecifiedNumber = stage.reds;
            rule.PocketInSpecifiedNumber = true;
            rule.PositionReset = true;
            // The list is made here because the loop below adds to it before FillAll runs.
            rule.DedBallOrder = new List<GameObject>();
            for (int r = 0; r < stage.redPos.Length; r++)
            {
                // Every red ball is named RedBall and parented to its stage root.
                GameObject red = Ball("RedBall", stage.redPos[r], root);
                red.AddComponent<BallWakeUp>();
                red.AddComponent<GravitySensor>();
                // Only judge type 5 gives its reds a BallOrder and records them, in creation
                // order, as DedBallOrder.
                if (stage.judge == 5)
                {
                    red.AddComponent<BallOrder>().Rule = rules;
                    rule.DedBallOrder.Add(red);
                }
            }
            // Only the fifth entry has a black ball, at (0, 20, 0).
            if (stage.black != null)
            {
                GameObject black = Ball("BlackBall", stage.black.Value, root);
                black.AddComponent<BlackBallHit>().ChallengeMaster = master;
            }
            // Every stage root starts inactive.
            root.SetActive(false);
        }
        cueBall.AddComponent<GravitySensor>();
        // BallObj is added to at once, so ChallengeMaster must create that list itself; FillAll
        // runs only after the builder.
        master.BallObj.Add(cueBall);

        production.SettingChallengeMode = setting;
        production.TouchManager = touchSet;
        production.ChallengeMaster = master;
        production.ChallengeRules = rules;
        production.ArrowRote = Named("Arrow").GetComponent<ArrowRote>();
        production.GyroControlButton_ButtonSpriteChange = panel.ButtonSpriteChange;
        production.GyroControlWindowMove_Splitemove = panel.Splitemove;
        // The play buttons: pause, the shot-type panel's button and retry, each under its handler.
        ChallengePauseState pauseState = New<ChallengePauseState>("ChallengePauseState");
        // Three entries in this order: pause, the panel's toggle, and retry.
        production.UIButton = new[] { Button<tk2dButton>("PauseButton", pauseState.gameObject), panel.ButtonSpriteChange.GetComponent<tk2dButton>(), Button<tk2dButton>("RetryButton", master.gameObject) };
        production.pausable = pause;
        production.ResizeAnimation = New<ResizeAnimation>("RuleWindowResize");
        production.ResizeAnimation.WindowObj = Obj("RuleWindow", production.ResizeAnimation.gameObject);
        // The rule window starts at scale (0, 0, 1), flat on both screen axes.
        production.ResizeAnimation.WindowObj.transform.localScale = new Vector3(0, 0, 1);
        // Both fades stop at alpha 0.7 and start inactive.
        production.MissionBg = Fade("MissionBg", 0.7f);
        production.ResultFade = Fade("ResultFade", 0.7f);
        production.ResultWindowResize = New<WindowRoteReSize>("ResultWindowResize");
        // The result window resize starts disabled.
        production.ResultWindowResize.enabled = false;
        production.GameStertAnim = New<MultipleAchAnim>("GameStartAnim");
        // A private field, reached by reflection, with three empty slots that FillAll later fills.
        Set(production, "WhiteBallTextures", new Material[3]);

        // The result window's buttons reach ChallengeMaster's handlers; LINE and Twitter have none.
        GameObject result = Obj("ResultWindowUI", master.gameObject);
        // The result window component reaches the same Pausable.
        ChallengeResultWindowAnimMaster window = result.AddComponent<ChallengeResultWindowAnimMaster>();
        window.Pausable = pause;
        // Scene.Set takes each part's name as a field name on the result component, so each name
        // must match a field or Set throws.
        foreach (string part in new[] { "buttonMission", "buttonNext", "buttonLine", "buttonTwitter", "buttonRetry", "buttonTitle",
                     "textMissionClear", "textMissionFailure", "textClear", "textFailure", "imgStar", "imgStarFrame", "imgStarWing" })
            Set(window, part, Button<tk2dSprite>(part, result).gameObject);
        window.effectStardust = Obj("effectStardust", result);
        // The star frame was made by Button, so it already has the tk2dSprite this reads.
        New<SterReSizeAnim>("StarResize", window.imgStarFrame).SterObj = window.imgStarFrame.GetComponent<tk2dSprite>();
        production.ChallengeResultWindowAnimMaster = window;
        production.ResultWindowUI = result;
        // The result window starts inactive.
        result.SetActive(false);

        // The pause fade stops at alpha 0.5.
        pauseState.ResultFade = Fade("PauseFade", 0.5f);
        pauseState.Pausable = pause;
        pauseState.cp = production;
        // The pause window starts inactive.
        pauseState.HelpWindow = Obj("PauseWindow");
        pauseState.HelpWindow.SetActive(false);
        // The shots-left display reads the live rules.
        BallNumberUI shotsLeft = New<BallNumberUI>("BallNumberUI");
        shotsLeft.ChallengeRules = rules;
    }

    static ResultFade Fade(string name, float alpha)
    {
        ResultFade fade = New<ResultFade>(name);
        // MaxAlpha is the alpha the fade stops at: 0.7 for the mission and result fades, 0.5 for
        // pause.
        fade.MaxAlpha = alpha;
        fade.FadeSprite = fade.gameObject.AddComponent<tk2dSprite>();
        // Every fade starts inactive.
        fade.gameObject.SetActive(false);
        return fade;
    }
}
