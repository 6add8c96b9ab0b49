/*
 * Keeps a pool of 20 explosion particle systems under the "RotateSky" object and replays them
 * where this object's particles hit something. Awake builds the pool. OnParticleCollision reads
 * this frame's collision events, and for each hit within 20 units of the parent's position
 * UseObjLake moves the next pooled system there and plays it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RainOnParticleCollision : MonoBehaviour
{

    /// <summary>
    /// Starts with 16 slots and is replaced with a larger array whenever Unity reports a bigger
    /// safe size.
    /// </summary>
    ParticleCollisionEvent[] collisionEvents = new ParticleCollisionEvent[16];
    [SerializeField]
    public GameObject prefabExplosion;
    Transform Sky;
    int nowCount;
    int ObjectLakeCount = 20;
    List<ParticleSystem> ObjectLake = new List<ParticleSystem>();
    void Awake()
    {
        Sky = GameObject.Find("RotateSky").transform;
        for (int i = 0; i < ObjectLakeCount; i++)
        {
            GameObject obj = Instantiate(prefabExplosion, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.parent = Sky;
            ObjectLake.Add(obj.GetComponent<ParticleSystem>());
        }
    }
    void Start()
    {

    }

    void OnParticleCollision(GameObject other)
    {
        int safeLength = GetComponent<ParticleSystem>().GetSafeCollisionEventSize();
        // Growing the buffer first lets GetCollisionEvents write every event for this collider
        // instead of only as many as fit.
        if (collisionEvents.Length < safeLength)
            collisionEvents = new ParticleCollisionEvent[safeLength];

        int numCollisionEvents = this.GetComponent<ParticleSystem>().GetCollisionEvents(other, collisionEvents);
        for (int i = 0; i < numCollisionEvents; i++)
        {
            Vector3 pos = collisionEvents[i].intersection;
            // Hits 20 units or more from the parent's position make no explosion.
            if (Vector3.Distance(transform.parent.position, pos) < 20)
                UseObjLake(pos, Quaternion.identity);
        }
    }

    void UseObjLake(Vector3 pos, Quaternion rot)
    {
        // nowCount modulo 20 cycles through the pool; for example, the 21st call (nowCount 20)
        // reuses slot 0 and restarts that system at the new spot.
        ObjectLake[nowCount % ObjectLakeCount].transform.position = pos;
        ObjectLake[nowCount % ObjectLakeCount].transform.rotation = rot;
        ObjectLake[nowCount % ObjectLakeCount].Play();
        nowCount++;
    }
}
