/*
 * Counts an hh:mm:ss clock once a "PlayerAnimator" object exists. The host advances the fields
 * each second and pushes them into the SyncVars. Every instance then redraws its text from those
 * fields.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections;

public class 計時器 : NetworkBehaviour {


	[SerializeField]
	Text Timer;
	/// <summary>
	/// Written on the server and replicated to clients, which only display them.
	/// </summary>
	[SyncVar]public int hh;
	[SyncVar]public int mm;
	[SyncVar]public int ss;

	void Awake()
	{
        transform.localPosition = new Vector3(649.9f, 180.9f, 0);
        Timer = GetComponentInChildren<Text>();
		Timer.enabled=false;
		GetComponent<Image>().enabled=false;
	}

	void Start()
	{
		StartCoroutine(upTimer());
	}
	IEnumerator upTimer()
	{
		while(!GameObject.FindGameObjectWithTag("PlayerAnimator"))
		{
			yield return new WaitForSeconds(0.1f);
		}

		Timer.enabled=true;
		GetComponent<Image>().enabled=true;

		while(true)
		{
			yield return new WaitForSeconds(1);
			CallbackCountTimer();
			CounterTimer();
		}
	}

	public void CounterTimer()
	{
		if(Timer==null){return;}

		Timer.text=hh.ToString("00")+":"+mm.ToString("00")+":"+ss.ToString("00");
	}

	[Command]
	void CmdCountTimer(int hhh,int mmm,int sss)
	{
		hh=hhh;
		mm=mmm;
		ss=sss;
	}

	/// <summary>
	/// ClientCallback runs this only on clients, and the isServer check narrows that to the host.
	/// </summary>
	[ClientCallback]
	void CallbackCountTimer()
	{
		if (isServer)
		{
			// From 99:59:58 on, the clock is pinned at 99:59:59.
			if(hh>=99 && mm>=59 && ss>=58)
			{
				hh=99;
				mm=59;
				ss=59;

				Timer.text=hh.ToString("00")+":"+mm.ToString("00")+":"+ss.ToString("00");
			}

			else
			{
				// Seconds carry into minutes and minutes into hours, e.g. 00:00:59 becomes
				// 00:01:00.
				if (ss>=59)
				{
					ss=0;
					mm=mm+1;
				}

				else
				{
					ss=ss+1;
				}

				if (mm>=60)
				{
					mm=0;
					hh=hh+1;
				}
			}

			CmdCountTimer(hh,mm,ss);
		}
	}
}
