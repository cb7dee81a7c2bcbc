/*
 * At start, moves the particle renderer to the sorting layer in m_strLayer.
 */
using UnityEngine;

public class ParticleSortLayer : MonoBehaviour
{
    public string m_strLayer = "ParticleFX"; 

    void Start ()
    {
        GetComponent<ParticleSystem>().renderer.sortingLayerName = m_strLayer;
    }
}
