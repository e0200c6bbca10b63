/*
 * Shows a line of on-screen text for a set number of seconds, one message at a time.
 */
using UnityEngine;
using System.Collections;

public class Subtext : MonoBehaviour {
    /// <summary>
    /// The tag is shared by every instance and is set by whichever Start runs last. It is null
    /// until some Start runs.
    /// </summary>
    private static string objTag;
    private GUIText guiText;
    private bool isActive;

    public void Start() {
        objTag = tag;
        guiText = GetComponent<GUIText>();
        guiText.text = null;
        guiText.enabled = false;
    }

    public void Display(string text, float sec) {
        // While a message is showing, new messages are dropped, not queued.
        if (isActive) {
            Debug.Log("Subtext component is currently busy.");
            return;
        }

        if (guiText != null && !string.IsNullOrEmpty(text)) {
            guiText.text = text;
            guiText.enabled = true;
            isActive = true;
            StartCoroutine(Close(sec));
        }
    }

    private IEnumerator Close(float sec) {
        yield return new WaitForSeconds(sec);
        guiText.text = string.Empty;
        guiText.enabled = false;
        // Clearing the flag lets Display accept the next message.
        isActive = false;
    }

    /// <summary>
    /// Looks up the component through the tag that Start recorded.
    /// </summary>
    public static Subtext GetInstance() {
        return GameObject.FindGameObjectWithTag(objTag).GetComponent<Subtext>();
    }
}
