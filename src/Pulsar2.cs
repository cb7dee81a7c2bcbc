/*
 * Sends a pulse sprite hop by hop along the chain of links from one of the game's two charges to
 * the bulb node, turning it to face each hop. Start keeps an arrow instance on levels up to 5 and
 * a non-arrow instance after that, and the other instances destroy themselves. A kept instance
 * starts a pulse every 8 s after a 3 s wait, and m_pulseMoving makes a start skip while a pulse is
 * still travelling. GetNextGO supplies each next hop, and it and the hop loop both destroy the
 * object once the game is won or lost.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pulsar2 : MonoBehaviour
{

    private SpriteRenderer m_renderer;
    /// <summary>
    /// A value of 1 walks the chain forward from the first charge; any other value walks it
    /// backward from the second charge.
    /// </summary>
    public int m_color;

    private List<GameObject> m_listNodes;

    private float m_pulseDelay = 8.0f;
    private bool m_pulseMoving = false;
    public Game m_gameScript;
    public bool m_bArrow = true;
    
    void Start()
    {
        if (GameProgress.m_currentLevel <= 5)
        {
            if (m_bArrow == false)
            {
                GameObject.Destroy(this.gameObject);
                return;
            }
        }
        else
        {
            if (m_bArrow)
            {
                GameObject.Destroy(this.gameObject);
                return;
            }
        }

        m_renderer = GetComponent<SpriteRenderer>();
        m_listNodes = m_gameScript.m_listNode;
        // The repeat period is read once here, so later changes to m_pulseDelay do not change the
        // timing.
        InvokeRepeating("InvokePulse", 3.0f, m_pulseDelay);
    }

    void InvokePulse()
    {
        StartCoroutine(MovePulse());
    }

    GameObject GetNextGO(GameObject currentGO)
    {
        // Returns null after the destroy call, and that null ends the caller's hop loop.
        if ((m_gameScript.m_gameState == Game.GameState.WON) ||
            (m_gameScript.m_gameState == Game.GameState.LOST))
        {
            GameObject.Destroy(this.gameObject);
            return null;
        }

        GameObject nextGO = null;
        if (m_color == 1)                       //color
        {
            // In the forward walk, the first charge reaches its anchor through Charge, and every
            // other object is read as a Node and gives its own anchor.
            if (currentGO == m_gameScript.m_listCharge[0])
            {
                Charge chargeScript = currentGO.GetComponent<Charge>();
                nextGO = chargeScript.m_anchorGO;
            }
            else
            {
                Node nodeScript = currentGO.GetComponent<Node>();
                nextGO = nodeScript.m_anchorGO;
            }
        }
        else
        {
            Node nodeScript = null;
            // The backward walk searches linearly for the node whose anchor is the current object;
            // if none matches, null ends the pulse.
            for (int i=0; i < m_listNodes.Count; i++)
            {
                nodeScript = m_listNodes[i].GetComponent<Node>();
                if (nodeScript.m_anchorGO == currentGO)
                {
                    nextGO = m_listNodes[i];
                    break;
                }
            }
        }

        return nextGO;
    }

    IEnumerator MovePulse()
    {
        // At 0.8 s per hop, a chain of more than about ten hops is still moving when the next 8 s
        // start fires, so that start is skipped.
        if (m_pulseMoving)
        {
            yield break;
        }

        m_renderer.enabled = true;         
        GameObject startGO = null;
        GameObject endGO = null;
        if (m_color == 1)                       //color
        {
            startGO = m_gameScript.m_listCharge[0];
            endGO = m_gameScript.m_bulbNodeGO;
        }
        else
        {
            startGO = m_gameScript.m_listCharge[1];
            endGO = m_gameScript.m_bulbNodeGO;
        }

        GameObject currentGO = startGO;
        GameObject nextGO = GetNextGO(currentGO);

        float elapsedTime = 0.0f;
        float totalTime = 0.8f;

        Vector3 v_offset = Vector3.zero;
        m_pulseMoving = true;
        // determine the starting orientation (first segment)
        if ((currentGO != null) && (nextGO != null))
        {
            Vector3 vDiff = nextGO.transform.position - currentGO.transform.position;
            // Atan2 of the hop vector, in degrees, sets the z rotation: a hop straight up, (0, 1),
            // gives 90, and a hop straight left gives 180.
            float angle = Mathf.Atan2(vDiff.y, vDiff.x) * Mathf.Rad2Deg;
            transform.eulerAngles = new Vector3(0, 0, angle);
        }

        int segmentNumber = 1;
        while ((currentGO != endGO) && (nextGO != null))
        {            
            if ((segmentNumber == 1) && (null != currentGO) && (null != nextGO))
            {
                // A first segment shorter than 0.1 units is hidden, so a pulse on a zero-length
                // link is not shown.
                if (Vector3.Distance(currentGO.transform.position, nextGO.transform.position) < 0.1f)
                {
                    m_renderer.enabled = false;
                }
                else
                {
                    m_renderer.enabled = true;
                }
            }
            
            elapsedTime = 0.0f;
            while (elapsedTime < totalTime)
            {
                if ((m_gameScript.m_gameState == Game.GameState.WON) ||
                    (m_gameScript.m_gameState == Game.GameState.LOST))
                {
                    GameObject.Destroy(this.gameObject);
                    yield break;
                }

                float lerpValue = elapsedTime / totalTime;

                // Only non-arrow pulses jitter, by up to 0.05 units in x and y; arrow pulses keep
                // a zero offset.
                if (m_bArrow == false)
                {
                    v_offset = UnityEngine.Random.insideUnitSphere * 0.05f;
                    v_offset.z = 0;
                }

                transform.position = Vector3.Lerp(currentGO.transform.position, nextGO.transform.position, lerpValue) + v_offset;
                elapsedTime += Time.deltaTime;

                yield return null;
            }
            currentGO = nextGO;
            // Reaching the bulb node ends the walk before another hop is looked up.
            if (currentGO == endGO)
            {
                break;
            }

            segmentNumber++;
            // Every hop after the first is shown, whatever the first-hop length check decided.
            m_renderer.enabled = true;
            nextGO = GetNextGO(currentGO);
            if ((null == currentGO) || (null == nextGO))
            {
                break;
            }

            // determine the orientation for the next segment
            Vector3 vDiff = nextGO.transform.position - currentGO.transform.position;
            float angle = Mathf.Atan2(vDiff.y, vDiff.x) * Mathf.Rad2Deg;
            transform.eulerAngles = new Vector3(0, 0, angle);

        }

        // Hiding the sprite and releasing the guard lets the next repeat start a new pulse.
        m_renderer.enabled = false;
        m_pulseMoving = false;
    }
}
