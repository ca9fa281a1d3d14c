/*
 * Shows a shared on-screen message and fades it out. Any script calls the static showMessage to
 * reset full opacity, and this component's Update then lowers the text alpha each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIUtils : MonoBehaviour {
    private static Text mTextMessage;
    private static Text mTextMessageRight;
    private static float mSpeedToast = 1.5f;
    private static Color mColor;
    private static float mAlpha;

    // Use this for initialization
    void Start() {
        mAlpha = 1f;
        mTextMessage = GameObject.Find("txtMessage").GetComponent<Text>();
        mColor = mTextMessage.color;
    }

    public static void showMessage(string str ,float speed) {
        if (mTextMessage == null)
        {
            mTextMessage = GameObject.Find("txtMessage").GetComponent<Text>();
        }
        mAlpha = 1f;
        mSpeedToast = speed;
        mTextMessage.text = str;
    }

    // Update is called once per frame
    void Update() {
        // Alpha falls by speed per second: speed 0.1 fades the message over 10 seconds, while
        // speed 0 leaves it fully visible.
        if (mAlpha > 0) {
            mAlpha -= mSpeedToast * Time.deltaTime;
            mTextMessage.color = new Color(mColor.r, mColor.g, mColor.b, mAlpha);
        }
    }
}
