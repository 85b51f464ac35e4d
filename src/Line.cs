using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Swipe guide line that briefly takes the colour of the dragged element.
/// </summary>
public class Line : MonoBehaviour {
    public Color[] colors;
    SpriteRenderer SR;
    public int LineIndex;

    void Awake () {
        SR = gameObject.GetComponent<SpriteRenderer> ();

    }

    void Start () {

    }

    void Update () {

    }

    /// <summary>
    /// Changes the color of the line.
    /// </summary>
    /// <param name="elementName">Element name.</param>
    public void ChangeLineColor (string elementName) {
        // colors needs at least five entries. Unknown names keep the current colour but still
        // schedule the reset.
        if (elementName == "Wood") {
            SR.color = colors[0];
        } else if (elementName == "Water") {
            SR.color = colors[1];
        } else if (elementName == "Fire") {
            SR.color = colors[2];
        } else if (elementName == "Dark") {
            SR.color = colors[3];
        } else if (elementName == "Electric") {
            SR.color = colors[4];
        } else if (elementName == "Space") {
            SR.color = Color.white;
        }
        // Each call restarts the reset, so the line turns white 0.5 s after the last change.
        StopCoroutine ("ChangeLineColorWaitAndReset");
        StartCoroutine ("ChangeLineColorWaitAndReset", 0.5f);

    }

    IEnumerator ChangeLineColorWaitAndReset (float waitTime) {
        yield return new WaitForSeconds (waitTime);
        SR.color = Color.white;
    }

}
