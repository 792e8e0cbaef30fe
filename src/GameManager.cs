/*
 * Runs one timed level. Awake reads the "SelectedLevel" preference, enables that level's goal
 * collider, sets a 200-second limit and places the car; Update then counts the limit down and
 * writes it to TimeText. A run ends through GameOver, which Timer calls when time runs out and
 * objectFalling calls on contact, or through GameWin, which levelcollider calls and which raises
 * the "Level" preference that LevelManager uses to unlock buttons. GameOver, GameWin and GamePause
 * set Time.timeScale to 0, so deltaTime becomes 0 and the countdown stops; the button handlers set
 * it back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject GameOverDialoug;
    public GameObject GameWinDialoug;
    public GameObject GamePauseDialoug;
    public GameObject PlayerCar;
    /// <summary>
    /// Indexed by level number minus one, so level 10 needs at least ten entries.
    /// </summary>
    public GameObject[] Colliders;
    public Text TimeText;
    private float sTimer;
    public int min, sec;
    private string minsString, secString;
    private bool IsGameOver;
    /// <summary>
    /// Seconds left. It stays 40 only when "SelectedLevel" is outside 1 to 10; then no collider is
    /// enabled and the car keeps its scene position.
    /// </summary>
    private float Timer1 = 40;
    private int gameOverAdsShown;
    private void Awake()
    {
        // Time.timeScale is global, so a scene reloaded after a pause, win or loss would otherwise
        // start with time stopped.
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt("SelectedLevel") == 1)
        {
            Colliders[0].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(8.6f, -69.83f, 190);
            PlayerCar.transform.eulerAngles = new Vector3(0, -83, 0);
        }
        if (PlayerPrefs.GetInt("SelectedLevel") == 2)
        {
            Colliders[1].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(155.1f, -70, 283.48f);
            PlayerCar.transform.eulerAngles = new Vector3(0, -83, 0);
        }
        if (PlayerPrefs.GetInt("SelectedLevel") == 3)
        {
            Colliders[2].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(1280.3f, -70.2f, 1248.05f);
            PlayerCar.transform.eulerAngles = new Vector3(0, 94.3f, 0);
        }
        if (PlayerPrefs.GetInt("SelectedLevel") == 4)
        {
            Colliders[3].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(1119.2f, -56, 816);
            PlayerCar.transform.eulerAngles = new Vector3(0, -265.55f, 0);
        }
        if (PlayerPrefs.GetInt("SelectedLevel") == 5)
        {
            Colliders[4].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(429.2f, -70.2f, 629.3f);
            PlayerCar.transform.eulerAngles = new Vector3(0, 2.56f, 0);
        }
       
      
        if (PlayerPrefs.GetInt("SelectedLevel") == 6)
        {
            Colliders[5].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(1050.7f, -70, -186);
            PlayerCar.transform.eulerAngles = new Vector3(0, 184.33f, 0);
        }
        if (PlayerPrefs.GetInt("SelectedLevel") == 7)
        {
            Colliders[6].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(853.5f, -70, 718.8f);
            PlayerCar.transform.eulerAngles = new Vector3(0, 71.3f, 0);
        }
        if (PlayerPrefs.GetInt("SelectedLevel") == 8)
        {
            Colliders[7].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(-40.5f, -70, 3.8f);
            PlayerCar.transform.eulerAngles = new Vector3(0, -88.8f, 0);
        }
        if (PlayerPrefs.GetInt("SelectedLevel") == 9)
        {
            Colliders[8].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(68.5f, -69, 467.8f);
            PlayerCar.transform.eulerAngles = new Vector3(0, -88.8f, 0);
        }
        if (PlayerPrefs.GetInt("SelectedLevel") == 10)
        {
            Colliders[9].SetActive(true);
            Timer1 = 200;
            PlayerCar.transform.position = new Vector3(115.2f, -69, 385.8f);
            PlayerCar.transform.eulerAngles = new Vector3(0, -88.8f, 0); ;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        ConsoliAds.Instance.HideBanner();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs even after the run ends; while timeScale is 0, deltaTime is 0 and the value holds.
        Timer1 -= Time.deltaTime;
        // Once time has run out, IsGameOver keeps Timer from calling GameOver again on later
        // frames.
        if (!IsGameOver)
        {
            Timer();
        }
    }
    public void RestartButton()
    {
        Time.timeScale = 1;

        GameOverDialoug.SetActive(false);
        // Scene 3 is the scene LevelManager loads for a chosen level, so Awake runs again with the
        // same "SelectedLevel".
        SceneManager.LoadScene(3);
    }
    public void MenuButton()
    {
        GameWinDialoug.SetActive(false);
        SceneManager.LoadScene(0); Time.timeScale = 1;
    }


    
    public void GameOver()
    {
        Time.timeScale = 0;
        // gameOverAdsShown lets only the first GameOver in this scene show an interstitial, for
        // example when both the timer and a falling object end the run.
        if (gameOverAdsShown == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(4);
            gameOverAdsShown++;
        }
        GameOverDialoug.SetActive(true);
    }
    public void GameWin()
    {
        Time.timeScale = 0;
        ConsoliAds.Instance.ShowInterstitial(3);

        // Unlocks the next level only when it is past the highest stored one: with "Level" 3,
        // winning level 3 stores 4, while winning level 1 leaves 3.
        if ((PlayerPrefs.GetInt("SelectedLevel") + 1) > (PlayerPrefs.GetInt("Level")))
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("SelectedLevel") + 1);
        }

        GameWinDialoug.SetActive(true);
    }
    public void GamePause()
    {
        ConsoliAds.Instance.ShowInterstitial(2);

        Time.timeScale = 0;
        GamePauseDialoug.SetActive(true);
    }
    public void NextLevel()
    {
       
        Time.timeScale = 1;
        // Level 10 is the last: after it, "SelectedLevel" stays 10 and that level is played again.
        if (PlayerPrefs.GetInt("SelectedLevel") < 10)
        {
            PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("SelectedLevel") + 1);
        }
        
        // The reloaded scene's Awake reads the raised value and sets up the next level.
        SceneManager.LoadScene(3);
       
    }
    public void Resume()
    {
        Time.timeScale = 1;
        GamePauseDialoug.SetActive(false);
    }
   
    void Timer()
    {
        
        if (Timer1>0)
        {
            // The cast applies to Timer1 before the division, so both lines use whole seconds:
            // 125.7 becomes 125, giving min 2 and sec 5.
            min = (int)Timer1 / 60;
            sec = (int)Timer1 % 60;
            minsString = string.Empty + min;
            secString = string.Empty + sec;

            // Seconds below ten get a leading zero.
            if (sec < 10)
            {
                secString = "0" + secString;
                TimeText.text = "  " + secString;
            }

            if (min < 10)
            {
                minsString = "0" + minsString;
            }

            // With those values the label reads "02 : 05".
            TimeText.text = minsString + " : " + secString;




        }
        else
        {
            // Timer1 has reached 0 or less.
            Debug.Log("Fail Dialog");
            IsGameOver = true;
            GameOver();
        }
    }
    
}
