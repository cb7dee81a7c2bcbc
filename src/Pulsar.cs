/*
 * Moves a flickering sprite, over and over, along a randomly chosen link between a game node and
 * its anchor. Start begins a loop in which InvokeNextPulse schedules InvokePulse, InvokePulse
 * starts MovePulse, and MovePulse schedules the next pulse when it ends or gives up. The node list
 * is read again from the Game script before each pulse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pulsar:MonoBehaviour {

    private SpriteRenderer m_renderer;
 
    private List<GameObject> m_listNodes;
    public Game m_gameScript;

    private float m_delayMin = 0.5f;
    private float m_delayMax = 4.0f;
	
    void Start() {
        m_renderer = GetComponent<SpriteRenderer>();
        InvokeNextPulse();
    }

    /// <summary>
    /// A forceDelay of 0 means a random delay set by node count: up to 5 nodes give 1 to 4 s, 6 to
    /// 10 give 0.8 to 2.5 s, and more than 10 give 0.4 to 1 s.
    /// </summary>
    void InvokeNextPulse(float forceDelay = 0)
    {
        float delay = 0;
        if (forceDelay == 0)
        {
            m_listNodes = m_gameScript.m_listNode;
            int count = m_listNodes.Count;
            if (count <= 5)
            {
                m_delayMin = 1.0f;
                m_delayMax = 4.0f;
            }
            else if ((count > 5) && (count <= 10))
            {
                m_delayMin = 0.8f;
                m_delayMax = 2.5f;
            }
            else
            {
                m_delayMin = 0.4f;
                m_delayMax = 1.0f;
            }
            delay = UnityEngine.Random.Range(m_delayMin, m_delayMax);
        }
        else
        {
            delay = forceDelay;
        }

        this.Invoke("InvokePulse", delay);
    }

    void InvokePulse()
    {
        StartCoroutine(MovePulse());
    }

    IEnumerator MovePulse() {

        m_renderer.enabled = true;
        GameObject startGO = null;
		GameObject endGO = null;

        m_listNodes = m_gameScript.m_listNode;

        // Needs a non-empty node list; the int Range excludes Count, so every index it returns is
        // valid.
        GameObject randomNodeGO = m_listNodes[UnityEngine.Random.Range(0, m_listNodes.Count)];
        Node nodeScript = randomNodeGO.GetComponent<Node>();

        // Values 51 to 99 pass, so 49 in 100 pulses run from node to anchor and the rest from
        // anchor to node. A missing anchor retries after 0.3 s.
        if (UnityEngine.Random.Range(0, 100) > 50) {
			startGO = randomNodeGO;
			endGO = nodeScript.m_anchorGO;
            if (endGO == null)
            {
                InvokeNextPulse(0.3f);
                yield break;
            }
		} else {
			startGO = nodeScript.m_anchorGO;
			endGO = randomNodeGO;
            if (startGO == null)
            {
                InvokeNextPulse(0.3f);
                yield break;
            }
        }

        float elapsedTime = 0.0f;
        float totalTime = 0.8f;

        while (elapsedTime < totalTime) {

            float lerpValue = elapsedTime / totalTime;
			Vector3 v_offset = UnityEngine.Random.insideUnitSphere * 0.1f;
			v_offset.z = 0;

			transform.position = Vector3.Lerp(startGO.transform.position, endGO.transform.position, lerpValue) + v_offset;

            elapsedTime += Time.deltaTime;

			Color color = m_renderer.color;
			// Alpha rises and then falls, peaking at 0.5 mid-link; progress of 0.25 and of 0.75
			// both give 0.25.
			if (lerpValue <= 0.5f) {
				color.a = lerpValue;
			} else {
				color.a = 1-lerpValue;
			}
			m_renderer.color = color;
			
            yield return null;
        }

        m_renderer.enabled = false;
        InvokeNextPulse();
	}
}
