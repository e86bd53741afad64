// Replacement of the combat kit the game is built on (health, attacks, the player's animations):
// only what the game's scripts read and call. Fighting itself is given from the start program with `set`.
using UnityEngine;
using UnityEngine.UI;

public class StatusC : MonoBehaviour
{
	public int health = 100;
	public int maxHealth = 100;
	public bool immortal;
}

public class AttackTriggerC : MonoBehaviour
{
	public Button specialAtk;
	public Button CallHelp;
}

public class PlayerMecanimAnimationC : MonoBehaviour
{
	/// <summary>Plays the named state on this object's Animator.</summary>
	public void PlayAnim (string anim)
	{
		GetComponent<Animator> ().Play (anim);
	}
}
