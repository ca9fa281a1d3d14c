/*
 * Passes the stored step, 0 if unset, to the four help lists, then advances the stored step by
 * one, up to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class step : MonoBehaviour {
    public ListContentHelp help1;
    public ListContentHelp help2;
    public ListContentHelp help3;
    public ListContentHelp help4;
    private int CURRENT_STEP;
    // Use this for initialization
    void Start() {
        CURRENT_STEP = PlayerPrefs.GetInt("CURRENT_STEP");
        help1.initHelp(CURRENT_STEP);
        help2.initHelp(CURRENT_STEP);
        help3.initHelp(CURRENT_STEP);
        help4.initHelp(CURRENT_STEP);

        changeStep();
    }

    public void changeStep() {
        // A stored 1 becomes 2, while 2 stays 2; the field itself keeps its old value.
        if ((CURRENT_STEP + 1) <= 2)
        {
          PlayerPrefs.SetInt("CURRENT_STEP", CURRENT_STEP + 1);
        }
    }

    // Update is called once per frame
    void Update() {
    }
}
