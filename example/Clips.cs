// Stand-in for the white screen's fade clip (Unity runs its animation events): half-way through
// the fade the contents switch, and at its end the white screen hides.
using System.Collections;
using UnityEngine;

public class WhitescreenClip : MonoBehaviour
{
	public const float HALF_FADE = 0.4f;

	void OnEnable()
	{
		StartCoroutine(Play());
	}

	IEnumerator Play()
	{
		Whitescreen whitescreen = GetComponent<Whitescreen>();
		yield return new WaitForSeconds(HALF_FADE);
		whitescreen.TriggerContents();
		yield return new WaitForSeconds(HALF_FADE);
		whitescreen.HideWhitescreen();
	}
}
