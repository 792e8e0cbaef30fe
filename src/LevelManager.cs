/*
 * Drives the level-select screen. It unlocks buttons up to the stored "Level" preference, and on a
 * click it stores "SelectedLevel" and loads scene 3 in the background behind a loading image whose
 * second child shows progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject LoadingImage;
    public GameObject[] LockImages;
    // Start is called before the first frame update
    void Start()
    {
        ConsoliAds.Instance.ShowInterstitial(1);
        // GetInt returns 0 for a missing key, so a first run starts with level 1 unlocked.
        if (PlayerPrefs.GetInt("Level") == 0)
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Hides the locks over the first "Level" buttons every frame; with "Level" 3, locks 0 to 2
        // are hidden.
        for (int i = 0; i < PlayerPrefs.GetInt("Level") && i < LockImages.Length; i++)
        {
            LockImages[i].SetActive(false);
        }
    }
    public void ButtonClicked(int LevelNo)
    {

        PlayerPrefs.SetInt("SelectedLevel", LevelNo);
        LoadingImage.SetActive(true);
       
       StartCoroutine( AsynchronousLoad(3));
    }
    public void BackButton()
    {
        SceneManager.LoadScene(0);
    }
    IEnumerator AsynchronousLoad(int scene)
    {
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // While activation is off, Unity holds the load at progress 0.9; the loop turns activation
        // on when that value is reached.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(ao.progress / .9f);
            // Because of the doubling, the bar is full once progress reaches 0.45, which maps to
            // 0.5.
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
