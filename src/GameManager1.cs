/*
 * Runs a level with no countdown and no goal. Awake restores normal time and places the car at one
 * fixed start, and the run ends only when objectFalling1 calls GameOver. Restart reloads scene 4,
 * the scene moodmanager's endless mode loads; pause and resume switch Time.timeScale between 0 and
 * 1 and show or hide the pause dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameManager1: MonoBehaviour
{
    public GameObject GameOverDialoug;
    public GameObject GamePauseDialoug;
    public GameObject PlayerCar;
    private bool IsGameOver;
    /// <summary>
    /// Lets only the first GameOver in a scene show an interstitial when several contacts happen.
    /// </summary>
    private int gameOverAdsShown;
    private void Awake()
    {
        Time.timeScale = 1;

       
   
        
            PlayerCar.transform.position = new Vector3(8.6f, -69.83f, 190);
            PlayerCar.transform.eulerAngles = new Vector3(0, -83, 0);
        
        
        }
    // Start is called before the first frame update
    void Start()
    {
        ConsoliAds.Instance.HideBanner();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void RestartButton()
    {
        Time.timeScale = 1;

        GameOverDialoug.SetActive(false);
        SceneManager.LoadScene(4);
    }
    public void MenuButton()
    {
        
        SceneManager.LoadScene(0); Time.timeScale = 1;
    }


    
    public void GameOver()
    {
        Time.timeScale = 0;
        if (gameOverAdsShown == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(4);
            gameOverAdsShown++;
        }
        GameOverDialoug.SetActive(true);
    }
  
    public void GamePause()
    {
        ConsoliAds.Instance.ShowInterstitial(2);

        Time.timeScale = 0;
        GamePauseDialoug.SetActive(true);
    }
   
   
    public void Resume()
    {
        Time.timeScale = 1;
        GamePauseDialoug.SetActive(false);
    }
   
  
    
}
