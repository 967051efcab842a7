// The host's part, which the Unity editor and player would play: it builds the scenes and prefabs in
// code (art is a blank placeholder), runs frames on the engine stand-in, and turns typed commands into
// the clicks, keys and engine reports the scripts receive. After each command it prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Photon.Pun;
using Photon.Pun.GangBrawl.PunBasics;
using Velriza.Network;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Console driver for the game scripts. Start registers one of two builds and loads scene 0. Main
/// then reads commands one per line. Run turns each command into clicks, held keys or engine
/// reports, and advances time in fixed steps. Screen prints a text snapshot of the scene after each
/// command.
/// </summary>
public static class Program
{
    /// <summary>
    /// The length of one engine step, 1/60 s. Wait turns a span of seconds into a whole number of
    /// these steps.
    /// </summary>
    public const float Frame = 1f / 60;
    /// <summary>
    /// Chooses which scenes and prefabs Start registers and which snapshot Screen prints, so it
    /// must be set before scene 0 loads.
    /// </summary>
    static bool frameSync;

    /// <summary>
    /// Commands are read until input ends or a line reads "quit". Each one is echoed with "&gt; ",
    /// then either its error text or a fresh snapshot is printed.
    /// </summary>
    public static void Main(string[] args)
    {
        // The frame-sync build is used when "framesync" is any one of the arguments, in any
        // position.
        Start(args.Contains("framesync"));
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Blank lines are dropped here because Run indexes words[0], and a blank line splits
            // into zero words.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            var error = Run(line);
            Console.WriteLine(error ?? Screen());
        }
    }

    /// <summary>Registers the build's scenes and prefabs and opens scene 0.</summary>
    public static void Start(bool frameSyncMode)
    {
        // Screen reads this flag later, so it is stored before any scene is built.
        frameSync = frameSyncMode;
        // Names layer 8 "Bounds", so that LayerMask.NameToLayer("Bounds") in MatchScene can
        // resolve the layer when the Game scene loads.
        EngineHost.layers[8] = "Bounds";
        if (frameSync)
        {
            // Frame-sync build: index 0 is "Main", holding only a Main component, and index 1 is
            // "FrameSync", which builds a GameDirector.
            EngineHost.SetScenes(("Main", () => Go("Main").AddComponent<global::Main>()), ("FrameSync", FrameSyncScene));
            // The cube prefab under "demo/Cube" carries a network view, the cube actor and a
            // rigidbody.
            EngineHost.AddPrefab("demo/Cube", () =>
            {
                var cube = Go("Cube");
                cube.AddComponent<PhotonView>();
                cube.AddComponent<DemoActor>();
                cube.AddComponent<Rigidbody>();
                return cube;
            });
        }
        else
        {
            // Match build: the lobby is build index 0 and the match is index 1, the index that
            // LobbyManager.OnJoinedRoom loads.
            EngineHost.SetScenes(("Lobby", LobbyScene), ("Game", MatchScene));
            // The player and the bot share the same ragdoll layout; only the bot flag differs.
            EngineHost.AddPrefab("Prefabs/SoftCharacter", () => Character(false));
            EngineHost.AddPrefab("Prefabs/BotSoftCharacter", () => Character(true));
            EngineHost.AddPrefab("Prefabs/DeathTrigger", () =>
            {
                var trigger = Go("DeathTrigger");
                trigger.AddComponent<DeathTrigger>();
                trigger.AddComponent<SphereCollider>();
                return trigger;
            });
            // Registers heads and body materials numbered 1 to 15, the same range that Heads looks
            // up by name.
            for (int i = 1; i <= 15; i++)
            {
                // A for-loop variable is shared by every closure taken inside the loop. Without
                // this copy, each head factory would see the final value 16.
                int n = i;
                EngineHost.AddPrefab("Head/Head_" + n, () => Go("Head_" + n));
                EngineHost.AddAsset("BodyMat/Body_" + n, new Material("Body_" + n));
            }
        }
        // Scene 0 is "Main" or "Lobby", depending on the build. The 0.1 s wait that follows, 6
        // steps, lets its objects start before the first snapshot.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Wait(0.1f);
    }

    /// <summary>
    /// Steps the engine round(seconds / Frame) times, and always at least once. For example, 0.2 s
    /// gives 12 steps, while 0 or 0.005 s still gives 1 step.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Frame)); i++) EngineHost.Step(Frame);
    }

    /// <summary>Runs one typed command; returns an error text, or null when it ran.</summary>
    public static string Run(string line)
    {
        // Splitting with RemoveEmptyEntries means runs of spaces between words count as one
        // separator.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Returns null for a word position past the end, so commands can take optional arguments.
        string arg(int i) => words.Length > i ? words[i] : null;
        // An absent or unparsable number falls back to 1 second. Parsing uses the invariant
        // culture, so "1.5" means one and a half on any machine.
        float seconds(int i) => float.TryParse(arg(i), NumberStyles.Float, CultureInfo.InvariantCulture, out var t) ? t : 1;
        switch (words[0])
        {
            // Does nothing here; Main prints the snapshot after every successful command anyway.
            case "show": return null;
            case "wait": Wait(seconds(1)); return null;
            case "play": EngineHost.Click("play"); Wait(0.2f); return null;
            case "hold":
                // Only the forward and back keys are accepted.
                if (arg(1) != "W" && arg(1) != "S") return "hold takes the key W or S";
                var key = arg(1) == "S" ? KeyCode.S : KeyCode.W;
                // The key stays in the held set for the whole wait (2 s by default), is then
                // released, and 0.1 s more runs so the release is seen.
                EngineHost.keys.Add(key);
                Wait(seconds(2));
                EngineHost.keys.Remove(key);
                Wait(0.1f);
                return null;
            case "name":
                // Words[0] is "name", so the trimmed line starts with those four letters. Cutting
                // them keeps any inner spaces of the new name, and a bare "name" gives an empty
                // text.
                var text = line.Trim().Substring(4).Trim();
                var input = Object.FindObjectsOfType<UIInput>().FirstOrDefault();
                if (input == null) return "no name input on screen";
                // The input's label is filled before the lobby is told, as if the player had typed
                // the text into the field.
                input.label.text = text;
                LobbyUIManage.mInstance.SubmitNewName(text);
                Wait(Frame);
                return null;
            case "approach":
                // Moves actor a to 0.9 units from actor b on the horizontal line between them,
                // turned to face b.
                DemoActor2 a = Actor(arg(1)), b = Actor(arg(2));
                if (a == null || b == null) return "no such actor";
                var dir = b.bodyTransform.position - a.bodyTransform.position;
                dir.y = 0;
                // When both stand on the same spot, the direction falls back to world forward
                // rather than normalizing a zero vector.
                dir = dir.sqrMagnitude < 1e-6f ? Vector3.forward : dir.normalized;
                a.bodyTransform.position = b.bodyTransform.position - dir * 0.9f;
                // The yaw in degrees comes from Atan2(x, z). For example, dir (1, 0, 0) gives 90
                // and dir (0, 0, -1) gives 180.
                a.bodyTransform.rotation = Quaternion.Euler(0, (float)(Math.Atan2(dir.x, dir.z) * 180 / Math.PI), 0);
                Wait(Frame);
                return null;
            case "fall":
                var actor = Actor(arg(1));
                if (actor == null) return "no such actor";
                // Reports that the "Bounds" object built in MatchScene has entered the actor's
                // DeathTrigger, the way falling off the arena would.
                var bounds = GameObject.Find("Bounds").GetComponent<Collider>();
                actor.GetComponentInChildren<DeathTrigger>().gameObject.SendMessage("OnTriggerEnter", bounds);
                Wait(0.1f);
                return null;
            case "disconnect":
                // The two steps that follow let the disconnect callbacks run before the snapshot.
                PhotonNetwork.Disconnect();
                Wait(2 * Frame);
                return null;
        }
        // Any other word is taken as a button name. Names repeat (MatchScene builds three "back"
        // buttons), and the first match found is the one clicked.
        var button = Object.FindObjectsOfType<UIButton>().FirstOrDefault(x => x.name == words[0]);
        if (button == null) return "no button \"" + words[0] + "\" on screen";
        // A disabled button is refused, as a real click on it would do nothing.
        if (!button.isEnabled) return "button \"" + words[0] + "\" is disabled";
        // Runs every callback in the button's onClick list, as registered by Button or by the
        // scripts.
        EventDelegate.Execute(button.onClick);
        Wait(2 * Frame);
        return null;
    }

    /// <summary>"me" is the local player; any other actor is named by its view id.</summary>
    public static DemoActor2 Actor(string id) =>
        id == "me" ? DemoActor2.GetAllActors().FirstOrDefault(x => x.IsMine) : DemoActor2.GetActor(int.TryParse(id, out var n) ? n : -1);

    /// <summary>
    /// "-" for no actor, "me" for the local player, otherwise the network view id.
    /// </summary>
    static string Id(DemoActor2 a) => a == null ? "-" : a.IsMine ? "me" : a.ViewId.ToString();

    /// <summary>
    /// Builds the snapshot: the scene name and clock, then either the frame-sync state or the UI
    /// and actor lines.
    /// </summary>
    public static string Screen()
    {
        // Time.time is shown to two decimals, so 1 s of waiting shows as a change of 1.00.
        var s = new StringBuilder($"[{EngineHost.ActiveSceneName}] t={Time.time:F2}s\n");
        if (frameSync)
        {
            var cube = Object.FindObjectsOfType<DemoActor>().FirstOrDefault();
            var director = Object.FindObjectsOfType<GameDirector>().FirstOrDefault();
            // The director's frame counter is private, so it is read through reflection.
            if (director != null)
                s.Append("frame ").Append(typeof(GameDirector).GetField("frameIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(director)).Append('\n');
            if (cube != null) s.Append("cube at ").Append(cube.transform.position).Append('\n');
            return s.ToString();
        }
        // Panels are listed by name, for every object whose name ends in "Panel".
        var panels = Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("Panel")).Select(t => t.name);
        s.Append("panels: ").Append(string.Join(", ", panels)).Append('\n');
        // Leaves out components whose root object carries a HUD tag. Those name tags are reported
        // per actor further down instead.
        bool onScreen(Component c) => c.transform.root.GetComponent<UIPlayerHUDTransform>() == null;
        // Only labels with text are listed. Pure red or pure green text gets a colour suffix.
        foreach (var label in Object.FindObjectsOfType<UILabel>().Where(l => l.text != "" && onScreen(l)))
            s.Append($"  {label.name}: \"{label.text}\"{ColorName(label.color)}\n");
        // Fill is printed only below 1. For example, the crouch cooldown sprite starts at fill 0
        // and prints " fill 0.000".
        foreach (var sprite in Object.FindObjectsOfType<UISprite>().Where(onScreen))
            s.Append($"  {sprite.name}: {sprite.spriteName}{(sprite.fillAmount < 1 ? $" fill {sprite.fillAmount:F3}" : "")}\n");
        // Lists disabled buttons, matching the buttons Run refuses.
        var off = Object.FindObjectsOfType<UIButton>().Where(x => !x.isEnabled).Select(x => x.name);
        if (off.Any()) s.Append("  disabled: ").Append(string.Join(", ", off)).Append('\n');
        // Lists the HeadManage objects found, by name.
        var heads = Object.FindObjectsOfType<HeadManage>().Select(h => h.name);
        if (heads.Any()) s.Append("  skin: ").Append(string.Join(", ", heads)).Append('\n');
        var music = Object.FindObjectsOfType<AudioSource>().FirstOrDefault();
        // Shows the clip name only while the source is both enabled and playing; otherwise it
        // shows "off".
        if (music != null) s.Append($"  music: {(music.isPlaying && music.enabled ? music.clip?.name : "off")}\n");
        // One line per actor, sorted by view id so the order stays stable between snapshots.
        foreach (var a in DemoActor2.GetAllActors().OrderBy(x => x.ViewId))
        {
            var ai = a.GetComponent<BotAI>();
            // The score is shown as "-" while not in a room, since there is no room to hold it.
            s.Append($"  [{Id(a)}] {a.NickName} ({a.Country}) {a.actorStatus} {a.mActionControl.mState} score {(PhotonNetwork.CurrentRoom == null ? "-" : a.Score)}");
            if (a.GetComponent<CharacterMovement>().crouching) s.Append(" crouching");
            if (a.championSprite != null && a.championSprite.gameObject.activeSelf) s.Append(" crown");
            if (ai != null) s.Append(" target ").Append(Id(ai.target));
            // The name tag is reported only while the actor's HUD bar object is active. Its name
            // appears only while the name label itself is active.
            var tag = a.HUDBar != null && a.HUDBar.gameObject.activeSelf ? a.HUDBar.GetComponent<UIPlayerHUDTransform>() : null;
            if (tag != null)
                s.Append(" tag ").Append(tag.m_NameLabel.gameObject.activeSelf ? $"\"{tag.m_NameLabel.text}\" " : "").Append(tag.m_Country_S.spriteName);
            s.Append('\n');
        }
        return s.ToString();
    }

    /// <summary>
    /// Exact colour equality is used, so any other shade prints no suffix.
    /// </summary>
    static string ColorName(Color c) =>
        c.Equals(Color.red) ? " (red)" : c.Equals(Color.green) ? " (green)" : "";

    // Scene building: plain objects with the components and fields the scripts look up.

    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        // Every scene object is built this way, and its component list is filled in afterwards by
        // the callers.
        var go = new GameObject(name);
        // Passing false keeps the child's local position as set, instead of preserving its world
        // position.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Objects created inactive, such as the hidden panels, stay off until a script shows them.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    static UILabel Label(string name, GameObject parent, bool active = true) => Add<UILabel>(name, parent, active);

    static UISprite Sprite(string name, GameObject parent) => Add<UISprite>(name, parent);

    /// <summary>
    /// The callback goes into the same onClick list that Run executes.
    /// </summary>
    static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick)
    {
        var button = Add<UIButton>(name, parent);
        EventDelegate.Add(button.onClick, onClick);
        return button;
    }

    /// <summary>
    /// Adds 15 inactive head objects named Head_1 to Head_15. Each gets the body material whose
    /// number follows the five-letter "Head_" prefix, so "Head_12" loads "BodyMat/Body_12".
    /// </summary>
    static List<GameObject> Heads(GameObject parent)
    {
        var heads = new List<GameObject>();
        for (int i = 1; i <= 15; i++)
            heads.Add(Add<HeadManage>("Head_" + i, parent, false).gameObject);
        foreach (var h in heads) h.GetComponent<HeadManage>().material = Resources.Load<Material>("BodyMat/Body_" + h.name.Substring(5));
        return heads;
    }

    /// <summary>
    /// Wires the lobby manager's public fields to plain objects. The Button callbacks point at its
    /// handler methods, so typed button names reach them.
    /// </summary>
    static void LobbyScene()
    {
        var ui = Go("UI Root");
        var lobby = ui.AddComponent<LobbyUIManage>();
        lobby.countrySprite = Sprite("country", ui);
        lobby.scoreLabel = Label("score", ui);
        lobby.nickNameInput = Add<UIInput>("nameInput", ui);
        // The name label sits under the input, and Run's "name" command writes to this label.
        lobby.nickNameInput.label = Label("name", lobby.nickNameInput.gameObject);
        lobby.leftBodyBtn = Button("left", ui, lobby.OnBodyLeft).gameObject;
        lobby.rightBodyBtn = Button("right", ui, lobby.OnBodyRight).gameObject;
        // The lock hint starts hidden but already holds its text.
        lobby.lockTips = Label("lockTips", ui, false).gameObject;
        lobby.lockTips.GetComponent<UILabel>().text = "Locked";
        var model = Go("Model", ui);
        lobby.skinnedMesh = Add<SkinnedMeshRenderer>("Body", model);
        lobby.headList = Heads(model);
        lobby.musicBtn = Button("music", ui, lobby.SoundClick);
        lobby.audioSource = ui.AddComponent<AudioSource>();
        // Two clips in this order: lobby music first, matchmaking music second.
        lobby.audioClips = new[] { new AudioClip("LobbyMusic"), new AudioClip("MatchingMusic") };
        Button("privacy", ui, lobby.PrivacyClick);
        Button("buy", ui, lobby.OnBuyRemoveAdsClick);
        lobby.restoreObj = Button("restore", ui, lobby.RestoreBtnClick);
        lobby.adsBtnObj = Go("NoAdsIcon", ui);
        Button("match", ui, lobby.MatchingBtnClick);
        // The matchmaking panel starts hidden, with its animation and label inside it.
        lobby.matchingNode = Go("MatchingPanel", ui, false);
        lobby.matchingAni = Go("MatchingAni", lobby.matchingNode);
        lobby.matchingLabel = Label("matching", lobby.matchingNode);
        lobby.purchaseTipsNode = Go("PurchaseTipsPanel", ui, false);
        lobby.purchaseTipsLabel = Label("purchaseTip", lobby.purchaseTipsNode);

        // The privacy panel and its buttons start hidden.
        lobby.privacyNode = Go("PrivacyPanel", ui, false);
        Button("agree", lobby.privacyNode, lobby.AgreeBtnClick);
        lobby.isChooseObj = Sprite("agreeCheckmark", lobby.privacyNode).gameObject;
        lobby.isChooseObj.GetComponent<UISprite>().spriteName = "checkmark";
        lobby.acceptBtn = Button("accept", lobby.privacyNode, lobby.AcceptPrivacyClick);
        lobby.dataBtn = Button("data", lobby.privacyNode, lobby.DataClick);
        // The policy button has only a URL component and no onClick callback.
        Add<UIButton>("policy", lobby.privacyNode).gameObject.AddComponent<UIButtonClickURL>().url = "https://example.com/privacy-policy";
        lobby.dataNode = Go("DataPanel", ui, false);
        Button("closedata", lobby.dataNode, lobby.CloseDataPanel);
        Button("privacyurl", lobby.dataNode, lobby.OpenDataPrivacyUrl);
        lobby.dataPanelNode = Go("DataButtonsPanel", lobby.dataNode);
        Button("checkdata", lobby.dataPanelNode, lobby.CheckGameData);
        // The clear-data confirmation starts hidden inside the data panel.
        lobby.confirmGameDataNode = Go("ConfirmClearPanel", lobby.dataNode, false);
        Button("cleardata", lobby.confirmGameDataNode, lobby.ClearGameData);
        Button("closecheck", lobby.confirmGameDataNode, lobby.CloseGameCheckNode);

        // Service objects of the lobby, each given its own scene object.
        Go("Purchaser").AddComponent<Purchaser>();
        Go("AdsController").AddComponent<AdsController>();
        Go("DataPrivacy").AddComponent<DataPrivacyUnityDirector>();
        Go("LobbyManager").AddComponent<LobbyManager>();
    }

    /// <summary>
    /// Registers a name-tag prefab under the given path: a name label, a flag sprite, a tween and a
    /// hidden crown sprite. Returns the tag component of what AddPrefab returns.
    /// </summary>
    static UIPlayerHUDTransform Tag(string path, bool self) => EngineHost.AddPrefab(path, () =>
    {
        var tag = Go(self ? "SelfTag" : "PlayerTag");
        var t = tag.AddComponent<UIPlayerHUDTransform>();
        t.m_NameLabel = Label("name", tag);
        t.m_Country_S = Sprite("flag", tag);
        t.m_Tip_Tween = tag.AddComponent<TweenPosition>();
        t.m_Champion_S = Sprite("crown", tag);
        t.m_Champion_S.spriteName = "crown";
        t.m_Champion_S.gameObject.SetActive(false);
        return tag;
    }).GetComponent<UIPlayerHUDTransform>();

    /// <summary>
    /// Writes a private instance field by name through reflection. A name that does not exist makes
    /// GetField return null, and the call then throws.
    /// </summary>
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    /// <summary>
    /// Builds the match scene: camera, spawn and navigation points, arena bounds, HUD roots, the
    /// match UI and the match director.
    /// </summary>
    static void MatchScene()
    {
        var camera = Go("Main Camera");
        // The "MainCamera" tag is what Unity's Camera.main looks up.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<RootMotion.CameraController>();
        var respawn = Go("Respewn");
        var nav = Go("NavPoint");
        for (int i = 0; i < 4; i++)
        {
            // Four spawn points on a circle of radius 5, a quarter turn apart. For example, i = 1
            // gives about (0, 0, 5).
            float angle = i * (float)Math.PI / 2;
            Go("Respawn" + i, respawn).transform.position = new Vector3(5 * (float)Math.Cos(angle), 0, 5 * (float)Math.Sin(angle));
        }
        // A 3 by 3 grid of navigation points, 3 units apart and centred on the origin. For
        // example, i = 0 gives (-3, 0, -3), i = 4 gives (0, 0, 0) and i = 8 gives (3, 0, 3).
        for (int i = 0; i < 9; i++)
            Go("Point" + i, nav).transform.position = new Vector3(3 * (i % 3 - 1), 0, 3 * (i / 3 - 1));
        Go("JoystickLeft").AddComponent<ETCJoystick>();
        var bounds = Go("Bounds");
        // This depends on layer 8 having been named in Start; otherwise the lookup does not find
        // "Bounds".
        bounds.layer = LayerMask.NameToLayer("Bounds");
        bounds.AddComponent<Collider>();
        var gameUi = Go("GameUI");
        gameUi.AddComponent<GameUI>();
        Go("Camera", gameUi).AddComponent<Camera>();
        var hud = Go("UIRootHUD").AddComponent<UIRootHUD>();
        // The HUD root takes its two tag templates through private fields, one for other players
        // and one for the local player.
        SetField(hud, "m_UI", Tag("HUD/PlayerTag", false));
        SetField(hud, "m_SELF_UI", Tag("HUD/SelfTag", true));

        var ui = Go("UI Root");
        var game = ui.AddComponent<GameUIManage>();
        game.audioSource = ui.AddComponent<AudioSource>();
        game.audioClips = new List<AudioClip> { new AudioClip("BattleMusic") };
        game.topLeftNode = Go("TopLeft", ui);
        game.killLabel = Label("kills", game.topLeftNode);
        game.topRightNode = Go("TopRight", ui);
        Button("menu", game.topRightNode, game.ShowMenu);
        game.bottomRightNode = Go("BottomRight", ui);
        Button("fire", game.bottomRightNode, game.OnFireBtnClick);
        game.crouchBtn = Button("crouch", game.bottomRightNode, game.OnCrouchBtnClick);
        game.crouchCdSprite = Sprite("crouchCooldown", game.crouchBtn.gameObject);
        // Starts the cooldown at fill 0 with a named sprite, so the snapshot shows it from the
        // first frame.
        game.crouchCdSprite.fillAmount = 0;
        game.crouchCdSprite.spriteName = "cooldown";
        game.countDownNode = Go("CountDownPanel", ui, false);
        game.timeLabel = Label("countdown", game.countDownNode);
        game.tipLabel = Label("tip", ui, false);
        game.tweenPosition = game.tipLabel.gameObject.AddComponent<TweenPosition>();
        // Both tip tweens get the same half-second duration.
        game.tweenPosition.duration = 0.5f;
        game.tweenScale = game.tipLabel.gameObject.AddComponent<TweenScale>();
        game.tweenScale.duration = 0.5f;
        game.breakFreeLogoNode = Go("BreakFreePanel", ui);
        game.breakFreeLogoFg = Sprite("breakFree", game.breakFreeLogoNode);
        game.breakFreeLogoFg.spriteName = "Logo_BreakFree";

        // The result panel starts hidden with its labels and title inside.
        game.resultNode = Go("ResultPanel", ui, false);
        game.rankLabel = Label("rank", game.resultNode);
        game.killScore = Label("killScore", game.resultNode);
        game.levelLabel = Label("level", game.resultNode);
        game.addLevel = Label("levelChange", game.resultNode);
        game.titleSprite = Sprite("title", game.resultNode);
        Button("continue", game.resultNode, game.ContinueBtnClick);
        game.skinAdsNode = Go("SkinAdsPanel", ui, false);
        game.lookAdsBtn = Button("watchad", game.skinAdsNode, game.LookAdsBtnClick).gameObject;
        // Three buttons named "back" (skin ads, menu, disconnected) all call BackLobby.
        game.skipBtn = Button("back", game.skinAdsNode, game.BackLobby).gameObject;
        game.sucessLabel = Label("success", game.skinAdsNode, false).gameObject;
        game.sucessLabel.GetComponent<UILabel>().text = "Success";
        var preview = Go("SkinPreview", game.skinAdsNode);
        game.playerSkinManage = preview.AddComponent<PlayerSkinManage>();
        game.playerSkinManage.skinnedMesh = Add<SkinnedMeshRenderer>("Body", preview);
        game.playerSkinManage.headList = Heads(preview);
        game.BackNode = Go("MenuPanel", ui, false);
        Button("closemenu", game.BackNode, game.CloseMenu);
        Button("back", game.BackNode, game.BackLobby);
        game.disConnectNode = Go("DisconnectedPanel", ui, false);
        Button("back", game.disConnectNode, game.BackLobby);

        // The match director is added last, after the UI it drives already exists.
        Go("GameDirector").AddComponent<GameDirector2>();
    }

    /// <summary>A ragdoll character: the root with its scripts, the body as child 0, hands, leg and the head's bone path.</summary>
    static GameObject Character(bool bot)
    {
        // The root name tells the player prefab apart from the bot prefab.
        var root = Go(bot ? "BotSoftCharacter" : "SoftCharacter");
        var body = Go("Body", root);
        // The body, child 0, carries the main physics: mass 2 and a 0.25 radius sphere.
        body.AddComponent<Rigidbody>().mass = 2;
        body.AddComponent<SphereCollider>().radius = 0.25f;
        body.AddComponent<CharacterUpright>();
        body.AddComponent<CharacterMaintainHeight>();
        var bone = body;
        // Nests Body_01, Body_02, Body_03 and Neck in turn under the body, giving the head's bone
        // path. The neck is the last link and gets its own rigidbody.
        foreach (var name in new[] { "Body_01", "Body_02", "Body_03", "Neck" }) bone = Go(name, bone);
        var neck = bone.AddComponent<Rigidbody>();
        Go("modelling01", bone);
        Add<SkinnedMeshRenderer>("Mesh", root);
        root.AddComponent<PhotonView>();
        root.AddComponent<CharacterInput>().isBot = bot;
        root.AddComponent<DemoActor2>();
        var action = root.AddComponent<ActionControl>();
        action.mBody = body.GetComponent<Rigidbody>();
        action.neck = neck;
        action.leg = Add<Rigidbody>("Leg", body);
        // Each hand gets a height keeper and a rigidbody, and the action control stores the hand
        // objects.
        action.leftHand = Add<CharacterMaintainHeight>("LeftHand", body).gameObject;
        action.rightHand = Add<CharacterMaintainHeight>("RightHand", body).gameObject;
        action.leftHand.AddComponent<Rigidbody>();
        action.rightHand.AddComponent<Rigidbody>();
        // The HUD's private head field points at the neck, the highest bone in the chain.
        SetField(root.AddComponent<UIPlayerHUD>(), "m_Head_D", neck.transform);
        root.AddComponent<CharacterLegs>();
        root.AddComponent<CharacterMovement>();
        // Only bots get the AI and a navigation agent. The snapshot uses the AI to print a bot's
        // target.
        if (bot)
        {
            root.AddComponent<BotAI>();
            root.AddComponent<UnityEngine.AI.NavMeshAgent>();
        }
        return root;
    }

    /// <summary>
    /// The frame-sync scene holds only the director.
    /// </summary>
    static void FrameSyncScene()
    {
        Go("GameDirector").AddComponent<GameDirector>();
    }
}
