/*
 * Each frame eases this object's position, rotation or scale toward target; the three flags choose
 * which. 跟隨緊密度 scales the per-frame lerp factor.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowTransform : MonoBehaviour 
{
    public bool enableDirectionOffset;
    public Transform target;

    public bool position_Follow;
    public bool rotation_Follow;
    public bool scale_Follow;
    public float 跟隨緊密度 = 10f;


    public Vector3 offsertSet = Vector3.zero;
    public Vector3 offsertSetRot = Vector3.zero;

    void Update()
    {
        if (!target) return;

        Vector3 v = Vector3.zero;
        if (enableDirectionOffset)
        {
            // With enableDirectionOffset set, offsertSet is read in target's local axes, so
            // (0,0,-2) stays 2 units behind the target whichever way it faces. Without it, the
            // offset uses world axes.
            v = target.TransformDirection(offsertSet);
        }
        if (position_Follow)
        {
            
            // With the default 10 at 60 fps, the factor is about 0.17 of the gap per frame. At
            // very low frame rates it exceeds 1, and Lerp clamps that into a snap.
            if(!enableDirectionOffset)
            transform.position = Vector3.Lerp(transform.position, target.position +offsertSet, Time.deltaTime * 跟隨緊密度);
            else
            transform.position = Vector3.Lerp(transform.position, target.position + v, Time.deltaTime * 跟隨緊密度);

        }
        if (rotation_Follow)
        {
            transform.forward = Vector3.Slerp(transform.forward, target.forward, Time.deltaTime * 跟隨緊密度);
            // This assignment sets the final rotation for the frame to target's angles plus
            // offsertSetRot, with no easing.
            transform.eulerAngles = target.eulerAngles + offsertSetRot;
        }
        if (scale_Follow)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, target.localScale, Time.deltaTime * 跟隨緊密度);
        }        

    }

}
