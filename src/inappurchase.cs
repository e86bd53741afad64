/*
 * Runs a skin shop for the player chosen by the "Player" PlayerPrefs value. Arrow buttons step
 * textureNo through that player's skins, switching the matching player and stats objects and
 * updating the shown price. Each skin's ownership is stored in PlayerPrefs under the skin object's
 * name, with 1 meaning owned. Buying subtracts the price from the stored "Score"; when Score is
 * too low, a rewarded video can add 1000. Update rereads Score every frame and finishes setup on
 * its first run, after Start has reset progress when "gameEnd" is 1.
 */
using UnityEngine;

using UnityEngine.Advertisements;

using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class inappurchase : MonoBehaviour
{
    #region private data
    [SerializeField]

    public GameObject buyy;
    public GameObject BuyPnl;
    public GameObject[] otherThings;
    public GameObject playbtn;
    public Text scoretxt;
    public Text Playerprice;
    public int textureNo;
    [HideInInspector]
    public GameObject watchVideoPanel;
    /// <summary>
    /// Entries are indexed by the "Player" value, and each entry's player, stats and prices arrays
    /// are read with the same textureNo, so each must have at least as many entries as player.
    /// </summary>
    public playerSetting[] playerData = new playerSetting[3];

    private string setTexture;
    private gameStartPoint start;
    

    private int currentPlayer;

    private int scorecount;

    public static int set, count = 0;

    /// <summary>
    /// Stays false until the first Update runs the one-time setup block.
    /// </summary>
    bool initialized;
    #endregion

    #region function

    private void Start()
    {
        initialized = false;
        playbtn.SetActive(true);
        start = FindObjectOfType(typeof(gameStartPoint)) as gameStartPoint;
        // A gameEnd value of 1 clears Score, locks every skin except index 0 of each entry (j
        // starts at 1), and zeroes the quest flags. gameEnd is then set back to 0, so the reset
        // runs once per game end.
        if (PlayerPrefs.GetInt("gameEnd") == 1)
        {
            PlayerPrefs.SetInt("Score", 0);
            for (int i = 0; i < playerData.Length; i++)
            {
                for (int j = 1; j < playerData[i].player.Length; j++)
                {
                    PlayerPrefs.SetInt(playerData[i].player[j].name, 0);
                }
            }

            PlayerPrefs.SetInt("Player1Quest", 0);
            PlayerPrefs.SetInt("Player2Quest", 0);
            PlayerPrefs.SetInt("Player3Quest", 0);
            PlayerPrefs.SetInt("gameEnd", 0);
        }



    }



    void Update()
    {
        // Shows skin 0 and its stats for the chosen player and marks it owned, so the first skin
        // can always be played.
        if (!initialized)
        {
            buyy.SetActive(false);
            currentPlayer = PlayerPrefs.GetInt("Player");
            scorecount = PlayerPrefs.GetInt("Score");
            scoretxt.text = scorecount.ToString();
            count = 0;
            textureNo = 0;
            playerData[currentPlayer].player[textureNo].SetActive(true);
            playerData[currentPlayer].stats[textureNo].SetActive(true);

            PlayerPrefs.SetInt(playerData[currentPlayer].player[textureNo].name, 1);
            initialized = true;
        }
        // Score is read every frame, so changes from buy or a finished video show in scoretxt
        // without extra calls.
        scorecount = PlayerPrefs.GetInt("Score");
        scoretxt.text = scorecount.ToString();

        // Stores the index of the skin on screen each frame, whether or not that skin is owned.
        PlayerPrefs.SetInt("setTexture", textureNo);
        // Hides the next arrow (otherThings[1]) on the last skin and the back arrow
        // (otherThings[0]) on the first skin. Both arrows are shown in between while the video
        // panel is closed.
        if (textureNo == playerData[currentPlayer].player.Length - 1)
        {
            otherThings[1].SetActive(false);
        }
        else if (textureNo == 0)
        {
            otherThings[0].SetActive(false);
        }
        else if (!watchVideoPanel.activeSelf)
        {
            otherThings[0].SetActive(true);
            otherThings[1].SetActive(true);
        }

    }
    public void nexttextures()
    {
        // Does nothing on the last skin, so the increment below cannot go past the array.
        if (textureNo < playerData[currentPlayer].player.Length - 1)
        {

            textureNo++;
            playerData[currentPlayer].player[textureNo].SetActive(true);
            // Moving from skin 1 to 2 turns on player[2] and turns off player[1]; stats follow the
            // same pattern.
            playerData[currentPlayer].player[textureNo - 1].SetActive(false);

            playerData[currentPlayer].stats[textureNo].SetActive(true);
            playerData[currentPlayer].stats[textureNo - 1].SetActive(false);


            Playerprice.text = playerData[currentPlayer].prices[textureNo].ToString();

            // A flag of 0, which is also what a key that was never set returns, shows buyy and
            // hides play. A flag of 1 does the reverse.
            if (PlayerPrefs.GetInt(playerData[currentPlayer].player[textureNo].name) == 0)
            {
                buyy.SetActive(true);
                playbtn.SetActive(false);
            }

            if (PlayerPrefs.GetInt(playerData[currentPlayer].player[textureNo].name) == 1)
            {
                buyy.SetActive(false);
                playbtn.SetActive(true);
            }
        }


    }
    public void bcktextures()
    {
        // Mirrors nexttextures, stepping back one and stopping at skin 0.
        if (textureNo > 0)
        {
            textureNo--;
            playerData[currentPlayer].player[textureNo].SetActive(true);
            Playerprice.text = playerData[currentPlayer].prices[textureNo].ToString();
            playerData[currentPlayer].player[textureNo + 1].SetActive(false);
            playerData[currentPlayer].stats[textureNo].SetActive(true);
            playerData[currentPlayer].stats[textureNo + 1].SetActive(false);

            if (PlayerPrefs.GetInt(playerData[currentPlayer].player[textureNo].name) == 0)
            {
                buyy.SetActive(true);
                playbtn.SetActive(false);
            }
            if (PlayerPrefs.GetInt(playerData[currentPlayer].player[textureNo].name) == 1)
            {
                buyy.SetActive(false);
                playbtn.SetActive(true);
            }
        }


    }

    // ------This function is called when player clicks on buy button---------
    public void buy()
    {
        playbtn.SetActive(true);
        buyy.SetActive(false);
        BuyPnl.SetActive(false);

        // buy itself does not compare the price with scorecount; openbuyy does that before calling
        // it.
        PlayerPrefs.SetInt(playerData[currentPlayer].player[textureNo].name, 1);

        // For example, a score of 1500 and a price of 1000 store 500.
        scorecount = scorecount - playerData[currentPlayer].prices[textureNo];
        PlayerPrefs.SetInt("Score", scorecount);        
    }

    // ---- This function will be called when player clicks on play button-----
    public void play()
    {
        // Loads the "Loading" scene, whose loading script shows a tip and then loads "BigCats".
        Application.LoadLevel("Loading");
    }


    public void openbuyy()
    {
        // A score equal to the price is enough. A score of 800 against a price of 1000 opens the
        // video panel instead.
        if (scorecount >= playerData[currentPlayer].prices[textureNo])
        {
            buy();
        }
        else
        {            
            watchVideoPanel.SetActive(true);
            BuyPnl.SetActive(false);
            // Hides the arrows while the panel is open. Update only shows both arrows again for
            // middle skins once watchVideoPanel is inactive.
            for (int i = 0; i < otherThings.Length; i++)
            {
                otherThings[i].SetActive(false);
            }
        }  
    }

    public void close()
    {
        watchVideoPanel.SetActive(false);
        buyy.SetActive(true);
        playbtn.SetActive(false);
        for (int i = 0; i < otherThings.Length; i++)
        {
            otherThings[i].SetActive(true);
        }
    }


    public void getCoins()
    {
        watchVideoPanel.SetActive(true);
    }

    public void ifVideoNotWatched()
    {
        buyy.SetActive(true);
        playbtn.SetActive(false);
        for (int i = 0; i < otherThings.Length; i++)
        {
            otherThings[i].SetActive(true);
        }
    }

    public void watchVideo()
    {
        // On Finished the reward is granted. Any other result calls ifVideoNotWatched, which
        // restores buyy and the arrows but leaves watchVideoPanel open.
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result =>
        {
            if (result == ShowResult.Finished)
                ifVideoWatched();
            else
                ifVideoNotWatched();
        } });
    }

    private void ifVideoWatched()
    {
        buyy.SetActive(true);
        playbtn.SetActive(false);
        watchVideoPanel.SetActive(false);
        // Adds a fixed 1000 whatever the price, so 800 becomes 1800. The player then presses buyy
        // again to buy.
        scorecount = scorecount + 1000;
        PlayerPrefs.SetInt("Score", scorecount);
        for (int i = 0; i < otherThings.Length; i++)
        {
            otherThings[i].SetActive(true);
        }
    }

    /// <summary>
    /// Does the same as close, restoring buyy and the arrows and hiding play.
    /// </summary>
    public void NowatchVideo()
    {
        watchVideoPanel.SetActive(false);
        buyy.SetActive(true);
        playbtn.SetActive(false);
        for (int i = 0; i < otherThings.Length; i++)
        {
            otherThings[i].SetActive(true);
        }
    }

    public void GotoHome()
    {
        SceneManager.LoadScene("MainMenu");       
    }

    public void openBuyPnl()
    {
        BuyPnl.SetActive(true);
    }

    public void BuyLater()
    {
        // Hides the buy panel and leaves buyy showing so the purchase can be retried.
        BuyPnl.SetActive(false);
        buyy.SetActive(true);
    }
    #endregion
}
