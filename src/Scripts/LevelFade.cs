/*
 * Covers the screen with a one-pixel texture of a solid colour and animates its alpha, either
 * fading out to that colour and then reloading the active scene, or fading in from it. Start runs
 * a four-second fade to black. FadeAndLoadLevel builds the overlay on this same object and hands
 * it to one of two coroutines, each of which ends by destroying the overlay and, when asked, its
 * texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelFade : MonoBehaviour
{
    [HideInInspector]
    public GameObject LevelLoadFadeobj;

    void Start()
    {
        LevelLoadFadeobj = gameObject;
        FadeAndLoadLevel(Color.black, 4, false);
    }

    public void FadeAndLoadLevel(Color color, float fadeLength, bool fadeIn)
    {
        // A single pixel is enough because the GUITexture stretches it over the screen; Apply
        // uploads the pixel so the colour actually shows.
        Texture2D textureColor = new Texture2D(1, 1);
        textureColor.SetPixel(0, 0, color);
        textureColor.Apply();
        LevelLoadFadeobj.layer = 18;
        LevelLoadFadeobj.AddComponent<GUITexture>();
        // x and y of 0.5 centre the texture in the viewport, and the large z draws it above other
        // GUI textures.
        LevelLoadFadeobj.transform.position = new Vector3(0.5f, 0.5f, 1000.0f);
        LevelLoadFadeobj.GetComponent<GUITexture>().texture = textureColor;

        // Keeps the texture from being unloaded with the scene while the fade is still using it.
        DontDestroyOnLoad(textureColor);

        if (fadeIn)
        {
            StartCoroutine(DoFadeIn(fadeLength, true));
        }
        else
        {
            StartCoroutine(DoFadeOut(fadeLength, true));
        }
    }

    private IEnumerator DoFadeIn(float fadeLength, bool destroyTexture)
    {
        // Lets the overlay survive a scene change, so the fade-in can play over the newly loaded
        // scene.
        DontDestroyOnLoad(LevelLoadFadeobj);

        GUITexture GUITextureRef = GetComponent<GUITexture>();
        Color tempColor = GUITextureRef.color;
        tempColor.a = 0.0f;
        GUITextureRef.color = tempColor;
        float time = 0.0f;

        while (time < fadeLength)
        {
            time += Time.deltaTime;
            // Alpha runs from 1 down to 0; with fadeLength 4 and time 1 it is 0.75.
            tempColor.a = Mathf.InverseLerp(fadeLength, 0.0f, time);
            GUITextureRef.color = tempColor;
            yield return null;
        }

        Destroy(LevelLoadFadeobj);
        if (destroyTexture)
        {
            Destroy(GUITextureRef.texture);
        }
        yield break;
    }

    private IEnumerator DoFadeOut(float fadeLength, bool destroyTexture)
    {

        GUITexture GUITextureRef = GetComponent<GUITexture>();
        Color tempColor = GUITextureRef.color;
        tempColor.a = 0.0f;
        GUITextureRef.color = tempColor;
        float time = 0.0f;

        while (time < fadeLength)
        {
            time += Time.deltaTime;
            // Alpha rises from 0 to 1, so with fadeLength 4 and time 1 it is 0.25.
            tempColor.a = Mathf.InverseLerp(0.0f, fadeLength, time);
            GUITextureRef.color = tempColor;
            yield return null;
        }
        // Reloads the current scene once the screen is fully covered.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        yield return new WaitForSeconds(1f);


        Destroy(LevelLoadFadeobj);
        if (destroyTexture)
        {
            Destroy(GUITextureRef.texture);
        }

        yield break;
    }
}
