/*
 * Plays all in-game sound through one shared instance that other scripts reach via the static
 * Instance. Most effects are one-shots on a single shared source, the charger and cable loops run
 * on their own sources, and music has a separate source. Charge voices and insulator voices share
 * two busy flags, so only one voice of either kind can start per two seconds. Charge voices also
 * keep a randomized cooldown timestamp, and the angry insulator line is held back for the first
 * three seconds after Awake.
 */
using UnityEngine;
using System.Collections;

public class AudioManagerIngame : MonoBehaviour
{
	public AudioSource 	m_audioSource;
	public AudioSource 	m_audioSourceLooping_Charger;
	public AudioSource 	m_audioSourceLooping_Cable;
	public AudioSource 	m_musicSource;

	public AudioClip 	m_chargeExplode;
	public AudioClip 	m_batteryDie;
	public AudioClip 	m_batteryRevive;
	public AudioClip 	m_batteryTap;
	public AudioClip 	m_batteryChargerLooping;

	public AudioClip 	m_insualtorKill;
	public AudioClip 	m_insualtorSurprise;
	public AudioClip 	m_insualtorAngry;
	public AudioClip 	m_insulatorLaugh;
	public AudioClip 	m_cableBreak;
	
	public AudioClip 	m_conductorTeleport;
	public AudioClip 	m_semiconductorSuction;

	public AudioClip 	m_collectableStar;
	public AudioClip 	m_collectableCoin;
	public AudioClip 	m_collectableMemento;
	public AudioClip 	m_collectableVoltage;
	public AudioClip 	m_collectableStarEntry;

	public AudioClip 	m_gameWon;
	public AudioClip 	m_winTrophy;

	public AudioClip 	m_balloonBurst;

	public AudioClip 	m_nodeDisconnect;
	public AudioClip 	m_loneChargeAttract;
	public AudioClip 	m_loneChargeRepel;

	public AudioClip 	m_coinReward;
	public AudioClip 	m_cageOpen;

	public AudioClip 	m_levelEntry;
	public AudioClip 	m_btnClick;
	public AudioClip 	m_curtainSlide;
	public AudioClip 	m_psychoMovement;
	public AudioClip 	m_timeUp;
	public AudioClip 	m_timerTick;

	const int			TOTAL_MALE_CHARGE_VOICE 		= 3;
	const int			TOTAL_FEMALE_CHARGE_VOICE 		= 3;
	
	
	public AudioClip[]	m_maleChargeVoice 	= new AudioClip[TOTAL_MALE_CHARGE_VOICE];
	public AudioClip[]	m_femaleChargeVoice = new AudioClip[TOTAL_FEMALE_CHARGE_VOICE];
	
	/// <summary>
	/// Earliest Time.time at which another charge voice may start; reset to 4 to 6 seconds ahead
	/// after each voice.
	/// </summary>
	float 				m_nextChargeVoiceStamp;
	/// <summary>
	/// Time of Awake, used to mute the angry insulator line during the first three seconds.
	/// </summary>
	float 				m_startTimestamp;

	/// <summary>
	/// Set while an insulator voice is in its two-second window; charge voices also check it, so
	/// the two kinds never overlap.
	/// </summary>
	bool				m_insulatorVoicePlaying;
	bool				m_chargeVoicePlaying;
	
	
	/// <summary>
	/// Set in Awake, so whichever instance wakes last becomes the one every caller reaches.
	/// </summary>
	public static AudioManagerIngame Instance {get; private set;}
	
	private void Awake()
	{
		Instance 		= this;

		m_nextChargeVoiceStamp		= Time.time;
		m_startTimestamp			= Time.time;
	}

	/// <summary>
	/// Deactivates the loop sources' GameObjects rather than calling Stop, so both loops go silent
	/// together.
	/// </summary>
	public void StopLoopingAudioSources()
	{
		m_audioSourceLooping_Charger.gameObject.SetActive(false);
		m_audioSourceLooping_Cable.gameObject.SetActive(false);
	}
	
	public void PlayMusic() {
		m_musicSource.Play();
	}

	/// <summary>
	/// Must be run with StartCoroutine. Starts from volume 1.0 whatever the current volume is and
	/// drops 1.4 per second, so it reaches silence after about 0.71 seconds. Clamping to exactly
	/// 0.0 is what lets the != test end the loop.
	/// </summary>
	public IEnumerator FadeOutMusic() {
		float vol = 1.0f;
		
		while ( vol != 0.0f )
		{
			vol -= Time.deltaTime * 1.4f;
			if ( vol <= 0.0f )
				vol = 0.0f;
			
			m_musicSource.volume 	= vol;
			
			yield return null;
		}		
	}	
	
	/// <summary>
	/// A status of 0 disables the effect source and both loop sources; any other value enables
	/// them.
	/// </summary>
	public void SetSfxPlayerStatus(int status) 
	{
		if ( status == 0 ) {
			m_audioSource.gameObject.SetActive(false);
			m_audioSourceLooping_Charger.gameObject.SetActive(false);
			m_audioSourceLooping_Cable.gameObject.SetActive(false);
		}
		else {
			m_audioSource.gameObject.SetActive(true);
			m_audioSourceLooping_Charger.gameObject.SetActive(true);
			m_audioSourceLooping_Cable.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// A status of 0 disables the music source's GameObject; any other value enables it.
	/// </summary>
	public void SetMusicPlayerStatus(int status) 
	{
		if ( status == 0 )
			m_musicSource.gameObject.SetActive(false);
		else
			m_musicSource.gameObject.SetActive(true); 
	}

	/// <summary>
	/// Called by name through Invoke two seconds after a charge voice starts, so renaming it
	/// silently breaks the unlock.
	/// </summary>
	void EnableChargeVoice()
	{
		m_chargeVoicePlaying 	= false;
	}
	
	/// <summary>
	/// Dropped if the cooldown has not expired or either voice flag is set. POSITIVE picks one of
	/// the three male clips and any other value one of the three female clips, since the integer
	/// Random.Range excludes its upper bound and yields 0 to 2.
	/// </summary>
	public void PlayChargeVoice(int chargeColor) {
		
		if ( Time.time < m_nextChargeVoiceStamp ) 
			return;
		
		if ( m_insulatorVoicePlaying || m_chargeVoicePlaying )
			return;
		
		int		i = 0;
		
		if ( (int)Game.ColorCharge.POSITIVE == chargeColor ) {
			i = Random.Range(0, TOTAL_MALE_CHARGE_VOICE);
			m_audioSource.PlayOneShot(m_maleChargeVoice[i]);
		}
		else {
			i = Random.Range(0, TOTAL_FEMALE_CHARGE_VOICE);
			m_audioSource.PlayOneShot(m_femaleChargeVoice[i]);
		}
		
		// For example, a voice at Time.time 10 allows the next between 14 and 16 seconds, while
		// the busy flag clears at 12.
		m_nextChargeVoiceStamp 	= Time.time + Random.Range(4.0f, 6.0f);

		m_chargeVoicePlaying 	= true;

		Invoke("EnableChargeVoice", 2.0f);
	}
	
	/// <summary>
	/// Waits the given delay in seconds and then plays the explosion; callers must start it as a
	/// coroutine.
	/// </summary>
	public IEnumerator PlayChargeExplode(float delay) {
		
		yield return new WaitForSeconds(delay);
		
		m_audioSource.PlayOneShot(m_chargeExplode);
	}
	
	public void PlayBtnClick() {
		m_audioSource.PlayOneShot(m_btnClick);
	}
	
	public void PlayBatteryDie() {
		m_audioSource.PlayOneShot(m_batteryDie);
	}
	
	public void PlayBatteryRevive() {
		m_audioSource.PlayOneShot(m_batteryRevive);
	}
	
	public void PlayBatteryTap() {
		m_audioSource.PlayOneShot(m_batteryTap);
	}
	
	/// <summary>
	/// Invoked by name two seconds after an insulator voice starts; it clears the lock that both
	/// voice kinds check.
	/// </summary>
	void EnableInsulatorVoice() 
	{
		m_insulatorVoicePlaying = false;
	}
	
	/// <summary>
	/// Plays unconditionally, ignoring the voice locks and without setting them.
	/// </summary>
	public void PlayInsulatorKill() {
		m_audioSource.PlayOneShot(m_insualtorKill);
	}
	
	public void PlayInsulatorSurprise() {
		
		if ( m_insulatorVoicePlaying || m_chargeVoicePlaying )
			return;
		
		m_audioSource.PlayOneShot(m_insualtorSurprise);
		
		m_insulatorVoicePlaying 	= true;

		Invoke("EnableInsulatorVoice", 2.0f);
	}

	/// <summary>
	/// Besides the shared voice lock, it stays silent until three seconds after Awake; when it does
	/// play, it takes the lock for two seconds.
	/// </summary>
	public void PlayInsulatorAngry() 
	{
		if ( m_insulatorVoicePlaying || m_chargeVoicePlaying )
			return;

		if ( Time.time < (m_startTimestamp+3.0f) )
			return;

		m_audioSource.PlayOneShot(m_insualtorAngry);
		
		m_insulatorVoicePlaying = 	true;

		Invoke("EnableInsulatorVoice", 2.0f);
	}
	
	public void PlayInsulatorLaugh() {
		m_audioSource.PlayOneShot(m_insulatorLaugh);
	}
	
	/// <summary>
	/// Schedules PlayInsulatorLaugh by its method name after delay seconds; that sound also ignores
	/// the voice locks.
	/// </summary>
	public void PlayInsulatorLaughDelayed(float delay) {
		Invoke("PlayInsulatorLaugh", delay);
	}	
	
	public void PlayCableBreak() {
		m_audioSource.PlayOneShot(m_cableBreak);
	}
	
	public void PlayConductorTeleport() {
		m_audioSource.PlayOneShot(m_conductorTeleport);
	}
	
	public void PlaySemiconductorSuction() {
		m_audioSource.PlayOneShot(m_semiconductorSuction);
	}
	
	/// <summary>
	/// Codes 1 to 4 select star, coin, memento and voltage; any other value plays nothing.
	/// </summary>
	public void PlayCollectable(int type) {
		
		switch( type ) {
			case 1: 
				m_audioSource.PlayOneShot(m_collectableStar);
				break;
			
			case 2: 
				m_audioSource.PlayOneShot(m_collectableCoin);
				break;
			
			case 3: 
				m_audioSource.PlayOneShot(m_collectableMemento);
				break;
			
			case 4: 
				m_audioSource.PlayOneShot(m_collectableVoltage);
				break;			
		}
	}
	
	public void PlayStarEntry() {
		m_audioSource.PlayOneShot(m_collectableStarEntry);
	}
	
	/// <summary>
	/// Play and Stop act on the dedicated loop source, so these calls do not cut short one-shots on
	/// the shared source.
	/// </summary>
	public void PlayChargerLooping() {
		m_audioSourceLooping_Charger.Play();
	}
	
	public void StopChargerLooping() {
		m_audioSourceLooping_Charger.Stop();
	}	
	
	public void PlayCableLooping() {
		m_audioSourceLooping_Cable.Play();
	}
	
	public void StopCableLooping() {
		m_audioSourceLooping_Cable.Stop();
	}
	
	public void PlayGameWon() {
		m_audioSource.PlayOneShot(m_gameWon);
	}
	
	public void PlayNodeDisconnect() {
		m_audioSource.PlayOneShot(m_nodeDisconnect);
	}
	
	public void PlayLoneChargeAttract() {
		m_audioSource.PlayOneShot(m_loneChargeAttract);
	}
	
	public void PlayLoneChargeRepel() {
		m_audioSource.PlayOneShot(m_loneChargeRepel);
	}
	
	public void PlayCoinReward() {
		m_audioSource.PlayOneShot(m_coinReward);
	}
	
	public void PlayCageOpen() {
		m_audioSource.PlayOneShot(m_cageOpen);
	}
	
	public void PlayLevelEntry() {
		m_audioSource.PlayOneShot(m_levelEntry);
	}

	public void PlayTrophyWin() {
		m_audioSource.PlayOneShot(m_winTrophy);
	}

	public void PlayCurtainSlide() {
		m_audioSource.PlayOneShot(m_curtainSlide);
	}

	public void PlayPsychoMovement() {
		m_audioSource.PlayOneShot(m_psychoMovement);
	}
	
	public void PlayTimerTick() {
		m_audioSource.PlayOneShot(m_timerTick);
	}
	
	public void PlayTimeUp() {
		m_audioSource.PlayOneShot(m_timeUp);
	}
	
}
