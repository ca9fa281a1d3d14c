/*
 * When the character enters this trigger while the door is closing, this stops the character; if
 * the door is not closing, it blocks any later closing.
 */
using UnityEngine;

public class stopclosedoor : MonoBehaviour {
    // Use this for initialization
    void Start() {
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name.Contains("Girlscout_T")) {
            if (GameObject.Find("MangerControl").GetComponent<MoveToElevator>().setCancelClose()) {
                GameObject.Find("Girlscout_T").GetComponent<MoveForward>().stopAnimation();
            }
        }
    }

    void Update() {
    }
}
