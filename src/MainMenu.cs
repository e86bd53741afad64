/*
 * Runs the main menu: panel switching, the sound toggle, exit and rate prompts, and the path from
 * character choice to starting a mode. Play shows an interstitial ad and opens character choice;
 * each choice stores its index under the Player preference and shows the chosen image before the
 * game-mode panel. PlayGame and PlayFreeMode set QuestManager.freeModeActive and hand off to
 * gameStartPoint.gotoInApp. ExitWindow, reached by Escape, first shows the rate prompt, and only
 * Ratelater leads on to the exit confirmation.
 */
using UnityEngine;
using System.Collections;
using ControlFreak2;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using ConsoliDLL;

public class MainMenu : MonoBehaviour {
    public static MainMenu instance;
    public GameObject MainPanel;
    public GameObject Rate;
    public GameObject chooseGame;
    public GameObject Exit;
    public GameObject ChoosePlayerPnl;
    public GameObject getBonusPnl;
    public Button volumeBtn;
    public Button jaguarBtn;
    public Button leopardBtn;
    public Sprite[] playerImage;
    public static bool purchase;
    public Text msg;
    public Button SelectGameBtn;
    public Sprite[] volImg;
    public AudioSource sound;
    gameStartPoint start;

    void Awake()
    {
       
        // The first instance claims the static slot; any later one returns here and skips all
        // setup.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            return;
        }

        // Cleared whenever the menu sets up, so only playDemo turns demo mode on.
        PlayerPrefs.SetInt("demo", 0);  // 0 for full Version, 1 for demo Version
        Screen.orientation = ScreenOrientation.Landscape;
        sound = GetComponent<AudioSource>();
        Time.timeScale = 1;
        // Looked up once here; PlayGame, PlayFreeMode and both bonus buttons call it.
        start = FindObjectOfType(typeof(gameStartPoint)) as gameStartPoint;
        // GetInt returns 0 for a missing key, so characters start locked until their flag is saved
        // as 1.
        if (PlayerPrefs.GetInt("activeJaguar") == 1)//when 1 jaguar is unlocked
        {
        	jaguarBtn.interactable = true;
        }else{
        	jaguarBtn.interactable = false;
        }  
        
        if (PlayerPrefs.GetInt("activeLeopard") == 1)//when 1 leopard is unlocked
        {
        	leopardBtn.interactable = true;
        }else{
        	leopardBtn.interactable = false;
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(5);
        if (!purchase)
        {
            purchase = true;
        }
    }
    public void Purchasedclose()
    {
    }

    void Update()
    {
        // Escape also covers the Android back button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ExitWindow();
        }
    }

    public void play()  //Playing the Game
    {
        ConsoliAds.Instance.ShowInterstitial(0);
        Rate.SetActive(false);
        Exit.SetActive(false);
        MainPanel.SetActive(false);
        ChoosePlayerPnl.SetActive(true);
    }
    IEnumerator playTheGame()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel("Loading");
    }

    public void rateUrl() //	Rating Us
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bigcat.simulator");
    }
    public void moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void ExitWindow() // Exit Window
    {
       
        ConsoliAds.Instance.ShowInterstitial(1);
        Exit.SetActive(false);
        Rate.SetActive(true);
        MainPanel.SetActive(false);
   }
    public void Exityes()
    {
        Application.Quit();
    }
    public void ExitNo()
    {
        MainPanel.SetActive(true);
        Exit.SetActive(false);
    }

    public void RateNow()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bigcat.simulator");
        MainPanel.SetActive(true);
        Rate.SetActive(false);
        Exit.SetActive(false);
    }

    public void Ratelater()
    {
        Rate.SetActive(false);
        Exit.SetActive(true);
        MainPanel.SetActive(false);
    }

    public void triggerAudio()
    {
        // Any volume above 0 counts as on; volImg[0] is the muted sprite and volImg[1] the unmuted
        // one.
        if(AudioListener.volume > 0){
        	AudioListener.volume =0f;
        	volumeBtn.GetComponent<Image>().sprite = volImg[0];
        }else{
        	AudioListener.volume =1f;
        	volumeBtn.GetComponent<Image>().sprite = volImg[1];
        }
    }

    /// <summary>
    /// Both answers go on to gotoInApp; they differ only in name.
    /// </summary>
    public void YesToBonus()
    {
        start.gotoInApp();
        getBonusPnl.SetActive(false);
    }

    public void NoToBonus()
    {
        start.gotoInApp();
        getBonusPnl.SetActive(false);
    }

    public void ExitPnl()
    {
        getBonusPnl.SetActive(false);
        MainPanel.SetActive(true);
    }

    /// <summary>
    /// The stored index 0, 1 or 2 also selects the sprite from playerImage.
    /// </summary>
    public void ChoosePlayer1()
    {
       PlayerPrefs.SetInt("Player", 0);
       SelectGameBtn.GetComponent<Image>().sprite = playerImage[0];
       ChoosePlayerPnl.SetActive(false);
       chooseGame.SetActive(true);
    }

    public void ChoosePlayer2()
    {
        PlayerPrefs.SetInt("Player", 1);
        SelectGameBtn.GetComponent<Image>().sprite = playerImage[1];
        ChoosePlayerPnl.SetActive(false);
        chooseGame.SetActive(true);
    }

    public void ChoosePlayer3()
    {
        PlayerPrefs.SetInt("Player", 2);
        SelectGameBtn.GetComponent<Image>().sprite = playerImage[2];
        ChoosePlayerPnl.SetActive(false);
        chooseGame.SetActive(true);
    }

    public void PlayGame()
    {
        // Set before handing off, as the mode choice is kept only in this static field.
        QuestManager.freeModeActive = false;
        start.gotoInApp();
    }

    public void PlayFreeMode()
    {
        QuestManager.freeModeActive = true;
        start.gotoInApp();
    }
    /// <summary>
    /// Starts demo mode directly with player 0 and texture 0, loading the Loading scene without
    /// going through gotoInApp.
    /// </summary>
    public void playDemo()
    {
        QuestManager.freeModeActive = false;
        PlayerPrefs.SetInt("demo", 1);
        PlayerPrefs.SetInt("Player", 0);
        PlayerPrefs.SetInt("setTexture", 0);
        SceneManager.LoadScene("Loading");
    }
}
