/*
 * Moves the player character to the elevator, slides the door shut and hands off to the gaze
 * check. moveTo has effect only after canMove has been called by the running character. Any
 * closeDoor method starts the door closing unless setCancelClose has already blocked it. When the
 * door arrives, the character on the named object is stopped and PictureCry on this same object
 * starts watching the camera.
 */
using UnityEngine;

public class MoveToElevator : MonoBehaviour {

    public Transform mTarget;

    private float mSpeed = 2f;

    private bool startMove;
    private bool isClose;

    public Transform mCharacter;

    public Transform mTheDoor;

    private int mCurrentDoor;
    private float mSpeedClose = 6f;
    private bool cannotClose;

    private bool cannotMove;

    // Use this for initialization
    void Start() {
        isClose = false;
        cannotClose = false;
        startMove = false;
        cannotMove = false;
    }

    public void canMove()
    {
        cannotMove = true;
    }

    public void moveTo() {
        Debug.Log("move to");
        if (cannotMove)
        {
            startMove = true;
        }
    }

    public void closeDoor1() {
        mCurrentDoor = 1;
        isClose = true;
    }

    public void closeDoor2() {
        mCurrentDoor = 2;
        isClose = true;
    }

    public void closeDoor3() {
        mCurrentDoor = 3;
        isClose = true;
    }

    public void closeDoor4() {
        mCurrentDoor = 4;
        isClose = true;
    }

    public void closeDoor0()

    {
        mCurrentDoor = 0;
        isClose = true;
    }

    /// <summary>
    /// Returns true when the door is already closing; otherwise it blocks every later close for
    /// good and returns false.
    /// </summary>
    public bool setCancelClose() {
        if (!isClose) {
            cannotClose = true;
            return false;
        }
        return true;
    }

    // Update is called once per frame
    void Update() {
        if (startMove) {
            mCharacter.position = Vector3.MoveTowards(mCharacter.position, mTarget.position, Time.deltaTime * mSpeed);
            if (Vector3.Distance(mCharacter.position, mTarget.position) < 0.1f) {
                GUIUtils.showMessage("Press on any\nbuttons now!!!", 0.1f);
                startMove = false;
            }
        }
        if (isClose && !cannotClose) {
            // Only local x is driven to 0, at 6 units per second, while y and z are kept.
            Vector3 vTemp = new Vector3(0f, mTheDoor.localPosition.y, mTheDoor.localPosition.z);
            mTheDoor.localPosition = Vector3.MoveTowards(mTheDoor.localPosition, vTemp, Time.deltaTime * mSpeedClose);

            if (Vector3.Distance(mTheDoor.localPosition, vTemp) < 0.1f) {
                isClose = false;
                GameObject.Find("Girlscout_T").GetComponent<MoveForward>().stopAnimation();
                GetComponent<PictureCry>().canLook();
            }
        }
    }
}
