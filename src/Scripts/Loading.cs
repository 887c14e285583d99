/*
 * Fills a loading image at 0.1 per second, so an empty bar takes about ten seconds, and then loads
 * build index 1 as the only scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public GameObject Centre;
    public GameObject Cam;
    public Image LoadingImg;


    void Start()
    {

        StartCoroutine(MyLoading());
    }

    IEnumerator MyLoading()
    {
       
        while (LoadingImg.fillAmount < 1)
        {

            LoadingImg.fillAmount += 0.1f * Time.deltaTime;
            yield return null;
        }
        SceneManager.LoadScene(1, LoadSceneMode.Single);
    }
}
