/*
 * After each frame's updates, disables the sibling EventSystem while an object tagged
 * PlayerAnimator exists and enables it otherwise, writing only on change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemFixFps : MonoBehaviour {

    EventSystem si;	
    void Awake() {
        si = GetComponent<EventSystem>();    
    }

	void Start () {
	
	}

    void LateUpdate() {

        bool check = GameObject.FindGameObjectWithTag("PlayerAnimator") ? false : true;

        if (si.enabled != check) {
            si.enabled = check;
        }
            
        
    }
}
