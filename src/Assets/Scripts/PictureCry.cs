/*
 * Tracks whether the player looks at a picture and, after enough looking, starts the light flash
 * sequence. MoveToElevator calls canLook once the door closes. From then on, each frame casts a
 * ray from the main camera, and each hit grows the blood object and adds to the looking time.
 * TurnOffLight must sit on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PictureCry : MonoBehaviour {
    public Transform mBlood;
    public Transform mPicture;
    public Transform mSkull;
    private float mSpeed = 0.5f;
    private float mSpeedAlpha = 0.1f;
    private float mAlpha = 0;
    private Material mMaSkull;
    private bool mStartCry;
    private bool isLookAtPicture;
    private float mTimeLooking = 0;
    private float mTotalTimeLooking;
    public LayerMask mLayerMask;
    private TurnOffLight mScriptTurnOffLight;

    private Vector3 vScale = new Vector3(1, 4, 1);

    // Use this for initialization
    void Start() {
        GUIUtils.showMessage("Watch out!\nSomething comming...!",0.2f);
        mScriptTurnOffLight = GetComponent<TurnOffLight>();
        mMaSkull = mSkull.GetComponent<Renderer>().material;
        mTimeLooking = 0;
        isLookAtPicture = false;
    }

    public void canLook() {
        mTotalTimeLooking = 0;
        isLookAtPicture = true;
    }

    public void startCry() {
        mStartCry = true;
    }

    // Update is called once per frame
    void Update() {
        if (isLookAtPicture) {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 100, mLayerMask.value)) {
                mBlood.localScale = Vector3.MoveTowards(mBlood.localScale, vScale, mSpeed * Time.deltaTime);
                mAlpha += mSpeedAlpha * Time.deltaTime;

                // Time accrues at half rate and is never reset by looking away, so 6 seconds of
                // total looking exceeds 3 and fires startFlash once.
                mTotalTimeLooking += 0.5f * Time.deltaTime;

                if (mTotalTimeLooking > 3) {
                    isLookAtPicture = false;
                    mScriptTurnOffLight.startFlash();
                }
            } else {
                mTimeLooking = Time.time;
            }
        }
    }
}
