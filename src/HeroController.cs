/*
 * Drives a hero unit: its health, death and timed revival, automatic attacks on ground enemies in
 * range, and left/right facing. Update handles revival first, then firing on the first in-range
 * enemy once the fire-rate timer allows, then facing from the hero's movement. Hit lowers health
 * and starts the death timer that Update later checks. Shoot and InstantShoot deal damage either
 * by spawning a projectile or by hitting the target directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HeroController : MonoBehaviour {
	private const string WALK 		= "Walk";
	private const string ATTACK 	= "Attack";
	private const string IDLE 		= "Idle";

	public  static HeroController instance;
	public static HeroController pvpinstance;
	public 	int id;
	[HideInInspector]
	public 	float health;
	public 	float maxHealth;
	public 	float damage;
	public 	float fireRate;
	public 	float range;
	public 	float speed;
	/// <summary>
	/// Seconds from death to automatic revival.
	/// </summary>
	public 	float revive = 8.0f;

	public 	Animator 	shootAnimator;
	public 	GameObject 	projectile;
	public 	GameObject 	skill;
	public 	Vector3  	ammoPoint;
	public 	Transform 	healthBar;
	public 	Image    	healthBar2;
	[HideInInspector]
	public 	bool 		useSkill;


	/// <summary>
	/// Damage multiplier used by Hit. It is 1 for full damage, and 0.5 halves incoming damage.
	/// </summary>
	[HideInInspector]
	public 	float 		armor;
	[HideInInspector]
	public 	bool 		isDead;
	public  bool        isPVP;
	public  bool        isAbility;
	[HideInInspector]
	public 	bool 		isSkip;
	/// <summary>
	/// Tracks the animation playing now, so Move and Idle do not restart a clip that is already
	/// running.
	/// </summary>
	private string 		currentAnimation;
	private float 		deadTimer;
	private float 		attackTimer;
	private Vector3 	previousPosition;
	private void Awake()
	{
		// PVP heroes in an online game and ability copies do not claim the static instance. Every
		// hero still starts at full health with the agent speed set.
		if (isPVP && WorldController.isOnline) {

		}
	else if(!isAbility)
		instance = this;
		health = maxHealth;
		armor  = 1f;
		GetComponent<PolyNavAgent> ().maxSpeed = speed;
	}
	/// <summary>
	/// Network RPC that only logs and does not move the hero.
	/// </summary>
	[PunRPC]
	void UpdateHeroMove (Vector3 position, PhotonMessageInfo info)
	{
		Debug.Log ("Update Hero Move Called From HeroController");
	}
	/// <summary>
	/// Network RPC that sets the hero's position directly.
	/// </summary>
	[PunRPC]
	void ResetPosition (Vector3 pos)
	{
		transform.position = pos;
	}

	private void Update()
	{
		if (UIPause.isPause) return;
		// Revives once the time set by Hit has passed. Scale 1 makes the hidden hero visible
		// again.
		if (Time.timeSinceLevelLoad >= deadTimer && isDead)
		{
			isDead = false;
			currentAnimation = IDLE;
			health = maxHealth;
			transform.localScale = Vector3.one;
			// The bar width is the health fraction times 16. For example, 50 of 200 health gives
			// 4. Heroes tagged heropvp2 skip the UI fill image.
			healthBar.localScale = Vector3.right * (health / maxHealth * 16) + Vector3.up * 1.5f;
			if(gameObject.tag!="heropvp2")
			healthBar2.fillAmount=health/maxHealth;
		}
		if (isDead)
			return;
		// InRange starts a shot as a side effect. The first enemy in range takes the shot, the
		// timer is pushed fireRate seconds ahead, and the frame ends before the facing update.
		if (Time.timeSinceLevelLoad >= attackTimer)
		{
			foreach (var target in Enemy.enemies)
			{
				if (!InRange(target))
					continue;
				attackTimer = Time.timeSinceLevelLoad + fireRate;
				return;
			}
		}
	
		// Flips to face left when the hero moved left since the last frame. The facing stays the
		// same when x did not change.
		if (previousPosition.x - transform.position.x > 0)
			transform.localScale = new Vector3(-1f, 1f, 1f);
		else if (previousPosition.x - transform.position.x < 0)
			transform.localScale = new Vector3(1f, 1f, 1f);
		previousPosition = transform.position;
	}
	/// <summary>
	/// Revives the hero at once, with the same resets as the timed revival in Update.
	/// </summary>
	public void RetreiveHero()
	{
		isDead = false;
		currentAnimation = IDLE;
		health = maxHealth;
		transform.localScale = Vector3.one;
		healthBar.localScale = Vector3.right * (health / maxHealth * 16) + Vector3.up * 1.5f;
		if(gameObject.tag!="heropvp2")
		healthBar2.fillAmount=health/maxHealth;

	}
	public void RotateToTarget(Enemy target)
	{
		if (target.transform.position.x > transform.position.x)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Air enemies are never in range. When a ground target is close enough, this also turns the
	/// hero toward it and starts Shoot, so callers trigger an attack by calling it.
	/// </summary>
	public bool InRange(Enemy target)
	{
		if (target.isAir)
			return false;
		if (Vector3.Distance(target.transform.position, transform.position) > range)
			return false;

		RotateToTarget(target);
		StartCoroutine (Shoot (target));
		return true;
	}
	public void Move()
	{
		// While walking, the animator speed equals the hero's speed, so faster heroes animate
		// faster. Idle sets it back to 1.
		if(currentAnimation != WALK)
		{
			shootAnimator.Play(WALK);
		}
		currentAnimation = WALK;
		shootAnimator.speed = speed;
	}
	public void Idle()
	{
		if(currentAnimation != IDLE)
		{
			shootAnimator.Play(IDLE);
		}
		currentAnimation = IDLE;
		shootAnimator.speed = 1;
	}
	public IEnumerator Shoot(Enemy target)
	{
		// No attack is made while the hero is being moved by click.
		if (ClickToMove.isHeroMove) yield break;
		shootAnimator.Play(ATTACK);
		currentAnimation = ATTACK;
		shootAnimator.speed = 1f;
		// Damage lands 0.5 seconds after the attack animation starts. The target may be destroyed
		// by then, so it is checked for null.
		yield return new WaitForSeconds(0.5f);
		if (target != null)
		{
			if (projectile != null)
			{
				Ammo ammo = Instantiate(projectile).GetComponent<Ammo>();
				// The projectile is first parented to the hero so ammoPoint acts as a local
				// offset. It is then moved to the hero's parent, keeping its world placement, so
				// later hero movement does not carry it along.
				ammo.transform.SetParent(transform);
				ammo.transform.localPosition = ammoPoint;
				ammo.target = target;
				ammo.damage = damage;
				ammo.transform.localScale = Vector3.one * 0.15f;
				ammo.transform.SetParent(transform.parent);
			}
			else
			{
				// A hero without a projectile hits the target directly.
				target.Hit(damage);
			}
		}
	}
	/// <summary>
	/// Same as Shoot, but with no delay and no check for click movement.
	/// </summary>
	public void InstantShoot(Enemy target)
	{
		shootAnimator.Play(ATTACK);
		currentAnimation = ATTACK;
		shootAnimator.speed = 1f;
			if (target != null)
			{
				if (projectile != null)
				{
					Ammo ammo = Instantiate(projectile).GetComponent<Ammo>();
					ammo.transform.SetParent(transform);
					ammo.transform.localPosition = ammoPoint;
					ammo.target = target;
					ammo.damage = damage;
					ammo.transform.localScale = Vector3.one * 0.15f;
					ammo.transform.SetParent(transform.parent);
				} else
				{
					target.Hit(damage);
				}
			}
	}
	/// <summary>
	/// Damage is ignored entirely while the power attack is active.
	/// </summary>
	public void Hit(float damage)
	{
		if (HeroAbilities.isPowerAttack) return;
		// For example, 100 health hit for 30 with armor 0.5 leaves 85. The result is clamped to
		// the range 0 to maxHealth.
		health = Mathf.Clamp(health - damage * armor, 0, maxHealth);
		if (health <= 0)
		{
			isDead = true;
			transform.localScale = Vector3.zero;
			deadTimer = Time.timeSinceLevelLoad + revive;
			healthBar.localScale = Vector3.zero;
			if(gameObject.tag!="heropvp2")
			healthBar2.fillAmount=0f;
			// Ability copies are destroyed instead of waiting for revival.
			if(isAbility){
				Destroy(this.gameObject);
			}
			return;
		}
		healthBar.localScale = Vector3.right * (health / maxHealth * 16) + Vector3.up * 1.5f;
		if(gameObject.tag!="heropvp2")
		healthBar2.fillAmount=health/maxHealth;
	}
}
