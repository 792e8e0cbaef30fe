/*
 * Handles the mode-select screen. Endlessmode stores level 1 as "SelectedLevel" and loads scene 4
 * in the background behind LoadingImage, while levelselection opens scene 2 directly. As in
 * LevelManager, the loader holds activation until progress reaches 0.9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class moodmanager : MonoBehaviour
{
    public GameObject LoadingImage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Endlessmode()
    {
        PlayerPrefs.SetInt("SelectedLevel", 1);
        LoadingImage.SetActive(true);
        StartCoroutine(AsynchronousLoad(4));
    }
    public void levelselection()
    {
        SceneManager.LoadScene(2);
    }
    IEnumerator AsynchronousLoad(int scene)
    {
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {

            // Maps Unity's 0 to 0.9 load progress onto 0 to 1; after the doubling below, the fill
            // looks full once progress passes 0.45.
            float progress = Mathf.Clamp01(ao.progress / .9f);
            LoadingImage.transform.GetChild(1).GetComponent<Image>().fillAmount = progress * 2f;

            // Loading completed
            if (ao.progress == .9f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
