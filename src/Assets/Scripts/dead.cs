/*
 * Logs an app start event and ends the run when the character touches this object's trigger.
 */
using UnityEngine;
using Firebase.Analytics;

public class dead : MonoBehaviour {
    public AudioClip clipdie;

    // Use this for initialization
    void Start() {
        FirebaseAnalytics.LogEvent("app_start", "app_start", 1);
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name.Contains("Girlscout_T")) {
            // Destroying the collider component stops it from triggering again; then the character
            // eats, the lights fade out and this body falls.
            Destroy(other);
            AudioSource.PlayClipAtPoint(clipdie, transform.position);
            GameObject.Find("Girlscout_T").GetComponent<MoveForward>().doeat();
            GameObject.Find("MangerControl").GetComponent<TurnOffLight>().offLight();
            GetComponent<Rigidbody>().useGravity = true;
        }
    }

    // Update is called once per frame
    void Update() {
    }
}
