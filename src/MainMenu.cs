using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject RateUsDialog;
    // Start is called before the first frame update
    void Start()
    {
        ConsoliAds.Instance.ShowBanner(0);
        ConsoliAds.Instance.ShowInterstitial(0);

        // This setting applies app-wide, not only to this scene, so the screen stays on during
        // play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Counts menu visits. The prompt opens by itself only when the count reaches 3. Later
        // resets it to 0, so the prompt returns after three more visits; Ratenow and Never set 4,
        // which is past 3, so the count never reaches 3 again.
        PlayerPrefs.SetInt("RateUs", PlayerPrefs.GetInt("RateUs")+1);
        if (PlayerPrefs.GetInt("RateUs") == 3)
        {
            RateUsDialog.SetActive(true);

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void PlayButton()
    {
        SceneManager.LoadScene(1);
    }
    public void RateUsClick()
    {
        RateUsDialog.SetActive(true);
    }
    public void Ratenow()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        RateUsDialog.SetActive(false);
        PlayerPrefs.SetInt("RateUs",4);

    }
    public void RateLater()
    {
        PlayerPrefs.SetInt("RateUs",0);

        RateUsDialog.SetActive(false);
    }
    public void NeverRate()
    {
        PlayerPrefs.SetInt("RateUs", 4);

        RateUsDialog.SetActive(false);

    }
    public void Morefun()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
}
