/*
 * Runs a missile-salvo ability behind a cooldown button. Start sizes the salvo from purchased
 * upgrades. Update drains the cooldown and re-enables Ability1 when it reaches zero.
 * shootAbilityMisille restarts the cooldown and starts the shoot coroutine, which shows
 * AbilityMouse, fires the salvo and hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AbilityMisille : MonoBehaviour {
	// Start is called before the first frame update

	[Header("Ability Stuff")]

	public Rigidbody2D projectile;
	public float projectileForce = 500;
	public float fireRate = 0.8f;
	private float nextFireTime = 0f;
	public Transform bulletSpawn;
	public GameObject misileLauncher;

	// Ammo counter related stuff
	private int maxAmmo = 3;
	private int currentAmmo;

	[Header("Ability UI Stuff")]

	public Button Ability1;
	private float AbilityCoolDown;
	public float AbilityCoolDownStart = 3;
	public Text coolDownTextDisplay;
	public Image abilityCoolDownImage;
	public GameObject AbilityMouse;
	public static ChequeoDeMejorasCompradas TechStatus;

	void Start() {

		AbilityCoolDown = AbilityCoolDownStart;

		Ability1.interactable = false; // Disables the button ... remove this if something exists in your GUI script already that handles this

		// The upgrade record is read once here, so the salvo size is fixed from now on. Base 3
		// becomes 5 with Misilesmk1, 6 with Misilesmk2 and 8 with both.
		TechStatus = ChequeoDeMejorasCompradas.Instance;
		if (TechStatus != null)
		{
			if (TechStatus.Misilesmk1 == 1)
			{
				maxAmmo += 2;
			}

			if (TechStatus.Misilesmk2 == 1)
			{
				maxAmmo += 3;
			}

		}
		else
		{
			Debug.Log("No esta levantando user data MISILES" + TechStatus );
		}

		currentAmmo = maxAmmo;
		Debug.Log(" MISILES Ammo  curr" + currentAmmo + " max" + maxAmmo);
    }

    void Update() {
		// The fill runs from 1 down to 0: with a start of 3 and 1.5 seconds left it is 0.5.
		abilityCoolDownImage.fillAmount = AbilityCoolDown / AbilityCoolDownStart;
		if (AbilityCoolDown > 0)
		{
			Ability1.interactable = false;
			coolDownTextDisplay.text = Mathf.Round(AbilityCoolDown).ToString();

			AbilityCoolDown -= Time.deltaTime;
		}

		// The decrement above can overshoot below zero in the same frame. This clamps it to 0,
		// enables the button and shows Ready at once.
		if (AbilityCoolDown < 0)
		{
			AbilityCoolDown = 0;
			Ability1.interactable = true;
			coolDownTextDisplay.text = "Ready";
		}

	}

	public void shootAbilityMisille()
	{
		AbilityCoolDown = AbilityCoolDownStart;
		StartCoroutine(shoot());


	}

	IEnumerator shoot()
	{
		AbilityMouse.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		// The loop counts maxAmmo, not currentAmmo. With base values AbilityMouse stays visible
		// for 0.5 + 3 × 0.8 + 1 = 3.9 seconds.
		for (int i = 0; i < maxAmmo; i++)
        {
			Rigidbody2D cloneRb = Instantiate(projectile, bulletSpawn.position, Quaternion.identity);
			cloneRb.AddForce(bulletSpawn.transform.right * projectileForce);
			yield return new WaitForSeconds(fireRate);
			nextFireTime = Time.time + fireRate;
			currentAmmo--;
		}
		
		yield return new WaitForSeconds(1f);
		AbilityMouse.SetActive(false);


	}
}
