/*
 * After Time seconds, spawns one Particle at the 毒氣產生點 child of this object's grandparent, using
 * that point's position and rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnDestoryAddParticle : MonoBehaviour
{
    public GameObject Particle;
    public Transform pos;
    public float Time;
    // Use this for initialization
    IEnumerator Start()
    {
        pos = transform.parent.parent.FindChild("毒氣產生點");
        yield return new WaitForSeconds(Time);
        Instantiate(Particle, pos.position, pos.rotation);
    }

}
