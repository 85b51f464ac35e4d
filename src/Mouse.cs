/*
 * Follows the finger as a trigger. Entering a Line tints it with the held element and records that
 * line's index as BubbleEndPos, and leaving sets the line back to white.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Mouse : MonoBehaviour {
    public int BubbleStartPos;
    public int BubbleEndPos;

    public string nowElement = "Space";

    void Start () {

    }

    void Update () {

    }

    void OnTriggerEnter (Collider other) {
        if (other.gameObject.tag == "Line") {
            other.gameObject.GetComponent<Line> ().ChangeLineColor (nowElement);
            // Only the last line entered counts; OnTouchDown compares it with BubbleStartPos to
            // get the lane count.
            BubbleEndPos = other.gameObject.GetComponent<Line> ().LineIndex;

        }
    }

    void OnTriggerExit (Collider other) {
        if (other.gameObject.tag == "Line") {
            other.gameObject.GetComponent<Line> ().ChangeLineColor ("Space");
        }
    }
}
