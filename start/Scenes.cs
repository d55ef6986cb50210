using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The four scenes and the 121 level prefabs, as Unity would load them from the project's scene and prefab
/// files. A button is named after the method its onClick runs. Clips and sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Loading"] = Loading;
        Engine.scenes["Cover"] = Cover;
        Engine.scenes["ChooseLevel"] = ChooseLevel;
        Engine.scenes["Untitled"] = Untitled;
        Engine.building = true;
        Object[] levels = new Object[121];
        for (int i = 1; i <= 121; i++)
        {
            levels[i - 1] = i == 121 ? EndLevel() : i % 2 == 1 ? LevelA(i) : LevelB(i);
        }
        Engine.building = false;
        Resources.prefabs["Level"] = levels;
    }

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        return obj;
    }

    static GameObject Button(string name, System.Action onClick, Transform parent = null)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<UIButton>().onClick = onClick;
        return button;
    }

    static T Tween<T>(GameObject obj, float duration, UITweener.Style style) where T : UITweener, new()
    {
        T tween = obj.AddComponent<T>();
        tween.duration = duration;
        tween.style = style;
        tween.enabled = false;
        return tween;
    }

    static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    static void Loading()
    {
        GameObject camera = Make("Camera");
        Camera view = camera.AddComponent<Camera>();
        view.backgroundColor = new Color(0, 0, 0);
        camera.AddComponent<UI_Loading>();
        camera.AddComponent<Preference>().mainCamera = view;
        camera.AddComponent<CustomJsonController>();
    }

    static void Cover()
    {
        Make("SaveData").AddComponent<SaveData>();
        GameObject camera = Make("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        UICover ui = Make("UI").AddComponent<UICover>();
        Button("ChangeScene", ui.ChangeScene);
        GameObject sound = Button("SetSound", ui.SetSound);
        sound.AddComponent<UISprite>();
        ui.SoundButton = sound.GetComponent<UIButton>();
        Button("ChooseLevelShow", ui.ChooseLevelShow);
        Button("BallGo", ui.BallGo);
        Button("kaishi", ui.kaishi);
        ui.btn_closedADS = Button("closedADS", ui.closedADS);
        Button("UnityAD", ui.UnityAD);
        GameObject ball = Make("CoverBall");
        ball.transform.localPosition = new Vector3(0.3f, -0.8f, 0);
        ball.AddComponent<Rigidbody2D>();
        ui.Ball = ball.transform;
        GameObject panel = Make("ChoosePanel");
        panel.AddComponent<UIWidget>().alpha = 0;
        TweenAlpha fade = Tween<TweenAlpha>(panel, 0.3f, UITweener.Style.Once);
        fade.from = 0;
        Tween<TweenScale>(panel, 0.3f, UITweener.Style.Once).from = new Vector3(0.8f, 0.8f, 1);
        ui.ChoosePanel = panel.transform;
        ui.PanelScro = Make("PanelScro").transform;
        ui.PageAll = Make("PageAll").transform;
        for (int i = 1; i <= 6; i++)
        {
            Make("Page" + i, ui.PageAll).AddComponent<UISprite>();
        }
        ui.Other = Make("Other").transform;
    }

    static void ChooseLevel()
    {
        Make("SaveData").AddComponent<SaveData>();
        Make("Camera").AddComponent<Camera>();
        for (int i = 1; i <= 120; i++)
        {
            GameObject button = Make("Level" + i);
            button.transform.localPosition = new Vector3((i - 1) % 4 * 0.25f - 0.375f, 0.6f - (i - 1) % 20 / 4 * 0.3f, 0);
            button.AddComponent<UISprite>();
            button.AddComponent<ButtonSelectLevel>();
            Make("Label", button.transform).AddComponent<UILabel>().text = i.ToString();
            Make("lock", button.transform).AddComponent<UISprite>();
        }
    }

    static void Untitled()
    {
        Make("SaveData").AddComponent<SaveData>();
        GameObject camera = Make("Camera");
        Camera view = camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        camera.AddComponent<Preference>().mainCamera = view;
        SoundController sounds = camera.AddComponent<SoundController>();
        sounds.AllSound = new AudioClip[6];
        for (int i = 0; i < 6; i++)
        {
            sounds.AllSound[i] = Clip("tone" + i);
        }

        GameObject ball = Make("Ball");
        BallControl control = ball.AddComponent<BallControl>();
        control.Ball = ball;
        control.BallPower = 300;
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<SpringJoint2D>();
        ball.AddComponent<Collider2D>();
        TweenScale shrink = Tween<TweenScale>(ball, 0.3f, UITweener.Style.Once);
        shrink.to = Vector3.zero;
        shrink.onFinished = control.BallOut;
        Make("Particle System", ball.transform);
        control.Ball1 = Make("HintBall");
        control.Ball1.AddComponent<UITexture>();
        control.Points = Make("Points").transform;
        control.Points.localScale = new Vector3(1f / 640, 1f / 640, 1);
        control.Points.gameObject.AddComponent<UIGrid>();
        for (int i = 1; i <= 5; i++)
        {
            Make("Dot" + i, control.Points);
        }
        GameObject limit = Make("Limit");
        limit.AddComponent<Collider2D>().isTrigger = true;
        limit.tag = "Limit";

        GameObject root = Make("PanelRoot");
        LevelManager manager = Make("LevelManager").AddComponent<LevelManager>();
        manager.PanelRoot = root;
        GameObject current = Make("CurrentLevelNum");
        current.transform.localPosition = new Vector3(0, 0.5f, 0);
        manager.CurrentLevelNum = current.AddComponent<UILabel>();
        Tween<TweenScale>(current, 0.5f, UITweener.Style.Once).from = Vector3.zero;
        TweenPosition rise = Tween<TweenPosition>(current, 0.5f, UITweener.Style.Once);
        rise.from = new Vector3(0, 0.5f, 0);
        rise.to = new Vector3(0, 0.7f, 0);
        manager.NextLevelNum = Button("NextLevel", manager.NextLevel).AddComponent<UILabel>();

        GameObject help = Button("ShowHelpArrow", manager.ShowHelpArrow);
        manager.HelpLight = help.transform;
        TweenScale pulse = Tween<TweenScale>(help, 0.5f, UITweener.Style.PingPong);
        pulse.from = new Vector3(0.7f, 0.7f, 0);
        pulse.to = new Vector3(0.8f, 0.8f, 0);
        Tween<TweenPosition>(help, 0.5f, UITweener.Style.Once).to = new Vector3(0.4f, -0.85f, 0);
        Make("Label-Num", help.transform).AddComponent<UILabel>();
        Tween<TweenAlpha>(Make("Light", help.transform), 0.5f, UITweener.Style.PingPong).from = 0.3f;
        GameObject consume = Make("Consume", help.transform);
        Tween<TweenScale>(consume, 0.3f, UITweener.Style.Once).from = Vector3.zero;
        Make("Label-Consume", consume.transform).AddComponent<UILabel>();

        GameObject shop = Make("Shop");
        TweenPosition slide = Tween<TweenPosition>(shop, 0.3f, UITweener.Style.Once);
        slide.from = new Vector3(0, 2, 0);
        shop.SetActive(false);
        manager.Shop = shop.transform;
        Button("BuyHelp2", manager.BuyHelp2, shop.transform);
        Button("BuyHelp5", manager.BuyHelp5, shop.transform);
        Button("BuyHelp9", manager.BuyHelp9, shop.transform);
        Button("ShopBack", manager.ShopBack, shop.transform);
        manager.btn_closedADS = Button("closedADS", manager.closedADS);
        Button("BackToMain", manager.BackToMain);
    }

    /// <summary>Collider, sprite and a fade-in; wormhole types also a pulse. Marked blocks must be hit to clear.</summary>
    static BaseGameObject Block(GameObject level, string name, BaseGameObject.Type type, float x, float y, bool needed)
    {
        GameObject obj = Make(name, level.transform);
        obj.transform.localPosition = new Vector3(x, y, 0);
        if (needed)
        {
            obj.tag = "NeedDestory";
        }
        BaseGameObject block = obj.AddComponent<BaseGameObject>();
        block.ObstacleType = type;
        obj.AddComponent<SpriteRenderer>();
        obj.AddComponent<Collider2D>();
        if (type != BaseGameObject.Type.Black)
        {
            obj.AddComponent<TweenAlpha>().from = 0;
        }
        if (type == BaseGameObject.Type.Black || type == BaseGameObject.Type.BlackMoved || type == BaseGameObject.Type.BlackRotated)
        {
            obj.AddComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
        }
        return block;
    }

    static GameObject LevelA(int number)
    {
        GameObject level = new GameObject("Level" + number);
        level.AddComponent<LevelRoot>().Tone = new[] { 0, 1 };
        Block(level, "Block1", BaseGameObject.Type.Common, -0.2f, 0.3f, true);
        Block(level, "Block2", BaseGameObject.Type.Common, 0.2f, 0.3f, true);
        Make("help", level.transform).AddComponent<SpriteRenderer>();
        Make("HelpAll", level.transform);
        return level;
    }

    static GameObject LevelB(int number)
    {
        GameObject level = new GameObject("Level" + number);
        LevelRoot root = level.AddComponent<LevelRoot>();
        root.Tone = new[] { 0, 1, 2, 3, 4 };
        root.Wire = new[] { 5 };
        Block(level, "Block", BaseGameObject.Type.Common, 0, 0.7f, true);
        Block(level, "Ice", BaseGameObject.Type.IceBlock, -0.3f, 0.4f, true).NeedDestoryNum = 2;
        BaseGameObject mover = Block(level, "Mover", BaseGameObject.Type.Moved, 0, 0.2f, true);
        mover.Movedfrom = new Vector3(-0.3f, 0.2f, 0);
        mover.MovedTo = new Vector3(0.3f, 0.2f, 0);
        mover.MovedDuration = 2;
        mover.MoveLoop = UITweener.Style.PingPong;
        BaseGameObject spinner = Block(level, "Spinner", BaseGameObject.Type.Rotated, 0.3f, 0.4f, true);
        spinner.RotatedTo = new Vector3(0, 0, 360);
        spinner.RotateDuration = 3;
        spinner.RotateLoop = UITweener.Style.Loop;
        BaseGameObject swinger = Block(level, "Swinger", BaseGameObject.Type.MoveRotated, 0, -0.1f, true);
        swinger.MRotatedTo = new Vector3(0, 0, 90);
        swinger.MRotateDuration = 1.5f;
        swinger.MRotateLoop = UITweener.Style.PingPong;
        swinger.RMovedfrom = new Vector3(-0.2f, -0.1f, 0);
        swinger.RMovedTo = new Vector3(0.2f, -0.1f, 0);
        swinger.RMovedDuration = 1.5f;
        swinger.RMoveLoop = UITweener.Style.PingPong;
        BaseGameObject wire = Block(level, "WireWhite", BaseGameObject.Type.Wire, 0, -0.4f, true);
        wire.GetComponent<Collider2D>().isTrigger = true;
        Make("Sprite", wire.transform).AddComponent<UISpriteAnimation>();
        Block(level, "Black", BaseGameObject.Type.Black, -0.35f, -0.6f, false);
        BaseGameObject blackMover = Block(level, "BlackMover", BaseGameObject.Type.BlackMoved, 0, -0.6f, false);
        blackMover.BlackMovedfrom = new Vector3(-0.1f, -0.6f, 0);
        blackMover.BlackMovedTo = new Vector3(0.1f, -0.6f, 0);
        blackMover.BlackMovedDuration = 2;
        blackMover.BlackMoveLoop = UITweener.Style.PingPong;
        BaseGameObject blackSpinner = Block(level, "BlackSpinner", BaseGameObject.Type.BlackRotated, 0.35f, -0.6f, false);
        blackSpinner.BlackRotatedTo = new Vector3(0, 0, 360);
        blackSpinner.BlackRotatedDuration = 4;
        blackSpinner.BlackRotatedLoop = UITweener.Style.Loop;
        GameObject hole = Make("Hole", level.transform);
        hole.transform.localPosition = new Vector3(-0.35f, 0.8f, 0);
        GameObject entry = Make("In", hole.transform);
        entry.AddComponent<Collider2D>().isTrigger = true;
        entry.AddComponent<Rigidbody2D>();
        entry.tag = "BlackHole";
        GameObject exit = Make("Out", hole.transform);
        exit.transform.localPosition = new Vector3(0.7f, -1.6f, 0);
        exit.transform.localRotation = Quaternion.Euler(0, 0, 90);
        Make("help", level.transform).AddComponent<SpriteRenderer>();
        return level;
    }

    static GameObject EndLevel()
    {
        GameObject level = new GameObject("Level121");
        GameObject over = Make("Over", level.transform);
        over.transform.localPosition = new Vector3(0, 0.8f, 0);
        BaseObjectTest overTest = over.AddComponent<BaseObjectTest>();
        overTest.ObstacleType = BaseObjectTest.Type.Over;
        overTest.Tone = Clip("tone0");
        over.AddComponent<Collider2D>();
        GameObject endBlock = Make("EndBlock", level.transform);
        BaseObjectTest blockTest = endBlock.AddComponent<BaseObjectTest>();
        blockTest.Tone = Clip("tone1");
        endBlock.AddComponent<Collider2D>();
        endBlock.AddComponent<TweenAlpha>().from = 0;
        GameObject endBlack = Make("EndBlack", level.transform);
        endBlack.transform.localPosition = new Vector3(0, -0.4f, 0);
        endBlack.AddComponent<BaseObjectTest>().ObstacleType = BaseObjectTest.Type.Black;
        endBlack.AddComponent<Collider2D>();
        GameObject endBall = Make("EndBall", level.transform);
        endBall.transform.localPosition = new Vector3(0, -0.8f, 0);
        endBall.AddComponent<ForceControl>().BallPower = 300;
        endBall.AddComponent<Rigidbody2D>();
        endBall.AddComponent<Collider2D>();
        return level;
    }
}
