/*
 * Controls one battery on the board: its volt count, the lit volt slots, its animations and its
 * charge or discharge effects. SetParams gives it its grid values and volts. SpawnBattery fades
 * the sprite in, then CreateVolts fills m_listVolts with all six slot objects. UpdateVolts and
 * RechargeBattery both index that list, so they depend on CreateVolts having run. A volt count of
 * 0 marks a dead battery and -1 a balloon, which has no volt display and cannot be charged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Battery : MonoBehaviour 
{
	const int							MAX_VOLTS 		= 6;

	/// <summary>
	/// Compared against Game.ColorCharge; NONE skips blinking, spawning and volt creation.
	/// </summary>
	public int 							m_color;
	public int							m_left;
	public int							m_right;
	public int							m_top;
	public int							m_bottom;
	public int							m_dir;
	/// <summary>
	/// Ranges from -1 (balloon) through 0 (dead) up to MAX_VOLTS; it also gives the number of lit
	/// slots in m_listVolts.
	/// </summary>
	public int							m_volts;
	public class BatteryParams
	{
		public float					angle;
		public int						left, right;
		public int						top, bottom;
		public int						dir;
		public int						volts;
		
		public BatteryParams(float angle, 
		                     int left, int right,
		                     int top, int bottom, 
		                     int dir, 
		                     int volts)
		{
			this.angle		= angle;
			
			this.left		= left;
			this.right		= right;
			this.top		= top;
			this.bottom		= bottom;
			this.dir		= dir;
			
			this.volts		= volts;
		}
	}
	
	public bool							m_batteryCharging;
	public GameObject					m_startFX_GO;
	public GameObject					m_voltsGO;
	public GameObject					m_glowFX_GO;
	
	/// <summary>
	/// Guards against a second recharge coroutine starting while one is still filling slots.
	/// </summary>
	bool								m_charging;
	
	List<GameObject>					m_listVolts = new List<GameObject>();
	
	Animator							m_anim;
	
	/// <summary>
	/// Skipped when Start has not yet found the Animator, when the color is NONE, or while base
	/// layer 0 is mid-transition, so a blink never cuts into another animation.
	/// </summary>
	public void TryBlink() {
		
		if ( null == m_anim || Game.ColorCharge.NONE == (Game.ColorCharge)m_color )
			return;
			
		if ( m_anim.IsInTransition(0) )
			return;

		m_anim.SetTrigger("blink");		
	}

	public void TryAnimDead()
	{
		if ( null == m_anim )
			return;

		m_anim.SetTrigger("death");
	}

	public void TryAnimIdle()
	{
		if ( null == m_anim )
			return;

		m_anim.SetTrigger("idle");
	}	
	
	/// <summary>
	/// Rotate is relative, so the angle is added to whatever rotation the object already has.
	/// </summary>
	public void SetParams(BatteryParams param)
	{
		m_left		= param.left;
		m_right		= param.right;
		m_top		= param.top;
		m_bottom	= param.bottom;
		m_dir		= param.dir;
		m_volts		= param.volts;
		float angle = param.angle;
		transform.Rotate(0, 0, angle);
		
		// dead battery
		if ( 0 == m_volts ) {
			gameObject.renderer.material.SetColor("_Color", Color.grey);
		}		
	}
	
	// Use this for initialization
	void Start () 
	{
		m_anim = GetComponentInChildren<Animator>();
	}

	/// <summary>
	/// Clears the slot list and destroys the volt display at once, then destroys the battery itself
	/// one frame later; callers must start it as a coroutine.
	/// </summary>
	public IEnumerator FadeOutBattery() 
	{

		// remove the volts
		if ( null != m_listVolts )
			m_listVolts.Clear();
		
		Destroy(m_voltsGO);			
		
		yield return null;
		
		Destroy(gameObject);
	}

	public void DestroyBattery() {
		
		Destroy(gameObject);
	}

	private IEnumerator FlashBattery() 
	{		
		m_anim.SetTrigger("click");
		
		yield return new WaitForSeconds(0.2f);
	}	
	
	
	/// <summary>
	/// Runs when volts reach zero: it plays the die sound, triggers the death animation and spawns
	/// a discharge effect that is removed after two seconds, rotated 90 degrees when m_dir is 1.
	/// The tutorial hand appears only while the charged-once flag, set at the end of
	/// RechargeBattery, is still 0 and the game is not in hints mode.
	/// </summary>
	void FlashBatteryDead()
	{
		AudioManagerIngame.Instance.PlayBatteryDie();
		
		TryAnimDead();
		
		GameObject		fx_dischargeGO = (GameObject)Instantiate(Resources.Load("BatteryDischargeFx"), transform.position, Quaternion.identity);
		if ( 1 == m_dir )
			fx_dischargeGO.transform.Rotate(0, 0, 90.0f);
		Destroy(fx_dischargeGO, 2.0f);

		// only say this the first time in the whole game
		if ( PlayerPrefs.GetInt(GameProgress.KEY_BATTERY_CHARGED_ONCE) == 0 ) {
			GameObject	game_GO = GameObject.Find("Game");
			Game		gameScript = game_GO.GetComponent<Game>();

			if ( false == gameScript.m_hintsMode ) 
				StartCoroutine(gameScript.m_tutorialManager.AnimateHandToCharger(gameObject));
		}
	}
	
	public void FlashBatteryMain() 
	{
		StartCoroutine("FlashBattery");
	}
	
	/// <summary>
	/// Always hides the top lit slot (index m_volts-1) before adding delta, which matches a delta
	/// of -1. For example, 3 volts hides slot 3 and leaves 2. Reaching 0 triggers the dead effects;
	/// calls made while at 0 or -1 do nothing.
	/// </summary>
	public void UpdateVolts(int delta)
	{
		if ( m_volts <= 0 )
			return;

		m_listVolts[m_volts-1].SetActive(false);
		
		m_volts	+= delta;
		
		if ( 0 == m_volts ) {
			FlashBatteryDead();
		}
	}	
	
	/// <summary>
	/// A balloon (-1) only loses its volt display. A dead battery (0) lists all six slots unlit so
	/// that RechargeBattery can light them. Otherwise, after a one-second wait, slots 1 to 6 are
	/// listed one every 0.05 seconds and the first m_volts of them are lit, with m_batteryCharging
	/// set during this build-up.
	/// </summary>
	IEnumerator CreateVolts()
	{
		if ( Game.ColorCharge.NONE == (Game.ColorCharge)m_color )
			yield break;
		
		if ( 0 == m_volts ) {
			
			// The six unlit slots are listed, so RechargeBattery can light them.
			m_voltsGO.SetActive(true);
			for (int i=1; i<=MAX_VOLTS; ++i )
				m_listVolts.Add(m_voltsGO.transform.Find(i.ToString()).gameObject);
			
			FlashBatteryDead();
		}
		// Balloon
		else if ( -1 == m_volts ) {
			Destroy(m_voltsGO);
			yield break;
		}
		else {
			m_batteryCharging = true;
			
			yield return new WaitForSeconds(1.0f);
			
			m_voltsGO.SetActive(true);
			
			GameObject	voltsGO = null;
			// activate each volt texture
			for (int i=1; i<=MAX_VOLTS; ++i ) {
				voltsGO = m_voltsGO.transform.Find(i.ToString()).gameObject;
				if ( i <= m_volts ) 
					voltsGO.SetActive(true);
				m_listVolts.Add(voltsGO);
				
				yield return new WaitForSeconds(0.05f);
			}
			
			m_batteryCharging = false;
		}
	}
	
	/// <summary>
	/// A dir of 2 sets the start effect's particles to a 90-degree start rotation, and any other
	/// dir sets the glow effect's particles instead. The sprite fade-in follows.
	/// </summary>
	public void SpawnBattery() 
	{
		if ( Game.ColorCharge.NONE == (Game.ColorCharge)m_color )
			return;
		
		ParticleSystem	ps = null;
		if ( 2 == m_dir ) {
			ps = m_startFX_GO.GetComponent<ParticleSystem>();
			ps.startRotation = Mathf.Deg2Rad * 90.0f;
		}
		else {
			ps = m_glowFX_GO.GetComponent<ParticleSystem>();
			ps.startRotation = Mathf.Deg2Rad * 90.0f;
		}
		
		StartCoroutine(FadeInCutoutBattery());
	}
	
	/// <summary>
	/// Cutoff falls from 1.0 to 0.6 at 0.45 per second, about 0.89 seconds, and clamps to exactly
	/// 0.6 so the != loop ends. The sprite is then hidden, the animated body plays show_quick, and
	/// the start effect is removed after three seconds.
	/// </summary>
	IEnumerator FadeInCutoutBattery() 
	{
		SpriteRenderer	renderer 	=	gameObject.GetComponent<SpriteRenderer>();
		renderer.enabled 			= 	true;

		Material	matCutout 		= 	renderer.material;
		float		cutOff 			= 	1.0f;
		float		min 			= 	0.6f;
		while ( cutOff!=min ) {
			matCutout.SetFloat("_Cutoff", cutOff);
			cutOff -= Time.deltaTime * 0.45f;

			if ( cutOff < min )
				cutOff = min;
			yield return null;	
		}
		renderer.enabled			= false;
		
		m_anim.SetTrigger("show_quick");
		m_startFX_GO.SetActive(true);
		
		Invoke("DestroyStartFX", 3.0f);

		// In the scene named editor no volts or glow are created, so m_listVolts stays empty
		// there.
		if ( Application.loadedLevelName!= "editor" ) {
			StartCoroutine(CreateVolts());
			
			m_glowFX_GO.SetActive(true);
		}
		
	}
	
	void DestroyStartFX() 
	{
		Destroy(m_startFX_GO);
	}

	/// <summary>
	/// Returns true only when it starts a recharge; balloons, full batteries and ones already
	/// charging return false.
	/// </summary>
	public bool TryChargingBattery()
	{
		if ( m_volts == -1 )
			return false;

		if ( m_volts < MAX_VOLTS && !m_charging ) {
			
			StartCoroutine(RechargeBattery());
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Lights slots from index m_volts up to 5, one every 0.05 seconds; for example, 4 volts lights
	/// indices 4 and 5 and ends at 6. A battery revived from 0 goes back to its idle animation.
	/// Finishing also records in PlayerPrefs that a battery has been charged once.
	/// </summary>
	IEnumerator RechargeBattery()
	{
		m_charging = true;
		
		AudioManagerIngame.Instance.PlayBatteryRevive();
		
		bool	bRechargedFromDeath = (m_volts == 0);
		
		// i don't need pooling here, not much objects
		while ( m_volts < MAX_VOLTS ) {
			
			m_listVolts[m_volts].SetActive(true);

			m_volts++;

			yield return new WaitForSeconds(0.05f);
		}
		
		m_charging = false;
		
		if ( bRechargedFromDeath )
			TryAnimIdle();
		
		PlayerPrefs.SetInt(GameProgress.KEY_BATTERY_CHARGED_ONCE, 1);
	}
	
}
