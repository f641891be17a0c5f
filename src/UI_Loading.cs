/*
 * Runs a timed loading screen between scenes. Start turns the requested MyGameData.nextScene value
 * into a scene name and uses Invoke to start the fill 0.3 s later. Update then widens the progress
 * sprite with elapsed time and loads the target scene once totalTime has passed. A separate
 * coroutine path loads a scene asynchronously and reports its percentage every frame through
 * SetLoadingPercentage.
 */
using UnityEngine;
using System.Collections;

public class UI_Loading : MonoBehaviour {
    float barTotalLen = 322;
    float barCurrentLen = 0;

    float time=0;
    /// <summary>
    /// Length in seconds of the timed fill; with 0.6 the bar is full after 0.6 s of counted time.
    /// </summary>
    float totalTime=0.6f;
    public UISprite jindutiao;

    /// <summary>
    /// Fraction of totalTime elapsed; it stays 0 until updateFakeLoading first runs.
    /// </summary>
    float rate;

    public AsyncOperation asyncOperation;


    string nextSceneName;
	// Use this for initialization
	void Start () {
        Debug.Log("********************************loading****************************************");
        Debug.Log("MyGame.instance.currentScreen~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~: "+MyGameData.currentScreen);

        // Any NextScene value without its own case loads the same scene as battle_1.
        switch (MyGameData.nextScene)
        {
            case MyGameData.NextScene.main:
                nextSceneName = "scene_main";
                break;

            case MyGameData.NextScene.battle_1:
                nextSceneName = "scene_leiTai";
                break;

            case MyGameData.NextScene.battle_2:
                nextSceneName = "scene_feiChuan";
                break;

            case MyGameData.NextScene.battle_3:
                nextSceneName = "scene_jingJiChang";
                break;

            default:
                nextSceneName = "scene_leiTai";
                break;
        }

        // rate is still 0 at this point, so the bar starts at zero width.
        jindutiao.SetDimensions(Mathf.RoundToInt(859*rate), 11);


        // Update does nothing until started is set, so the bar holds empty for 0.3 s.
        Invoke("startLoading", 0.3f);
	}
    bool started = false;
    private void startLoading()
    {
        started = true;
    }
	// Update is called once per frame
	void Update () {
        if (started)
        {
            updateFakeLoading();
        }
	}

    void updateFakeLoading()
    {
        time += Time.deltaTime;
        // Example: time 0.3 gives rate 0.5, and the width becomes RoundToInt(429.5) = 430.
        rate = time / totalTime;
        if (rate <= 1)
        {
            jindutiao.SetDimensions(Mathf.RoundToInt(859*rate), 11);
        }
        else
        {
            // Once rate passes 1, the scene is loaded by name instead of the bar being resized.
            Application.LoadLevel(nextSceneName);
        }
    }
    void startTrueLoading()
    {
        LoadGame();
    }

    public void LoadGame()
    {
        StartCoroutine(StartLoading_1("scene_main"));
    }
    /// <summary>
    /// Polls the operation every frame and turns progress into a whole percent, so 0.45 reports 45.
    /// </summary>
    IEnumerator StartLoading_1(string scene)
    {
        AsyncOperation op = Application.LoadLevelAsync(scene);

        while (!op.isDone)
        {
            SetLoadingPercentage((int)(op.progress * 100));
            yield return new WaitForEndOfFrame();
        }

    }
    IEnumerator StartLoading4(string scene)
    {

        int displayProgress = 0;
        int toProgress = 0;

        AsyncOperation op = Application.LoadLevelAsync(scene);

        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);

            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }

        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }
    }
    void SetLoadingPercentage(int displayProgress)
    {
        Debug.Log("displayProgress: " + displayProgress);

        // Scales the percentage onto the 322-unit bar; for example, 50 gives 161.
        barCurrentLen = displayProgress / 100f * barTotalLen;
        jindutiao.fillAmount = time / totalTime;
    }
}
