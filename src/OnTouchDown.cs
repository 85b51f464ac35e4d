/*
 * Reads single-finger touches to pick up a bubble, drag the Mouse follower across lines, and on
 * release shift the bubble sideways by some lanes. A Began touch raycasts past layer 8 to pick the
 * bubble and loads its name, index and sprite into Mouse, which then records the last line
 * crossed. On Ended, the start and end indices give a lane count, which is clamped by bossState
 * and the start lane. In a separate pass, each new touch of one or two fingers on the fever
 * collider calls GameController.FeverAttack.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OnTouchDown : MonoBehaviour {
    public GameObject tmpBubble;
    public GameObject tmpBubble2;
    public GameObject touchParticlePrefab;
    public GameObject mousePrefab, mouse;
    ParticleSystem touchParticle;
    public GameController GC;
    /// <summary>
    /// Time since the last touch event; above 2 seconds the trail particle stops. Ended adds 3 so
    /// the stop happens that same frame.
    /// </summary>
    float overTime;
    Vector2 startPos = Vector2.zero;
    Vector2 screenPos2 = Vector2.zero;
    /// <summary>
    /// Minimum horizontal screen distance, in pixels, for a move of more than one lane.
    /// </summary>
    float moveLength = 50f;
    float GalbevoG2Width = 540;
    float moveLengthRatio = 5.8f;
    Touch myTouch = new Touch ();
    Mouse mouseScript;
    SpriteRenderer mouseSpriteRenderer;
    /// <summary>
    /// With 2, the edge lanes are 1 and 3 and a move is at most 2 lanes; any other value uses edges
    /// 0 and 4 and moves of up to 4.
    /// </summary>
    public int bossState = 1;
    public Transform Bubble1, Bubble2;
    void Awake () {
        // The trail particle and the Mouse follower are created once and reused for every touch.
        GameObject tmpParticle = Instantiate (touchParticlePrefab) as GameObject;
        touchParticle = tmpParticle.GetComponentInChildren<ParticleSystem> ();
        touchParticle.Stop ();

        mouse = Instantiate (mousePrefab) as GameObject;
        mouseScript = mouse.GetComponent<Mouse> ();
        mouseSpriteRenderer = mouse.GetComponentInChildren<SpriteRenderer> ();

    }

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (Input.touchCount > 0) {

            // Picking and moving bubbles reacts only to exactly one finger; with two, only the
            // fever pass below runs.
            if (Input.touchCount == 1) {
                myTouch = Input.GetTouch (0);
                if (myTouch.phase == TouchPhase.Began) {
                    touchParticle.Play ();
                    overTime = 0f;
                    // A z of 2 places the follower 2 units in front of the camera.
                    mouse.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (myTouch.position.x, myTouch.position.y, 2));
                } else if (myTouch.phase == TouchPhase.Moved) {
                    if (!touchParticle.isPlaying) {
                        touchParticle.Play ();
                    }
                    touchParticle.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (myTouch.position.x, myTouch.position.y, 2));

                    overTime = 0f;
                    mouse.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (myTouch.position.x, myTouch.position.y, 2));
                } else if (myTouch.phase == TouchPhase.Ended) {
                    touchParticle.Stop ();
                    overTime += 3;
                }

                if (myTouch.phase == TouchPhase.Began) {

                    startPos = myTouch.position;
                    Ray ray = Camera.main.ScreenPointToRay (myTouch.position);
                    RaycastHit hit = new RaycastHit ();
                    // Mask for layer 8; inverting it lets the ray hit every layer except that one.
                    int LayerEnemy = 1 << 8; // Boss layer 
                    if (Physics.Raycast (ray, out hit, 100f, ~LayerEnemy)) {

                        // Anything hit that is not a line, the follower or the fever collider is
                        // treated as a bubble and must carry a Bubble component; its GameObject
                        // name becomes the element string.
                        if (hit.transform.gameObject.tag != "Line" && hit.transform.gameObject.tag != "Mouse" && hit.transform.gameObject.tag != "FeverCollider") {
                            tmpBubble = hit.transform.gameObject;
                            tmpBubble.GetComponent<Bubble> ().NowBubbleIsMe ();
                            mouseScript.nowElement = tmpBubble.name;
                            mouseScript.BubbleStartPos = tmpBubble.GetComponent<Bubble> ().PosIndex;
                            mouseSpriteRenderer.sprite = tmpBubble.GetComponent<SpriteRenderer> ().sprite;
                        }
                    }
                }

                // Release only acts if a bubble was picked on Began.
                if (myTouch.phase == TouchPhase.Ended && tmpBubble != null) {

                    Vector2 screenPos = myTouch.position;
                    int BubbleStartPos = tmpBubble.GetComponent<Bubble> ().PosIndex;
                    // Number of lanes between the starting bubble and the last line touched.
                    int moveLanes = Mathf.Abs (mouseScript.BubbleStartPos - mouseScript.BubbleEndPos);
                    // A one-lane move needs a swipe more horizontal than vertical but no minimum
                    // length.
                    if (moveLanes == 1) {
                        if (Mathf.Abs (startPos.x - screenPos.x) > Mathf.Abs (startPos.y - screenPos.y)) {
                            // In every branch, a first argument of 1 moves left and 0 moves right,
                            // and the second argument is the lane count.
                            if (bossState == 2) {
                                //往左
                                if (BubbleStartPos != 1 && startPos.x > screenPos.x) {
                                    //大王往左移動一格
                                    tmpBubble.GetComponent<Bubble> ().ChangePositionX (1, 1);
                                }
                                //往右
                                else if (BubbleStartPos != 3 && startPos.x < screenPos.x) {
                                    //大王往右移動一格
                                    tmpBubble.GetComponent<Bubble> ().ChangePositionX (0, 1);
                                }

                                // Setting startPos to the release point makes the distance check
                                // below see zero, so no second move happens for the same release.
                                startPos = screenPos;
                            } else {
                                //往左
                                if (BubbleStartPos != 0 && startPos.x > screenPos.x) {
                                    //大王往左移動一格
                                    tmpBubble.GetComponent<Bubble> ().ChangePositionX (1, 1);
                                }
                                //往右
                                else if (BubbleStartPos != 4 && startPos.x < screenPos.x) {
                                    //大王往右移動一格
                                    tmpBubble.GetComponent<Bubble> ().ChangePositionX (0, 1);
                                }

                                startPos = screenPos;
                            }

                        }
                    }

                    if (bossState == 2) {
                        //檢查大王是否夠格移動
                        // A one-lane swipe moves only when mostly horizontal, handled above. The
                        // lane count is checked before the caps, so a longer swipe capped to one
                        // lane from the middle still moves.
                        if (Mathf.Abs (startPos.x - screenPos.x) >= moveLength && moveLanes > 1) {

                            // Example: start 1 and end 3 give 2 lanes, so a 60-pixel right swipe
                            // moves the bubble two lanes to 3.
                            if (moveLanes > 2) {
                                moveLanes = 2;
                            }
                            if (BubbleStartPos == 2 && moveLanes > 1) {
                                moveLanes = 1;
                            }
                            if (moveLanes > 0) {
                                //往左
                                if (BubbleStartPos != 1 && startPos.x > screenPos.x) {
                                    //大王往左移動一格
                                    tmpBubble.GetComponent<Bubble> ().ChangePositionX (1, moveLanes);
                                }
                                //往右
                                else if (BubbleStartPos != 3 && startPos.x < screenPos.x) {
                                    //大王往右移動一格
                                    tmpBubble.GetComponent<Bubble> ().ChangePositionX (0, moveLanes);
                                }
                                startPos = screenPos;
                            }
                        }
                    } else {
                        //檢查大王是否夠格移動
                        if (Mathf.Abs (startPos.x - screenPos.x) >= moveLength) {

                            if (moveLanes > 4) {
                                moveLanes = 4;
                            }
                            if (BubbleStartPos == 2 && moveLanes > 2) {
                                moveLanes = 2;
                            }
                            if (moveLanes > 1) {
                                //往左
                                if (BubbleStartPos != 0 && startPos.x > screenPos.x) {

                                    // From lane 1 a left move can go only one lane and from lane 3
                                    // up to three, keeping the result within 0..4. Example: start
                                    // 3, end 0 and a left swipe give 3 lanes, ending at lane 0.
                                    if (BubbleStartPos == 1) {
                                        if (moveLanes > 1) {
                                            moveLanes = 1;
                                        }

                                    }

                                    if (BubbleStartPos == 3) {
                                        if (moveLanes > 3) {
                                            moveLanes = 3;
                                        }

                                    }
                                    //大王往左移動一格
                                    tmpBubble.GetComponent<Bubble> ().ChangePositionX (1, moveLanes);
                                }
                                //往右
                                else if (BubbleStartPos != 4 && startPos.x < screenPos.x) {
                                    // Mirror of the left case: from lane 1 up to three lanes
                                    // right, and from lane 3 only one.
                                    if (BubbleStartPos == 1) {
                                        if (moveLanes > 3) {
                                            moveLanes = 3;
                                        }

                                    }

                                    if (BubbleStartPos == 3) {
                                        if (moveLanes > 1) {
                                            moveLanes = 1;
                                        }

                                    }
                                    //大王往右移動一格
                                    tmpBubble.GetComponent<Bubble> ().ChangePositionX (0, moveLanes);
                                }
                                startPos = screenPos;
                            }
                        }
                    }

                    // The bubble's first child is destroyed 0.8 seconds later, and the bubble is
                    // released so the next Began can pick again.
                    GameObject tmpArrow = tmpBubble.transform.GetChild (0).gameObject;
                    tmpBubble.GetComponent<Bubble> ().NowBubbleNotMe ();
                    tmpBubble = null;
                    Destroy (tmpArrow, 0.8f);

                }

            }

            // Runs on every frame that has any touch.
            overTime += Time.deltaTime;
            if (overTime > 2f) {
                touchParticle.Stop ();
            }

            // With no bubble held, the follower carries the neutral Space element and no sprite,
            // so lines it crosses turn white.
            if (tmpBubble == null) {
                mouseScript.nowElement = "Space";
                mouseSpriteRenderer.sprite = null;
            }

            // A separate pass over one or two touches lets a second finger tap the fever collider
            // while the first drags; each Began touch on it lands one FeverAttack.
            if (Input.touchCount > 0 && Input.touchCount < 3) {
                for (int i = 0; i < Input.touchCount; i++) {
                    Touch touch = Input.GetTouch (i);
                    if (touch.phase == TouchPhase.Began) {
                        Ray ray = Camera.main.ScreenPointToRay (touch.position);
                        RaycastHit hit = new RaycastHit ();
                        if (Physics.Raycast (ray, out hit, 100f, ~(1 << 8))) {
                            if (hit.transform.gameObject.tag == "FeverCollider") {

                                GC.FeverAttack ();
                            }

                        }
                    }
                }
            }

        }

    }
}
