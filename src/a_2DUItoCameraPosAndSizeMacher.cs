/*
 * Places a UI image over a tracked world point, sizes it by distance, and drives an animator flag
 * from the player's camera-follow settings. Start retries every 0.3 seconds until an object is
 * tagged PlayerAnimator, stores its CharMove and camera, then shows the image 0.8 seconds later.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class a_2DUItoCameraPosAndSizeMacher : MonoBehaviour {

	[Serializable]
	public struct MachAbout {
		
		public Transform tr;
		public Camera cam;
		public CharMove cha;
		public Vector3 offset;
		
		
	}
	public MachAbout MachAboutInfo;
	
	
	
	IEnumerator Start ()
	{
		while (true) {
			yield return new WaitForSeconds(0.3f);

                        if (GameObject.FindGameObjectWithTag("PlayerAnimator"))
                        {
                                MachAboutInfo.cha=GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponentInParent<CharMove>();
                                MachAboutInfo.tr=MachAboutInfo.cha.transform;
                                MachAboutInfo.cam=MachAboutInfo.tr.GetComponent<CharMove>().主角Cam;
                                MachAboutInfo.tr=null;
                                break;
                        }
			
			
			
		}


		yield return new WaitForSeconds(0.8f);
	 GetComponent<Image>().enabled=true;
	}
	
	void Update () {
		
		if (MachAboutInfo.cha==null) {
			return;
		}
		
		bool sw = MachAboutInfo.tr!=null && MachAboutInfo.cha.鏡頭自動跟隨相關.AutoClick;
		
				  // While following is paused, the SW flag is forced off; otherwise it is written
				  // only when it differs from sw.
				  if (MachAboutInfo.cha.鏡頭自動跟隨相關.FollowTransfromPause) {
					  if (GetComponent<Animator>().GetBool("SW")) {
						  	GetComponent<Animator>().SetBool("SW",false);
						  
					  }  
					  
				  }else {
					 if (GetComponent<Animator>().GetBool("SW")!=sw) {
			          GetComponent<Animator>().SetBool("SW",sw);
				     
			          }  
					  
				  }
		
		
		
			if (MachAboutInfo.tr==null || MachAboutInfo.cam==null) {
				return;
			}
			
			
		// The screen point of the offset world position sets the rect's position directly.
		Vector3 辨認位置=MachAboutInfo.cam.WorldToScreenPoint(MachAboutInfo.tr.position+MachAboutInfo.offset);
		GetComponent<RectTransform>().position=辨認位置;
				  
				  
			     float dis=Vector3.Distance(MachAboutInfo.tr.position,MachAboutInfo.cam.transform.position);
                 // Scale falls off inversely with distance: at 7.125 units it is 0.7, and at 14.25
                 // units about 0.35.
                 GetComponent<RectTransform>().localScale=Vector3.one*(7.1249995f/dis)*0.7f;
				
				
				
	}
}
