/*
 * Drives the example's elevator scene through whole runs and checks the door, the girl, the
 * lights, the screen messages, the help panels and what gets stored and logged. The constructor
 * deletes the stored prefs and loads a fresh scene, so each test begins as a first start; frames
 * of 1/30 s are then stepped with no waiting, and buttons are pressed through Program.press at
 * chosen moments. Time.time is never reset, so waits count from its current value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The elevator scene of the example, run frame by frame with no waiting; the buttons are pressed as the example does.
public class GameTests {
    /// <summary>
    /// Most tests press buttons only after this message has appeared.
    /// </summary>
    private const string mRunMessage = "Press on the elevator\nbuttons now!!!";
    private Text mMessage;

    public GameTests() {
        PlayerPrefs.DeleteAll();
        Program.loadScene();
        mMessage = find<Text>("txtMessage");
    }

    private static T find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    // Frames of 1/30 s until done, for at most a minute of game time.
    private static void runUntil(Func<bool> done) {
        // 1800 frames of 1/30 s make the minute; if done never holds, the loop simply stops and
        // the asserts that follow fail instead of the test hanging.
        for (int frame = 0; frame < 1800 && !done(); frame++) {
            Engine.step(1 / 30f);
        }
    }

    private static void run(float seconds) {
        // At Time.time 12.0, run(1) stops at the first frame at or after 13.0.
        float end = Time.time + seconds;
        runUntil(() => Time.time >= end);
    }

    [Fact]
    public void escapeShutsTheDoorAndThePictureEndsTheLevel() {
        Light light = find<Light>("Light1");
        runUntil(() => mMessage.text == mRunMessage);
        // In and shut at once: a second later the door must be at x 0 and her Animator speed 0.
        Program.press("moveTo");
        Program.press("closeDoor3");
        run(1);
        Assert.Equal(0, find<Transform>("Door").position.x, 0.1);
        Assert.Equal(0f, find<Animator>("Girlscout_T").speed);
        Program.press("turn");
        HashSet<float> intensities = new HashSet<float>();
        // Light1's intensity is gathered every frame until a ghost copy exists; the set must then
        // include both 0 and 1.
        runUntil(() => {
            intensities.Add(light.intensity);
            return GameObject.Find("Ghost(Clone)") != null;
        });
        Assert.InRange(find<Transform>("Blood").localScale.y, 2.5f, 4);
        Assert.Superset(new HashSet<float> { 0, 1 }, intensities);
        MeshRenderer ghost = find<MeshRenderer>("GhostMesh");
        Assert.True(ghost.enabled);
        run(1);
        Assert.False(ghost.enabled);
        runUntil(() => Application.loadedLevelName != null);
        Assert.Equal("Elevator 2 is available.\nTry it now !", mMessage.text);
        Assert.Equal(("video", 1), (Application.loadedLevelName, PlayerPrefs.GetInt("TIME_ADS")));

        // A second start in the same test with the prefs kept; closing without moveTo must lead to
        // a different level and store 0.
        Program.loadScene();
        runUntil(() => find<Text>("txtMessage").text == mRunMessage);
        Program.press("closeDoor0");
        run(1);
        Program.press("turn");
        runUntil(() => Application.loadedLevelName != null);
        Assert.Equal(("sdas", 0), (Application.loadedLevelName, PlayerPrefs.GetInt("TIME_ADS")));
    }

    [Fact]
    public void caughtWhenSheReachesTheSensorFirst() {
        Transform girl = find<Transform>("Girlscout_T");
        Transform door = find<Transform>("Door");
        Rigidbody body = find<Rigidbody>("Player");
        Light light = find<Light>("Light1");
        // She is past z 2.2, inside the sensor's reach that begins at 2.25, before the press, so
        // the door must stay at 1.5 and useGravity turn true.
        runUntil(() => girl.position.z < 2.2f);
        Program.press("closeDoor1");
        runUntil(() => body.useGravity);
        Assert.Equal(1.5f, door.position.x);
        run(0.1f);
        Assert.Same(find<MoveForward>("Girlscout_T").eatting, find<AudioSource>("Girlscout_T").clip);
        Assert.Equal("YOU DIE....", mMessage.text);
        runUntil(() => Application.loadedLevelName != null);
        Assert.Equal(0f, light.intensity);
        Assert.Equal("video", Application.loadedLevelName);
    }

    [Fact]
    public void aCloseAsSheComesNearStopsHerAtTheDoor() {
        Transform girl = find<Transform>("Girlscout_T");
        // Pressed at z 2.4, before the sensor's reach; she must end between 2.2 and 2.25 with the
        // door shut.
        runUntil(() => girl.position.z < 2.4f);
        Program.press("closeDoor4");
        run(2);
        Assert.InRange(girl.position.z, 2.2f, 2.25f);
        Assert.Equal(0, find<Transform>("Door").position.x, 0.1);
    }

    [Fact]
    public void moveToTakesHimInOnlyOnceSheRuns() {
        Transform player = find<Transform>("Player");
        run(1);
        Program.press("moveTo");
        run(1);
        Assert.Equal(0.5f, player.position.z);
        runUntil(() => mMessage.text == mRunMessage);
        Program.press("moveTo");
        run(1);
        Assert.Equal(-1, player.position.z, 0.1);
        Assert.Equal("Press on any\nbuttons now!!!", mMessage.text);
    }

    [Fact]
    public void messagesFadeAtTheirSpeedAndSpeedZeroStays() {
        run(0.1f);
        GUIUtils.showMessage("fade", 0.5f);
        run(1);
        // Precision 1 compares to one decimal place: a second at speed 0.5 leaves alpha about 0.5.
        Assert.Equal(0.5, mMessage.color.a, 1);
        GUIUtils.showMessage("stay", 0);
        run(1);
        Assert.Equal(1f, mMessage.color.a);
    }

    [Fact]
    public void theStartLogsAppStart() {
        // The list is static and outlives each test, so it is emptied first.
        FirebaseAnalytics.loggedEvents.Clear();
        run(0.1f);
        Assert.Equal(new[] { "app_start app_start=1" }, FirebaseAnalytics.loggedEvents);
    }

    [Fact]
    public void theHelpFollowsHowOftenTheGameStarted() {
        foreach ((int shown, int stored) in new[] { (0, 1), (1, 2), (2, 2), (2, 2) }) {
            Program.loadScene();
            run(0.1f);
            for (int panel = 1; panel <= 4; panel++) {
                GameObject[] contents = find<ListContentHelp>("Help" + panel).mContents;
                Assert.Equal(Enumerable.Range(0, 3).Select(i => i == shown), contents.Select(c => c.activeSelf));
            }
            Assert.Equal(stored, PlayerPrefs.GetInt("CURRENT_STEP"));
        }
    }
}
