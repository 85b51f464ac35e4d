/*
 * Runs the first-launch tutorial or skips straight to the stage. When isFirstPlay is 0 it starts
 * the Chinese or the English chain. Each step plays a TeachAnimation clip, waits a fixed number of
 * seconds and then activates a button whose handler starts the next step. Chinese uses Button 0, 1
 * and 4, English uses 2, 3 and 4. This class reads the flag but never sets it.
 */
using UnityEngine;
using System.Collections;

public class TeachHandler : MonoBehaviour
{
    public TeachAnimation TA;
    public GameObject[] Button;

    void Start()
    {
        if (PlayerPrefs.GetInt("isFirstPlay") == 0)
        {
            // Chinese, Simplified or Traditional, picks the Chinese track; every other language
            // value gets English.
            if (SetLanguage.IsChineseSystem ())
            {
                StartCoroutine(PlayCN01AndWait(5.34f));
            }
            else
            {
                StartCoroutine(PlayEN01AndWait(5.34f));
            }
        }
        else
        {
            EnterStage();
        }
    }

    public void CloseAllBtn()
    {
        foreach (GameObject btn in Button)
        {
            // Hides every tutorial button, though a coroutine still waiting will re-enable its
            // button when the wait ends.
            btn.SetActive(false);
        }
    }

    IEnumerator PlayCN01AndWait(float waitTime)
    {
        TA.CN01Animation();
        // WaitForSeconds runs on scaled time, and deactivating this object stops the coroutine, so
        // the button would then never appear.
        yield return new WaitForSeconds(waitTime);
        Button[0].SetActive(true);
    }

    //cn02
    public void PlayCN02()
    {
        StartCoroutine(PlayCN02AndWait(4.67f));
    }

    IEnumerator PlayCN02AndWait(float waitTime)
    {
        TA.CN02Animation();
        yield return new WaitForSeconds(waitTime);
        Button[1].SetActive(true);
    }

    //cn03
    public void PlayCN03()
    {
        StartCoroutine(PlayCN03AndWait(2.0f));
    }

    IEnumerator PlayCN03AndWait(float waitTime)
    {
        TA.CN03Animation();
        yield return new WaitForSeconds(waitTime);
        Button[4].SetActive(true);
    }

    //en01
    IEnumerator PlayEN01AndWait(float waitTime)
    {
        TA.EN01Animation();
        yield return new WaitForSeconds(waitTime);
        Button[2].SetActive(true);
    }

    //en02
    public void PlayEN02()
    {
        StartCoroutine(PlayEN02AndWait(4.67f));
    }

    IEnumerator PlayEN02AndWait(float waitTime)
    {
        TA.EN02Animation();
        yield return new WaitForSeconds(waitTime);
        Button[3].SetActive(true);
    }

    //en03
    public void PlayEN03()
    {
        StartCoroutine(PlayEN03AndWait(2.0f));
    }

    IEnumerator PlayEN03AndWait(float waitTime)
    {
        TA.EN03Animation();
        yield return new WaitForSeconds(waitTime);
        Button[4].SetActive(true);
    }

    public void EnterStage()
    {
        // The target scene name is stored on Global before the Loading scene is loaded.
        Global.GetInstance().loadName = "Stage";
        Application.LoadLevel("Loading");
    }

}
