/*
 * Keeps the screen awake and fills a loading bar at 0.2 per second, about five seconds, before
 * loading build index 1. A top banner is shown unless the stored adsShow preference is "false".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingBikeRace : MonoBehaviour {

    public Image LoadingImg;
    // Use this for initialization
    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        print("removeads value: " + PlayerPrefs.GetInt("Removeads"));
          StartCoroutine(MyLoading());
        if (PlayerPrefs.GetString("adsShow") !="false") {
            AdsManager.Instance.ShowBannerAtTop();
        }
    }

    IEnumerator MyLoading() {
        // Starts the bar empty, whatever fill was set in the editor.
        LoadingImg.fillAmount = 0;
        while (LoadingImg.fillAmount < 1) {

            LoadingImg.fillAmount += 0.2f * Time.deltaTime;
            yield return null;
        }
        SceneManager.LoadScene(1, LoadSceneMode.Single);
    }
}
