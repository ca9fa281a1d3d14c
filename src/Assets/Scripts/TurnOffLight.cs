/*
 * Runs the scene's lighting as a step machine keyed on mCount, then loads the next scene.
 * startFlash begins the flicker, ghost appearance and blackout. offLight, called when the
 * character is caught, instead dims the lights and loads a scene. Both paths pick the scene from
 * the stored TIME_ADS count, and the five lights are always changed together.
 */
using UnityEngine;

public class TurnOffLight : MonoBehaviour {
    public Light mLight_1;
    public Light mLight_4;
    public Light mLight_3;
    public Light mLight_2;
    public Light mLight_5;

    private float mCurrentIndensity = 0.2f;

    private int mCount;

    private float mRealTime;

    private bool mStartFlash;

    public GameObject mTempGhost;

    public Transform positionGhost;

    private GameObject mGhost;

    // Use this for initialization
    void Start() {
        // Light 1's starting intensity becomes the flicker step size.
        mCurrentIndensity = mLight_1.intensity;
    }

    public void startFlash() {
        mStartFlash = true;
        mCount = 0;
    }

    void createGhost() {
        mGhost = Instantiate(mTempGhost, positionGhost.position, positionGhost.rotation) as GameObject;
        mGhost.transform.position = mGhost.transform.position + mGhost.transform.forward * 0.0001f;
    }

    // Update is called once per frame
    void Update() {
        if (mStartFlash) {
            if (mCount < 5) {
                // mRealTime starts at 0, so the first toggle can come on the first frame.
                if (Time.time - mRealTime > 0.1f) {
                    mCount++;
                    mRealTime = Time.time;

                    // The sign flips before each add, so if every light starts at 1, the lights go
                    // 0, 1, 0, 1, 0 over five toggles and end dark.
                    mCurrentIndensity = -mCurrentIndensity;
                    changeIndensity(mCurrentIndensity);
                }
            } else if (mCount == 5) {
                // Lights stay off for 2 seconds after the last toggle, then the ghost is created
                // and the step advances.
                changeIndensityTurnOn(0);

                if (Time.time - mRealTime > 2f) {
                    createGhost();
                    mRealTime = Time.time;
                    mCount++;
                }
            } else if (mCount == 6) {
                // The red glow lasts 0.5 seconds, then the ghost's first child mesh is hidden.
                changeIndensityRed(0.2f);
                if (Time.time - mRealTime > 0.5f) {
                    if (mGhost != null) {
                        mGhost.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    }
                    mRealTime = Time.time;
                    mCount++;
                }
            } else if (mCount == 7) {
                changeIndensityTurnOn(0);
                changeIndensityWhite();
                if (Time.time - mRealTime > 6.0f) {
                    mRealTime = Time.time;

                    // A stored 0 loads the video scene and stores 1. Any other value is
                    // decremented and loads the other scene, so runs alternate between the two.
                    int mTimesShowAds = PlayerPrefs.GetInt("TIME_ADS", 0);
                    if (mTimesShowAds == 0)
                    {
                        PlayerPrefs.SetInt("TIME_ADS", 1);
                        Application.LoadLevel("video");
                    }
                    else
                    {
                        mTimesShowAds--;
                        PlayerPrefs.SetInt("TIME_ADS", mTimesShowAds);
                        Application.LoadLevel("sdas");
                    }
                }
                // Speed 0 keeps this message fully opaque, and it is set again every frame during
                // this step.
                GUIUtils.showMessage("Elevator 2 is available.\nTry it now !", 0);
            }
        } else if (mCount == 99) {
            // Reached only after offLight, which clears mStartFlash. lightoff falls from 0.2 at
            // 0.1 per second, so the scene loads after about 2 seconds.
            if (lightoff < 0) {
                lightoff = 0;
                int mTimesShowAds = PlayerPrefs.GetInt("TIME_ADS", 0);
                if (mTimesShowAds == 0)
                {
                    PlayerPrefs.SetInt("TIME_ADS", 1);
                    Application.LoadLevel("video");
                }
                else
                {
                    mTimesShowAds--;
                    PlayerPrefs.SetInt("TIME_ADS", mTimesShowAds);
                    Application.LoadLevel("sdas");
                }
            }
            GUIUtils.showMessage("YOU DIE....", 0);
            changeIndensityTurnOn(lightoff);
            lightoff -= 0.1f * Time.deltaTime;
        }
    }
    /// <summary>
    /// Intensity applied to every light during the death fade.
    /// </summary>
    float lightoff = 0.2f;
    public void offLight() {
        lightoff = 0.2f;
        mStartFlash = false;
        mCount = 99;
    }

    /// <summary>
    /// Adds to the current intensities, unlike changeIndensityTurnOn, which sets them.
    /// </summary>
    void changeIndensity(float value) {
        mLight_1.intensity += value;
        mLight_2.intensity += value;
        mLight_3.intensity += value;
        mLight_4.intensity += value;
        mLight_5.intensity += value;
    }

    void changeIndensityTurnOn(float value) {
        mLight_1.intensity = value;
        mLight_2.intensity = value;
        mLight_3.intensity = value;
        mLight_4.intensity = value;
        mLight_5.intensity = value;
    }

    void changeIndensityRed(float value) {
        mLight_1.intensity = value;
        mLight_2.intensity = value;
        mLight_3.intensity = value;
        mLight_4.intensity = value;
        mLight_5.intensity = value;

        Color vColore = new Color(0.52156866f, 0, 0, 1);

        mLight_1.color = vColore;
        mLight_2.color = vColore;
        mLight_3.color = vColore;
        mLight_4.color = vColore;
        mLight_5.color = vColore;
    }

    void changeIndensityWhite() {
        Color vColore = new Color(1, 1, 1, 1);

        mLight_1.color = vColore;
        mLight_2.color = vColore;
        mLight_3.color = vColore;
        mLight_4.color = vColore;
        mLight_5.color = vColore;
    }
}
