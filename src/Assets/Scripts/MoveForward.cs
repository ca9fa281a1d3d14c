/*
 * Drives the character that waits, cries, then runs forward until another script stops it. Start
 * schedules playCry after 3 seconds. playCry schedules startRun after three lengths of the current
 * clip. startRun lets the elevator move and switches to the running clip, animation and speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveForward : MonoBehaviour {
    public AudioClip audcli;
    public AudioClip eatting;

    private float mSpeed = 0.2f;

    private float mVolume = 1;

    // Use this for initialization
    void Start() {
        Invoke("playCry", 3);
    }

    public void doeat()
    {
        GetComponent<Animator>().CrossFade("ZombieEat", 4.0f);
        GetComponent<AudioSource>().clip = eatting;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
        mSpeed = 0;
    }

    void playCry()
    {
        mSpeed = 0.2f;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();

        // With a 2-second clip, startRun fires 6 seconds after playCry.
        Invoke("startRun", GetComponent<AudioSource>().clip.length * 3);
    }

    void startRun()
    {
        GameObject.Find("MangerControl").GetComponent<MoveToElevator>().canMove();
        GUIUtils.showMessage("Press on the elevator\nbuttons now!!!", 0.1f);
        GetComponent<AudioSource>().clip = audcli;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
        GetComponent<Animator>().Play("ZombieRun");
        mSpeed = 1.5f;

    }

    public void stopAnimation() {
        GetComponent<Animator>().speed = 0;
        mSpeed = 0;
    }

    // Update is called once per frame
    void Update() {
        transform.position += transform.forward * Time.deltaTime * mSpeed;

        // Once doeat or stopAnimation has set the speed to 0, the audio fades at 0.05 per second,
        // taking 20 seconds to go from full volume to silent.
        if(mSpeed==0)
        {
            GetComponent<AudioSource>().volume = mVolume;
            mVolume -= 0.05f * Time.deltaTime;
        }
    }
}
