// The host's part, which Unity does for the real game: it loads the elevator scene, runs its frames about 30 a
// second until a level loads, turns typed words into the elevator's buttons and prints the screen's texts.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Program {
    /// <summary>
    /// Each word must match a public parameterless method of MoveToElevator exactly, case included,
    /// because press hands it to GetMethod and invokes it with no arguments.
    /// </summary>
    private static readonly string[] mButtons = { "moveTo", "closeDoor0", "closeDoor1", "closeDoor2", "closeDoor3", "closeDoor4" };

    // The help panels, a line for each step: the first start, the second, and every start after.
    private static readonly string[][] mHelp = {
        new[] { "She cries, then runs.", "Press the buttons as she runs.", "You have ten seconds." },
        new[] { "Type moveTo to step in.", "Then a closeDoor.", "Any closeDoor shuts it." },
        new[] { "Shut it before she comes.", "Too late: the sensor stops it.", "Shut it as she comes: she stops." },
        new[] { "Type turn to look behind you.", "Watch the picture bleed.", "Then Elevator 2 opens." },
    };

    static void Main() {
        loadScene();
        ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
        // Only this background thread blocks on Console.ReadLine, so frames keep running while
        // nothing is typed; IsBackground lets the process end when Main returns although a read
        // may still be waiting.
        new Thread(() => { for (string line; (line = Console.ReadLine()) != null;) typed.Enqueue(line.Trim()); }) { IsBackground = true }.Start();
        Dictionary<Text, string> shown = new Dictionary<Text, string>();
        // The loop ends only once a script calls Application.LoadLevel; that same step also
        // empties the scene.
        while (Application.loadedLevelName == null) {
            // Words queued since the last frame are pressed before it is stepped, so that frame's
            // Update already sees them.
            while (typed.TryDequeue(out string word)) {
                press(word);
            }
            Engine.step(1 / 30f);
            // shown holds each text as it was last frame, so only new or changed texts print; it
            // is rebuilt from the texts now visible, so a text whose object goes inactive and
            // comes back prints again.
            List<Text> texts = Engine.components<Text>().Where(t => t.text != null).ToList();
            texts.Where(t => shown.GetValueOrDefault(t) != t.text).ToList().ForEach(t => Console.WriteLine(t.text));
            shown = texts.ToDictionary(t => t, t => t.text);
            // Game time always advances by a fixed 1/30 s a frame; the sleep only keeps that near
            // the clock, and slow frames make the game run slower than real time.
            Thread.Sleep(33);
        }
        Console.WriteLine("level: " + Application.loadedLevelName);
    }

    // The elevator's buttons call MangerControl's MoveToElevator, as the scene's do; turn turns the head.
    public static void press(string word) {
        Transform head = Camera.main.transform;
        if (mButtons.Contains(word)) {
            // GameObject.Find skips inactive objects, and the component is looked up again on
            // every press.
            typeof(MoveToElevator).GetMethod(word).Invoke(GameObject.Find("MangerControl").GetComponent<MoveToElevator>(), null);
        } else if (word == "turn") {
            // y becomes 180 - y: facing +z (0) turns to 180, facing -z toward the picture, and
            // back again; x and z are reset to 0.
            head.rotation = Quaternion.Euler(0, 180 - head.rotation.eulerAngles.y, 0);
        } else {
            Console.WriteLine("Type moveTo, closeDoor0 to closeDoor4, or turn.");
        }
    }

    // The elevator scene, along z: she runs from the corridor's far end to the door, the sensor, the player, the
    // target and the picture. Art and sound are blank placeholders: clips only have lengths.
    public static void loadScene() {
        // Clearing first lets a new start be loaded again in one process; PlayerPrefs live in a
        // file and are not cleared, so stored counts carry over.
        Engine.reset();
        new GameObject("txtMessage").AddComponent<Text>().gameObject.AddComponent<GUIUtils>();

        GameObject player = place("Player", 0, 0.5f);
        player.AddComponent<dead>().clipdie = new AudioClip();
        player.AddComponent<Rigidbody>().useGravity = false;
        player.AddComponent<Collider>();
        place("Head", 1.6f, 0.5f, player).AddComponent<Camera>();
        GameObject sensor = place("Sensor", 0, 1.5f);
        // A radius of 0.25 against the girl's 0.5 means they overlap when less than 0.75 apart,
        // i.e. once she passes z 2.25; the player's collider, 1 away with radius 0.5, never
        // reaches it.
        sensor.AddComponent<Collider>().radius = 0.25f;
        sensor.AddComponent<stopclosedoor>();

        GameObject picture = place("Picture", 1.6f, -2.5f);
        // The picture is the only object on layer 8, the one layer in mLayerMask below (1 << 8 =
        // 256), so a ray cast with that mask can hit nothing else.
        picture.layer = 8;
        picture.AddComponent<Collider>();
        GameObject blood = place("Blood", 1.6f, -2.5f, picture);
        // Blood starts flat, with a y scale of 0.
        blood.transform.localScale = new Vector3(1, 0, 1);
        GameObject skull = place("Skull", 1.6f, -2.5f, picture);
        skull.AddComponent<MeshRenderer>();
        // Ghost stays at the origin and is taken out of the scene together with its child, so Find
        // and the frame loop skip it while Instantiate can still copy it as Ghost(Clone).
        GameObject ghost = new GameObject("Ghost");
        place("GhostMesh", 0, 0, ghost).AddComponent<MeshRenderer>();
        Engine.takeOut(ghost);

        // press finds this object by exactly this name.
        GameObject control = new GameObject("MangerControl");
        MoveToElevator move = control.AddComponent<MoveToElevator>();
        move.mTarget = place("Target", 0, -1).transform;
        move.mCharacter = player.transform;
        move.mTheDoor = place("Door", 0, 2).transform;
        // The door is placed at z 2, then moved aside to x 1.5, which the tests read as open; shut
        // is x 0.
        move.mTheDoor.position = new Vector3(1.5f, 0, 2);
        PictureCry cry = control.AddComponent<PictureCry>();
        cry.mBlood = blood.transform;
        cry.mPicture = picture.transform;
        cry.mSkull = skull.transform;
        cry.mLayerMask = new LayerMask { value = 1 << picture.layer };
        TurnOffLight lights = control.AddComponent<TurnOffLight>();
        Light[] light = Enumerable.Range(1, 5).Select(i => new GameObject("Light" + i).AddComponent<Light>()).ToArray();
        lights.mLight_1 = light[0];
        lights.mLight_2 = light[1];
        lights.mLight_3 = light[2];
        lights.mLight_4 = light[3];
        lights.mLight_5 = light[4];
        lights.mTempGhost = ghost;
        lights.positionGhost = place("GhostPlace", 0, -2).transform;

        GameObject girl = place("Girlscout_T", 0, 22);
        // Turned 180 about y, her forward is (0, 0, -1), so she faces down the corridor toward the
        // door, 20 units away.
        girl.transform.rotation = Quaternion.Euler(0, 180, 0);
        MoveForward run = girl.AddComponent<MoveForward>();
        run.audcli = new AudioClip();
        run.eatting = new AudioClip();
        girl.AddComponent<Animator>();
        girl.AddComponent<AudioSource>().clip = new AudioClip { length = 2 };
        girl.AddComponent<Collider>();

        // One panel per row of mHelp, named Help1 to Help4, each with one Content child holding a
        // Text per line; a line prints only while its content object is active.
        ListContentHelp[] panels = mHelp.Select((lines, i) => {
            GameObject panel = new GameObject("Help" + (i + 1));
            ListContentHelp help = panel.AddComponent<ListContentHelp>();
            help.mContents = lines.Select(line => {
                GameObject content = place("Content", 0, 0, panel);
                content.AddComponent<Text>().text = line;
                return content;
            }).ToArray();
            return help;
        }).ToArray();
        step steps = new GameObject("Help").AddComponent<step>();
        steps.help1 = panels[0];
        steps.help2 = panels[1];
        steps.help3 = panels[2];
        steps.help4 = panels[3];
    }

    /// <summary>
    /// The parent is set before the position because the position setter subtracts the parent's
    /// position; in the other order the world position would be stored as local and the parent's
    /// added on top.
    /// </summary>
    private static GameObject place(string name, float y, float z, GameObject parent = null) {
        GameObject obj = new GameObject(name);
        if (parent != null) {
            obj.transform.parent = parent.transform;
        }
        obj.transform.position = new Vector3(0, y, z);
        return obj;
    }
}
