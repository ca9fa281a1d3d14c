/*
 * Shows one entry of a help panel and hides the others; an out-of-range step hides all.
 */
using UnityEngine;

public class ListContentHelp : MonoBehaviour {
    public GameObject[] mContents;

    public void initHelp(int step) {
        for (int i = 0; i < mContents.Length; i++) {
            mContents[i].SetActive(i == step);
        }
    }
}
