/*
 * Makes a random battery from the game's list blink, first after a 2 to 4 second delay and then
 * every 0.5 to 1.5 seconds, until the game state is WON or LOST.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BatteryBlinker : MonoBehaviour
{
	public Game		m_gameScript;

	List<GameObject>						m_listBattery;
	
	// Use this for initialization
	void Start () {
		// Holds the same list reference as the game, so batteries added to or removed from it
		// later are seen here.
		m_listBattery 	= m_gameScript.m_listBattery;
		
		StartCoroutine("BlinkBatteryRandomly");
	}
	
	IEnumerator BlinkBatteryRandomly() {
		
		yield return new WaitForSeconds(2.0f + Random.Range(0.0f, 2.0f));
		
		while ( Game.GameState.LOST != m_gameScript.m_gameState && 
		       Game.GameState.WON != m_gameScript.m_gameState ) {

			// Picks an index from 0 to Count-1, since the integer Random.Range excludes its upper
			// bound.
			GameObject		randomBatteryGO = m_listBattery[Random.Range(0, m_listBattery.Count)];
			Battery			batteryScript = randomBatteryGO.GetComponent<Battery>();
			batteryScript.TryBlink();

			yield return new WaitForSeconds(0.5f + Random.Range(0.0f, 1.0f));
		}
	}
	
}
