/*
 * Records a respawn point on the parent's 辦定掉下Trigger when the player target enters: this
 * trigger's x and z, four units above the player.
 */
using UnityEngine;

public class ReLifeTriggerSavePoint : MonoBehaviour
{

    public GameObject Localplayer;
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("PlayerAnimator"))
        {
            // Localplayer is the grandparent of the tagged object, looked up again every frame.
            Localplayer = GameObject.FindGameObjectWithTag("PlayerAnimator").transform.parent.parent.gameObject;
        }
    }
    void OnTriggerEnter(Collider co)
    {
        if (co.tag == "PlayerTarget")
        {
            transform.parent.GetComponent<辦定掉下Trigger>().SavePos = new Vector3(transform.position.x, Localplayer.transform.position.y + 4, transform.position.z);
        }
    }
}
