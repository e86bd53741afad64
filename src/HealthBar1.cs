/*
 * Eases a UI image's fill toward this object's StatusC health as a fraction of max health.
 */
using UnityEngine;
using ControlFreak2;

public class HealthBar1 : MonoBehaviour {

	public UnityEngine.UI.Image _healthSlider;
	
	private int _currentHealth;
	
	private float _maxHealth;

	void Start ()
    {
		_maxHealth = GetComponent<StatusC>().maxHealth;
	}
	
	void Update ()
    {
		_currentHealth = GetComponent<StatusC>().health;
		// Float division: health 100 of max 200 targets 0.5.
		_healthSlider.fillAmount = Mathf.Lerp (_healthSlider.fillAmount, _currentHealth / _maxHealth, 1.5f * Time.fixedDeltaTime); 

	}
}
