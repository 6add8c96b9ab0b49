/*
 * Polls XInput pads once per second, remembering a connected pad, and lets callers rumble it for a
 * set time.
 */
using UnityEngine;
using System.Collections;
using XInputDotNetPure; // Required in C#

public class XboxForceFeedbacck : MonoBehaviour {

	bool playerIndexSet= false;
	PlayerIndex playerIndex;
	GamePadState state;
	GamePadState prevState;
	
	void Start () {
	StartCoroutine(myLateUpdate());
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	IEnumerator myLateUpdate () {
		while (true) {
    		yield return new WaitForSeconds(1f);
    		if(!playerIndexSet || !prevState.IsConnected)
    		{
        		// The scan does not stop at the first match, so the highest connected index from 0
        		// to 3 is the one chosen.
        		for (int i = 0; i < 4; ++i)
        		{
           			PlayerIndex testPlayerIndex = (PlayerIndex)i;
            		GamePadState testState = GamePad.GetState(testPlayerIndex);
            		if (testState.IsConnected)
            		{
                		playerIndex = testPlayerIndex;
                		playerIndexSet = true;
            		}
        		}
    		}

    		// prevState is the reading from the previous poll, and the connection checks use it.
    		prevState = state;
    		state = GamePad.GetState(playerIndex);
		
		}

	}


	public void SetFeedbacck (float time,bool LeftEnable,bool RightEnable,float force) {
      
		if(!playerIndexSet || !prevState.IsConnected)
    		{
				 return;
			}
		

		StartCoroutine(SetFdb(time,LeftEnable,RightEnable,force));
	}

	IEnumerator SetFdb (float time,bool LeftEnable,bool RightEnable,float force) {
	// Each motor gets either force or 0; with only the left motor enabled and force 0.5, the
	// motors get 0.5 and 0.
	GamePad.SetVibration(playerIndex, (LeftEnable? 1:0)*force, (RightEnable? 1:0)*force);

    yield return new WaitForSeconds(time);
    // Stop the controller vibration
    GamePad.SetVibration(playerIndex, 0, 0);
	}
}
