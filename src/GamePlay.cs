/*
 * Handles the player's eating, carrying and dropping of carcasses through trigger contacts and
 * their on-screen buttons. Holding E in a DeathBody trigger fills the eat bar until the carcass is
 * eaten for health and score. In some player and quest combinations P picks the carcass up
 * instead, and F inside the home trigger drops it. Update hides the eat controls once the carcass
 * is gone, shows the home from quest 7 on, and runs the failure sequence while the static
 * mateIsDead flag is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ControlFreak2;

public class GamePlay : MonoBehaviour {

	/// <summary>
	/// Found in Start; Update and the trigger handlers read its quest and player numbers.
	/// </summary>
	private QuestManager questManager;
	public GameObject FoodInMouth;
	public GameObject FoodAtHome;
	/// <summary>
	/// Replaced in Start by the object tagged home, which must be active then to be found.
	/// </summary>
	public GameObject Home;
	public GameObject mapPnl;
	public AnimationClip EatAnimation;
	private GameObject mainModel ;		
	public static bool isCompleted;
	private StatusC status;
	private int i;
	public Image eatBar;
	public GameObject eat;
	public GameObject pickBtn;
	public GameObject dropBtn;
	public GameObject eatbarPanel;
	/// <summary>
	/// While this is null, including once its object is destroyed, Update hides the eat buttons and
	/// bar.
	/// </summary>
	public static GameObject checkDead;
	public static bool mateIsDead = false;
	public bool temp2;
    public static bool triger;
    public bool triger2;
    public bool eating = false;
    /// <summary>
    /// True from pickup until drop; it enables dropping at home and, for player 2, keeps the pick
    /// button hidden.
    /// </summary>
    public bool picked = false;
    /// <summary>
    /// Static, so shared by every instance and not cleared by Start.
    /// </summary>
    public static int EatCount = 0;
    public static int DropCount = 0;
    public static bool temp;

    // Use this for initialization
    void Start(){
		questManager = FindObjectOfType(typeof(QuestManager)) as QuestManager;
		mateIsDead = false;
		// Restores normal speed after onFail left time frozen at 0.
		Time.timeScale=1f;
		mapPnl.SetActive(true);
		mainModel = gameObject;
		status = FindObjectOfType(typeof(StatusC)) as StatusC;			
		Home = GameObject.FindGameObjectWithTag ("home");
	}
	// Update is called once per frame
	void Update (){
        if (mateIsDead)
        {
            StartCoroutine(onFail());
    		mapPnl.SetActive(false);
    		questManager.pasuseBtn.interactable=false;
    		Screen.lockCursor = false;
    		shutPanals();
    	}

		if(eatBar.fillAmount >= 1f)
        {
    		eatbarPanel.SetActive(false);
    		pickBtn.SetActive(false);	
    		eat.SetActive(false);
    		mainModel.GetComponent<Animator>().SetBool("isEating", false);
        }

		if(checkDead == null) 
        {
    		eat.SetActive(false);
    		eatbarPanel.SetActive(false);
    		pickBtn.SetActive(false);	
    		mainModel.GetComponent<Animator>().SetBool("isEating", false);
    	}
		if(questManager.currentQuest >= 7)
        {
			Home.SetActive (true);
		}else
        {
			Home.SetActive (false);
		}
	}


	void OnTriggerStay (Collider other)
    {

		if(CF2Input.GetKey(KeyCode.E) && other.gameObject.tag == "DeathBody")
        {
            eatbarPanel.SetActive(true);
            eating = true;
            // Fills at 0.5 per second of physics time, so about 1.8 seconds of holding E passes
            // 0.9.
            eatBar.fillAmount += .5f * Time.deltaTime;
            mainModel.GetComponent<PlayerMecanimAnimationC>().PlayAnim(EatAnimation.name);

            if (eatBar.fillAmount > .9f)
            {
                EatCount = EatCount + 1;
                Destroy(other.gameObject);
                // A meal gives 20 health, plus 25 more while health is at most 199, capped at 200.
                status.health = Mathf.Min(status.health + 20, 200);

                QuestManager.currentScore = QuestManager.currentScore + 50;
                // Example: health 170 becomes 190, then 215, capped to 200.
                if (status.health <= 199)
                {
                    status.health = status.health + 25;
                    if (status.health > 200)
                    {
                        status.health = 200;
                    }
                }
                eatBar.fillAmount = 0;
            
            } 
        }
        else
        {
    		   eatbarPanel.SetActive(false);
        }

		if(other.gameObject.tag == "DeathBody")
        {
			eat.SetActive(true);
			// Carrying is offered only to player 0 on quest 8, player 1 on quest 10, or player 2
			// on quest 11 before picking up.
			if(
                (questManager.currentPlayer == 0 && questManager.currentQuest == 8) || 
                (questManager.currentPlayer==1 && questManager.currentQuest==10) || (questManager.currentPlayer==2 && questManager.currentQuest==11 && !picked) 
                )
            {
				pickBtn.SetActive(true);
			}
        }
        else
        {
			 eat.SetActive(false);
			 pickBtn.SetActive(false);	
		}

        // P only picks up what the pick button is shown for: a carcass in the carry quest.
        if (CF2Input.GetKey(KeyCode.P) && pickBtn.activeSelf)
        {
            mainModel.GetComponent<PlayerMecanimAnimationC>().PlayAnim(EatAnimation.name);
            FoodInMouth.SetActive(true);
            eat.SetActive(false);
            pickBtn.SetActive(false);
            eatbarPanel.SetActive(false);
            Destroy(other.gameObject, .5f);
            picked = true;
        }

		// Dropping is offered only while carrying; F spawns the food at the player and ends the
		// carry.
		if(other.gameObject.tag == "home" && picked)
        {
			pickBtn.SetActive(false);
			dropBtn.SetActive(true);
			if(CF2Input.GetKey(KeyCode.F))
            {
				 mainModel.GetComponent<PlayerMecanimAnimationC>().PlayAnim(EatAnimation.name);
				 picked = false;
				 Instantiate(FoodAtHome, transform.position, FoodInMouth.transform.rotation);
				 FoodInMouth.SetActive(false);
				 dropBtn.SetActive(false);
				 eat.SetActive(false);
                 DropCount = DropCount + 1;
                 QuestManager.currentScore = QuestManager.currentScore + 50;
			}
		}
	}

	/// <summary>
	/// Leaving a carcass hides all three buttons; leaving home hides only the drop button.
	/// </summary>
	void OnTriggerExit (Collider other)
    {

		if(other.gameObject.tag == "DeathBody")
        {
		   	eat.SetActive(false);
			pickBtn.SetActive(false);
			dropBtn.SetActive(false);
		}


        if(other.gameObject.tag == "home" && picked)
        {
			dropBtn.SetActive(false);
		}
	}

	/// <summary>
	/// After 2.5 seconds of game time, timeScale 0 pauses the game.
	/// </summary>
	public IEnumerator onFail() 
	{
		questManager.FailurePanel.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		Time.timeScale=0;	
	}

	public void shutPanals()
    {
		eat.SetActive(false);
		eatbarPanel.SetActive(false);
		pickBtn.SetActive(false);
		dropBtn.SetActive(false);
	}
}
