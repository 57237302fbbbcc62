// The scene the engine would load, built in code because the engine is not here. World units are
// screen pixels: the ray of a touch goes straight into the screen.
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// The masks below are built from these layers: 1 &lt;&lt; 8 is 256 and 1 &lt;&lt; 9 is 512.
    /// </summary>
    public const int ZombieLayer = 8;
    public const int PlaneLayer = 9;

    public static void Build()
    {
        // Clears objects, coroutines, time, input and the log callback, so a second Build starts
        // from an empty world at time zero.
        Engine.Reset();
        // A fresh temporary folder on every Build, shared by both data paths, so files saved on an
        // earlier run are not seen.
        string data = Directory.CreateTempSubdirectory("zombie").FullName;
        Application.dataPath = data;
        Application.persistentDataPath = data;
        // Made before any component is added, as AddComponent runs each script's Awake at once.
        Directory.CreateDirectory(MusicController.GetDataPath());

        new GameObject("Logger").AddComponent<ConsoleLogger>();
        GameObject camera = new GameObject("Main Camera");
        Camera cam = camera.AddComponent<Camera>();
        camera.AddComponent<iPhoneGyroCam2>();
        GameObject bone = new GameObject("Bone");
        bone.transform.position = new Vector3(0, 2, 0);
        bone.AddComponent<CameraFOV>().cam = cam;

        GameObject go = new GameObject("Zombie");
        Animation animation = go.AddComponent<Animation>();
        // Lengths are in seconds; a Once clip stops at its end and a Loop clip wraps to the start.
        animation.AddClip("idle", 2f, WrapMode.Loop);
        animation.AddClip("looking", 2f, WrapMode.Once);
        animation.AddClip("itchi", 1.5f, WrapMode.Once);
        animation.AddClip("slap_from_left", 1f, WrapMode.Once);
        animation.AddClip("slap_from_right", 1f, WrapMode.Once);
        animation.AddClip("sleep_start", 1.5f, WrapMode.Once);
        // One second into each three-second loop, the snore event is sent to every script on the
        // Zombie object.
        animation.AddClip("sleep_loop", 3f, WrapMode.Loop, Event(1f, "PlayEffectByName", "snore"));
        animation.AddClip("sleep_end", 1.5f, WrapMode.Once);
        animation.AddClip("hearing_start", 1f, WrapMode.Once);
        animation.AddClip("hearing_loop", 2f, WrapMode.Loop);
        animation.AddClip("hearing_end", 1f, WrapMode.Once);
        animation.AddClip("talk", 1f, WrapMode.Loop);
        // At 0.5 s and 5.5 s of this six-second clip, the events reach Zombie.DoAction, which
        // hands the action to the current state.
        animation.AddClip("strip", 6f, WrapMode.Once, Event(0.5f, "DoAction", "strip"), Event(5.5f, "DoAction", "norm"));
        animation.AddClip("angry", 2f, WrapMode.Once);
        animation.AddClip("moonwalk", 5f, WrapMode.Once);
        animation.AddClip("dance", 2f, WrapMode.Loop);
        animation.AddClip("gangnam_start", 2f, WrapMode.Once, Event(0.1f, "PlayEffectByNameLooped", "gangnam"));
        animation.AddClip("gangnam_loop", 2f, WrapMode.Loop);
        animation.AddClip("gangnam_end", 1.5f, WrapMode.Once);
        // Advance fires events up to and including the clip length, so an event at 2 s on a
        // two-second loop fires once at the end of every loop, just before the wrap.
        animation.AddClip("harlem", 2f, WrapMode.Loop, Event(2f, "StartHarlem", null));

        Zombie zombie = go.AddComponent<Zombie>();
        // The model is this same object, so model.animation is the Animation built above.
        zombie.model = go;
        zombie.ZombieMask = 1 << ZombieLayer;
        zombie.PlaneMask = 1 << PlaneLayer;
        // These ids match the menu's Moonwalk, RickRoll, Gangnam and Harlem buttons, which are
        // locked further down.
        zombie.PaidStatesAndroid.AddRange(new[] { 7, 9, 16, 17 });
        zombie.NonTrackedStates.Add(6);
        zombie.canDance = false;

        // One AudioSource serves the Zombie object, and the effect names match the arguments of
        // the clip events above.
        AudioSource source = go.AddComponent<AudioSource>();
        MusicController music = go.AddComponent<MusicController>();
        music.Source = source;
        music.Effects = new[] { new AudioClip("dance", 4f), new AudioClip("harlem_shake", 4f), new AudioClip("gangnam", 4f), new AudioClip("snore", 1.5f) };

        // The crowd template; Program watches for a copy of it under the name Crowd(Clone).
        GameObject crowd = new GameObject("Crowd");
        for (int i = 1; i <= 2; i++)
        {
            Animation dancer = Child(crowd, "Dancer" + i).AddComponent<Animation>();
            dancer.AddClip("idle", 2f, WrapMode.Loop);
            dancer.AddClip("harlem", 2f, WrapMode.Loop);
        }
        Harlem harlem = go.AddComponent<Harlem>();
        harlem.HarlemGO = crowd;
        harlem.LoopsCount = 4;

        Texture skin = new Texture { name = "skin" };
        zombie.ModelTextures = new[] { skin, new Texture { name = "skin_torn" } };
        // Renderers 1 and 2 start enabled and 3 and 4 disabled, so the renderers line first reads
        // "1 2".
        zombie.ModelMeshRenderers = new Renderer[4];
        for (int i = 0; i < 4; i++)
        {
            zombie.ModelMeshRenderers[i] = Child(go, "Mesh" + (i + 1)).AddComponent<Renderer>();
            zombie.ModelMeshRenderers[i].enabled = i < 2;
        }
        zombie.ModelMR = zombie.ModelMeshRenderers[0];
        // The material's texture is the same object as ModelTextures[0], named skin.
        zombie.ModelMR.sharedMaterial = new Material { mainTexture = skin };

        // The activators are children of the Zombie object, which sits at the origin, so their
        // world positions equal their local ones, at depth 10.
        Activator(go, "TickleActivator", 240, 300, 100, 100, ZombieLayer);
        // This is the only Rigidbody under the Zombie object, so it is the body Zombie.Ragdoll
        // frees; it starts kinematic to match the ragdoll being off.
        Activator(go, "RagdollActivator", 240, 450, 100, 100, ZombieLayer).AddComponent<Rigidbody>().isKinematic = true;
        Activator(go, "LeftSlapActivator", 140, 300, 80, 150, ZombieLayer);
        Activator(go, "RightSlapActivator", 340, 300, 80, 150, ZombieLayer);
        // The plane sits on its own layer, 2000 by 2000, at depth 50 behind the activators.
        Activator(go, "Plane", 240, 320, 2000, 2000, PlaneLayer).transform.localPosition += new Vector3(0, 0, 40);
        GameObject dummy = new GameObject("Dummy");
        dummy.AddComponent<SpringJoint>();
        // The dummy starts inactive, so Program reports it as hidden until something shows it.
        dummy.SetActiveRecursively(false);
        zombie.dummy = dummy.transform;
        zombie.Tools.Add(Child(go, "Hat"));

        zombie.CamButton = new GameObject("CamButton");
        zombie.CamButton.transform.localPosition = new Vector3(143.1f, 0, 0);

        GameObject menu = new GameObject("Menu");
        string[] names = { "Sleep", "Record", "Play", "Strip", "Angry", "Moonwalk", "RickRoll", "Gangnam", "Harlem", "MoreGames" };
        // Each button takes the state number at the same index as its name.
        int[] states = { 1, 3, 4, 5, 6, 7, 9, 16, 17, -10 };
        Transform[] elements = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject button = Child(menu, names[i]);
            // Buttons are spaced 80 px apart along x: Sleep at 0, Play at 160, MoreGames at 720.
            button.transform.localPosition = new Vector3(i * 80f, 0, 0);
            button.AddComponent<BoxCollider>();
            if (names[i] == "Record")
            {
                Message(button, go, "StartRecording");
            }
            if (names[i] == "Play")
            {
                // Clicking Play hides the Play button itself before sending PlayRecording.
                Message(button, go, "PlayRecording").hide = button;
            }
            ButtonController controller = button.AddComponent<ButtonController>();
            controller.BasicStateNumber = states[i];
            controller.Lock = Child(button, "Lock");
            // A button whose state is paid gets a LockedButtonController that locks it; every
            // other button is unlocked at once.
            if (zombie.PaidStatesAndroid.Contains(states[i]))
            {
                LockedButtonController locked = button.AddComponent<LockedButtonController>();
                locked.Lock = controller.Lock;
                locked.Locking();
            }
            else
            {
                controller.UnlockButton();
            }
            elements[i] = button.transform;
        }
        // Elements is set after AddComponent, so the resizer's Awake and OnEnable run while it is
        // still null.
        menu.AddComponent<MenuItemResizer>().Elements = elements;
        Message(new GameObject("StopRecord"), go, "StopRecording");
        Message(new GameObject("Delete"), go, "DeleteRecording");
        GameObject stop = new GameObject("Stop");
        Message(stop, go, "StopPlaying");
        // Stop starts hidden, and Play's show field points at it below, so one click on Play swaps
        // the two.
        stop.SetActiveRecursively(false);
        elements[2].GetComponent<ButtonMessage>().show = stop;
        zombie.PlayButton = elements[2].gameObject;
        zombie.StopButton = stop;

        GameObject sounds = new GameObject("Sounds");
#pragma warning disable 612
        AudioController controllerOfSounds = sounds.AddComponent<AudioController>();
#pragma warning restore 612
        controllerOfSounds.ASource = sounds.AddComponent<AudioSource>();
        GameSound hello = new GameSound { Name = "hello" };
        hello.Sounds.Add(new AudioClip("hello1", 1f));
        hello.Sounds.Add(new AudioClip("hello2", 1.5f));
        controllerOfSounds.GameSounds.Add(hello);
        // The argument names the GameSound built just above, with its two clips.
        Message(new GameObject("SoundsButton"), sounds, "PlayQueued").argument = "hello";
    }

    /// <summary>
    /// A null argument reaches the receiving method's parameter as null.
    /// </summary>
    static AnimationEvent Event(float time, string functionName, string argument)
    {
        return new AnimationEvent { time = time, functionName = functionName, stringParameter = argument };
    }

    /// <summary>
    /// The parent setter adds the child to the parent's children, so the child follows the parent's
    /// active state and is found by GetComponentsInChildren.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Activator(GameObject zombie, string name, float x, float y, float width, float height, int layer)
    {
        GameObject activator = Child(zombie, name);
        activator.layer = layer;
        // Every activator sits at depth 10 with a box one unit deep.
        activator.transform.localPosition = new Vector3(x, y, 10);
        activator.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return activator;
    }

    static ButtonMessage Message(GameObject button, GameObject target, string functionName)
    {
        ButtonMessage message = button.AddComponent<ButtonMessage>();
        message.target = target;
        message.functionName = functionName;
        return message;
    }
}

// Stands for the UI toolkit's button message: a tap's OnClick calls a named method, with an
// optional string, on a target, after hiding and showing what it names.
public class ButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public string argument;
    public GameObject hide;
    public GameObject show;

    /// <summary>
    /// Hiding comes before showing, so for Play the button is hidden, Stop is shown, and then the
    /// message is sent.
    /// </summary>
    void OnClick()
    {
        if (hide != null)
        {
            hide.SetActiveRecursively(false);
        }
        if (show != null)
        {
            show.SetActiveRecursively(true);
        }
        // An inactive target receives nothing, and an unset argument arrives as null.
        target.SendMessage(functionName, argument);
    }
}
