/*
 * Plays menu sounds through the static Instance: music, button and popup effects and reward cues
 * on a shared one-shot source. The spin wheel sound uses its own source, so its volume can change
 * without touching other effects. Unlike the in-game manager, charge voices here have no cooldown
 * or lock, so every call plays a clip.
 */
using UnityEngine;
using System.Collections;

public class AudioManagerMenu : MonoBehaviour
{
	public AudioSource 	m_audioSource;
	/// <summary>
	/// Kept apart from m_audioSource so that SetSpinWheelVolume affects only the wheel sound.
	/// </summary>
	public AudioSource 	m_audioSourceSpinWheel;
	public AudioSource 	m_musicSource;
	
	public AudioClip 	m_btnClick;
	public AudioClip 	m_spinWheel;
	public AudioClip 	m_btnSpinClick;
	public AudioClip 	m_curtainSlide;
	public AudioClip 	m_popupWindow;
	
	public AudioClip 	m_collectableMemento;
	public AudioClip 	m_levelUnlock;
	public AudioClip 	m_locationUnlock;

	public AudioClip 	m_spinWheelCoin;
	public AudioClip 	m_spinWheelVoltage;
	public AudioClip 	m_spinWheelEntry;
	public AudioClip 	m_spinWheelNoReward;
	
	const int			TOTAL_MALE_CHARGE_VOICE 		= 3;
	const int			TOTAL_FEMALE_CHARGE_VOICE 		= 3;
	
	public AudioClip[]	m_maleChargeVoice 	= new AudioClip[TOTAL_MALE_CHARGE_VOICE];
	public AudioClip[]	m_femaleChargeVoice = new AudioClip[TOTAL_FEMALE_CHARGE_VOICE];
	
	public static AudioManagerMenu Instance {get; private set;}
	
	private void Awake()
	{
		// The last instance to wake becomes the one that every caller reaches.
		Instance 		= this;
	}
	
	/// <summary>
	/// POSITIVE picks one of the three male clips and any other value one of the three female
	/// clips, indices 0 to 2 because the integer Random.Range excludes its upper bound; there is no
	/// throttling.
	/// </summary>
	public void PlayChargeVoice(int chargeColor) {
		
		int		i = 0;
		
		if ( (int)Game.ColorCharge.POSITIVE == chargeColor ) {
			i = Random.Range(0, TOTAL_MALE_CHARGE_VOICE);
			m_audioSource.PlayOneShot(m_maleChargeVoice[i]);
		}
		else {
			i = Random.Range(0, TOTAL_FEMALE_CHARGE_VOICE);
			m_audioSource.PlayOneShot(m_femaleChargeVoice[i]);
		}
	}
	
	public void PlayMusic() {
		m_musicSource.Play();
	}

	/// <summary>
	/// Run with StartCoroutine. Volume falls from 1.0 at 1.0 per second, so the fade takes about
	/// one second; clamping to exactly 0.0 ends the loop.
	/// </summary>
	public IEnumerator FadeOutMusic() {
		float vol = 1.0f;
		
		while ( vol != 0.0f )
		{
			vol -= Time.deltaTime * 1.0f;
			if ( vol <= 0.0f )
				vol = 0.0f;
			
			m_musicSource.volume 	= vol;
			
			yield return null;
		}		
	}	
	
	/// <summary>
	/// A status of 0 disables both effect sources and any other value enables them; music is
	/// handled separately.
	/// </summary>
	public void SetSfxPlayerStatus(int status) 
	{
		if ( status == 0 ) {
			m_audioSource.gameObject.SetActive(false);
			m_audioSourceSpinWheel.gameObject.SetActive(false);
		}
		else {
			m_audioSource.gameObject.SetActive(true);
			m_audioSourceSpinWheel.gameObject.SetActive(true);
		}
	}
	
	public void SetMusicPlayerStatus(int status) 
	{
		if ( status == 0 )
			m_musicSource.gameObject.SetActive(false);
		else
			m_musicSource.gameObject.SetActive(true); 
	}
	
	public void PlayBtnClick() {
		m_audioSource.PlayOneShot(m_btnClick);
	}

	public void PlaySpinBtnClick() {
		m_audioSource.PlayOneShot(m_btnSpinClick);
	}
	
	/// <summary>
	/// Plays on the wheel's own source, so the volume set through SetSpinWheelVolume applies to it.
	/// </summary>
	public void PlaySpinWheel() {
		m_audioSourceSpinWheel.PlayOneShot(m_spinWheel);
	}

	public void PlayCurtainSlide() {
		m_audioSource.PlayOneShot(m_curtainSlide);
	}

	public void SetSpinWheelVolume(float vol) {
		m_audioSourceSpinWheel.volume = vol;
	}

	public void PlayPopupWindow() {
		m_audioSource.PlayOneShot(m_popupWindow);
	}

	public void PlayMemento() {
		m_audioSource.PlayOneShot(m_collectableMemento);
	}
	
	public void PlayLevelUnlock() {
		m_audioSource.PlayOneShot(m_levelUnlock);
	}
	
	public void PlayLocationUnlock() {
		m_audioSource.PlayOneShot(m_locationUnlock);
	}
	
	public void PlaySpinwheelCoin() {
		m_audioSource.PlayOneShot(m_spinWheelCoin);
	}
	
	public void PlaySpinwheelVoltage() {
		m_audioSource.PlayOneShot(m_spinWheelVoltage);
	}

	public void PlaySpinwheelEntry() {
		m_audioSource.PlayOneShot(m_spinWheelEntry);
	}	
	
	public void PlaySpinwheelNoReward() {
		m_audioSource.PlayOneShot(m_spinWheelNoReward);
	}		
}
