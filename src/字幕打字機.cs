/*
 * Loads every text asset under the Resources folder "劇情腳本" into line lists with colour tags
 * stripped out, and their positions recorded. A script line is then typed out one character at a
 * time with random typing sounds, "{xyz}" pause markers and re-wrapped colour spans. Requests go
 * from a server-only public method through a Command to a ClientRpc, so every client runs the
 * coroutine. Face images, sound pitch and the 黑頻 overlay follow the same path. The static sc holds
 * the instance that last ran Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class 字幕打字機 : NetworkBehaviour {

	/// <summary>
	/// strClip holds one script's lines without colour tags; colorTag and colorTagStr hold, per
	/// line, each removed tag's position and its text, in the order found.
	/// </summary>
	[System.Serializable]
	public struct StrClips
	{
		public string[] strClip;
		public List<List<int>> colorTag;
		public List<List<string>> colorTagStr;
	}
	/// <summary>
	/// One entry per text asset, rebuilt in Awake; targetScId indexes this list and clipID indexes
	/// its strClip.
	/// </summary>
	public List<StrClips> strses=new List<StrClips>();

	public Animator 黑頻;

	public static 字幕打字機 sc;

	public RectTransform FaceArray;

	public RectTransform childEx;
	public RectTransform childEb;
	/// <summary>
	/// Original local positions of childEx and childEb, which lateCallScText swaps when no choice
	/// flags are passed.
	/// </summary>
	private Vector3[] posTmp=new Vector3[2];

	Text tx;

	/// <summary>
	/// Set for the whole typing coroutine; CallScText ignores new lines while it is true.
	/// </summary>
	public bool 打字ing=false;

	AudioSource source;
    AudioClip[] clip;
    /// <summary>
    /// Marks clips already played in the current round so that playSd avoids repeating them until
    /// the round resets.
    /// </summary>
    bool[] repratBool;

	int boolcount=0;

	void Awake ()
	{
		sc=this;

		tx=transform.GetComponent<Text>();
		tx.supportRichText=true;

		strses.Clear();

		PushText();

		posTmp[0]=childEx.localPosition;
		posTmp[1]=childEb.localPosition;
	}
	void OnEnable()
	{
		tx.text=string.Empty;
	}
	// Use this for initialization
	void Start ()
	{
		source=GameObject.Find("SoundPlayer").GetComponent<AudioSource>();

		clip=Resources.LoadAll<AudioClip>("打字機Sd");

		repratBool=new bool[clip.Length];

		黑頻=GameObject.Find("GameUI/黑頻UI").GetComponent<Animator>();

		GetComponent<RectTransform>().localPosition=new Vector3(-83.67f,-385.2f,0);
	}

	void PushText()
	{
		TextAsset[] tas=Resources.LoadAll<TextAsset>("劇情腳本");

		foreach(var ta in tas)
		{
			// With CRLF files each line keeps a trailing '\r', so a blank line becomes "\r", which
			// the length filter then drops.
			string[] getstr=ta.text.Split('\n');

			StrClips scs;
			scs.strClip=過濾StringArray(getstr);
			scs.colorTag=new List<List<int>>();
			scs.colorTagStr=new List<List<string>>();

			int count=0;
			foreach(var line in scs.strClip)
			{
				string getstr_2=line;

				List<int> c=new List<int>();
				List<string> str=new List<string>();

				// Each pass removes the first '<'...'>' pair and records the index just before it
				// in the shortened line; "ab<color=red>cd</color>e" yields positions [1,3] and the
				// text "abcde".
				while(scs.strClip[count].Contains("<color")||scs.strClip[count].Contains("</color"))
				{
					int startrange=getstr_2.IndexOf('<');
					int endrange=getstr_2.IndexOf('>');

					c.Add(startrange-1);
					str.Add(getstr_2.Substring(startrange,endrange-startrange+1));

					scs.strClip[count]=scs.strClip[count].Remove(startrange,endrange-startrange+1);
					getstr_2=scs.strClip[count];
				}
				scs.colorTag.Add(c);
				scs.colorTagStr.Add(str);

				count++;
			}

			strses.Add(scs);
		}
	}

	string[] 過濾StringArray(string[] strs)
	{
		string[] filtered=strs;

		List<string> org=new List<string>();

		foreach(string s in strs)
		{
			// Keeps only lines longer than one character.
			if(!string.IsNullOrEmpty(s)&&s.Length>1)
			{
				org.Add(s);
			}
		}

		filtered=new string[org.Count];

		int count=0;
		foreach(var str in org)
		{
			filtered[count]=str;
			count++;
		}

		return filtered;
	}

	 public void AppearFace(params string[] pathArray)
    {
        string gstr = string.Empty;
        int count = 0;
        try
        {
             foreach (string pp in pathArray)
            {
                // Joins the segments with '/', e.g. ("a","b") gives "a/b"; no arguments give an
                // empty path, which hides the face panel.
                gstr += pp + ((count == pathArray.Length - 1) ? string.Empty : "/");
                count++;
            }
        }
        catch
        {

        }
        
        CmdAppearFace(gstr);
    }

	 [Command]
	 void CmdAppearFace(string path)
	 {
	 	 RpcAppearFace(path);
	 }

	 [ClientRpc]
	 void RpcAppearFace(string path)
	 {
         // An empty path hides the panel, and a path with no sprite under "臉圖/" does the same.
         if (path == string.Empty)
         {
             FaceArray.localScale = Vector3.zero;
             return;
         }

         FaceArray.localScale = Vector3.one;

         Sprite spr = Resources.Load<Sprite>("臉圖/" + path);
         if (spr)
         {
             FaceArray.FindChild("Face").GetComponent<Image>().sprite = spr;
         }
         else
         {
             print("此路徑沒有臉圖!");
             FaceArray.localScale = Vector3.zero;
         }
	 }

	public void CallScText(int targetScId,int clipID,float latetime,params bool[] 選擇情況)
	{
		if(isServer)
		{
			// Only the server starts a line, and not while one is still being typed.
			if(打字ing){return;}

			CmdCallScText(targetScId,clipID,latetime,選擇情況);
		}
	}

	[Command]
	void CmdCallScText(int targetScId,int clipID,float latetime,params bool[] 選擇情況)
	{
		RpcCallScText(targetScId,clipID,latetime,選擇情況);
	}

	[ClientRpc]
	public void RpcCallScText(int targetScId,int clipID,float latetime,params bool[] 選擇情況)
	{
		// An id of -1 clears the text and hides both children instead of typing.
		if (targetScId == -1)
		{
			tx.text = string.Empty;
			childEx.localScale = Vector2.zero;
			childEb.localScale = Vector2.zero;
		}

		else
		{
			StartCoroutine(lateCallScText(strses[targetScId].strClip[clipID],latetime,targetScId,clipID,選擇情況));
		}
	}
	IEnumerator lateCallScText(string s,float latetime,int targetScId,int clipID,params bool[] 選擇情況)
	{
		打字ing=true;

		tx.text=string.Empty;

		childEx.GetComponent<Animator>().enabled=false;
		childEb.GetComponent<Animator>().enabled=false;

		childEx.localScale=Vector2.zero;
		childEb.localScale=Vector2.zero;

		// With any choice flag the children keep their recorded positions; otherwise the two
		// positions are swapped.
		if(選擇情況.Length>0)
		{
			childEx.localPosition=posTmp[0];
			childEb.localPosition=posTmp[1];
		}
		else
		{
			childEx.localPosition=posTmp[1];
			childEb.localPosition=posTmp[0];
		}

		char[] chs=s.ToCharArray();

		int colorSpanIndex=0;

		// A colour tag at the very first character has opening position -1, so the loop then
		// starts there, types nothing for it and goes straight into the colour span.
		for(int i=strses[targetScId].colorTag[clipID].Contains(-1)?-1:0;i<chs.Length;i++)
		{
			// A pause marker is '{' followed by three characters read as seconds, so "{0.5}" waits
			// 0.5 s; i+=4 lands on '}' and the loop step moves past it.
			if(i>=0&&chs[i].ToString()=="{")
			{
				string words=chs[i+1].ToString()+chs[i+2].ToString()+chs[i+3].ToString();
			
				float latFloat=float.Parse(words,System.Globalization.CultureInfo.InvariantCulture);

				yield return new WaitForSeconds(latFloat);

				i+=4;
			}

			else if(i>=0)
			{
				// Picks a clip index from 0 to clip.Length-1; with 4 clips, a value from 0 to 299
				// is taken mod 4.
				playSd(Random.Range(0,(clip.Length-1)*100) % clip.Length);
			
				tx.text+=chs[i];
			}

			// At a recorded opening position the span's remaining characters are typed inside the
			// stored tag with a closing "</color>" added each step, so the rich text stays
			// balanced; for [1,3], typing 'c' and 'd' gives "ab<color=red>cd</color>".
			if(strses[targetScId].colorTag[clipID].Contains(i))
			{
				int nowStartrange=strses[targetScId].colorTag[clipID][2*colorSpanIndex];
				int nowEndrange=strses[targetScId].colorTag[clipID][(2*colorSpanIndex)+1];

				string nowTx=tx.text;

				string contant=string.Empty;

				for(int ii=nowStartrange;ii<nowEndrange;ii++)
				{
					if(chs[i+1].ToString()=="{")
					{
						string words=chs[i+2].ToString()+chs[i+3].ToString()+chs[i+4].ToString();
			
						float latFloat=float.Parse(words,System.Globalization.CultureInfo.InvariantCulture);

						yield return new WaitForSeconds(latFloat);

						// The five marker characters count toward the span length, so i and ii
						// both skip past them.
						i+=5; ii+=4;
					}
					else
					{
						yield return new WaitForSeconds(latetime);

						playSd(Random.Range(0,(clip.Length-1)*100) % clip.Length);
			
						i++;

						contant+=chs[i];

						tx.text=nowTx+strses[targetScId].colorTagStr[clipID][2*colorSpanIndex]+contant+"</color>";
					}
				}

				colorSpanIndex++;
			}

			yield return new WaitForSeconds(latetime);
		}

		打字ing=false;

		// Only the server shows childEx, and childEb 0.2 s later if the first flag is true; with
		// no flags, [0] throws and the empty catch skips it.
		if(isServer)
		{
			childEx.localScale=Vector3.one*0.3f;
			childEx.GetComponent<Animator>().enabled=true;

			yield return new WaitForSeconds(0.2f);

			try
			{
				if(選擇情況[0])
				{
					childEb.localScale=Vector3.one*0.3f;
					childEb.GetComponent<Animator>().enabled=true;
				}
			}
			catch{}
		}
	}

	void playSd(int id)
	{
		if(repratBool[id]==false)
		{
			source.PlayOneShot(clip[id]);
			repratBool[id]=true;
			boolcount++;
		}
		else
		{
			// Retries random indices from 0 to clip.Length-2 until it finds a clip not yet played
			// this round.
			int nr=id;
			while(true)
			{
				nr=Random.Range(0,clip.Length-1);

				if(repratBool[nr]==false)
				{
					break;
				}
			}

			source.PlayOneShot(clip[nr]);
			repratBool[nr]=true;
			boolcount++;
		}

		// The round resets after clip.Length-1 plays, e.g. after 3 plays with 4 clips.
		if(boolcount>=(repratBool.Length-1))
		{
			for(int i=0;i<repratBool.Length;i++)
			{
				repratBool[i]=false;
			}
			boolcount=0;
		}
	}


	public void Set音調(float pich)
	{
		if(isServer)
		{
			CmdSet音調(pich);
		}
	}
	[Command]
	void CmdSet音調(float pich)
	{
		RpcSet音調(pich);
	}
	[ClientRpc]
	void RpcSet音調(float pich)
	{
		// Sets the pitch of the shared SoundPlayer source on every client.
		source.pitch=pich;
	}

	public void 設定黑頻(bool sw)
	{
		if(isServer)
		{
			Cmd設定黑頻(sw);
		}
	}

	[Command]
	void Cmd設定黑頻(bool sw)
	{
		Rpc設定黑頻(sw);
	}
	
	[ClientRpc]
	void Rpc設定黑頻(bool sw)
	{
		StartCoroutine(set設定黑頻(sw));
	}

	IEnumerator set設定黑頻(bool sw)
	{
		黑頻.enabled=true;
		黑頻.GetComponent<Image>().enabled=true;

		// The animator bool is the inverse of sw; when sw is false, the overlay's animator and
		// image are disabled again after one second.
		黑頻.SetBool("黑頻sw",!sw);

		yield return new WaitForSeconds(1);

		if(sw){yield break;}

		黑頻.enabled=false;
		黑頻.GetComponent<Image>().enabled=false;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
