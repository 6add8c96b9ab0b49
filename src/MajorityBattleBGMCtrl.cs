/*
 * Crossfades between the scene music on the root's AudioSource and battle tracks on this object's
 * own AudioSources. The static counterBeHitMonSterCount drives the choice. When it rises above
 * zero while BattkeBGMType is -1, the server side picks a track index. When it returns to zero,
 * the type goes back to -1. Each Update fades the chosen track toward 背景音Volume and all others
 * toward silence, then disables any source below 0.05 volume.
 */
using UnityEngine;
using System.Collections;

public class MajorityBattleBGMCtrl : MonoBehaviour {

    private AudioSource SceneSource;

    private AudioSource[]BattleSource;

    public static int BattkeBGMType = -1;
    private int appliedBGMType = -1;


    public static int counterBeHitMonSterCount;
    public int counterBeHitMonSterCountSee;
    public float fadeSpeed = 20f;
    private Animator anim;
	// Use this for initialization
	void Awake () 
    {
        SceneSource = transform.root.GetComponent<AudioSource>();
        // Each battle source starts muted. Their order here, the order GetComponents returns, is
        // what BattkeBGMType indexes.
        BattleSource = new AudioSource[GetComponents<AudioSource>().Length];
        for (var a = 0; a < BattleSource.Length; a++)
        {
            BattleSource[a] = GetComponents<AudioSource>()[a];
            BattleSource[a].volume = 0;

        }

	
	}

    /// <summary>
    /// Retries every 0.4 s until the player animator exists. Update picks no battle track until it
    /// is found.
    /// </summary>
    IEnumerator Start() 
    {
        yield return new WaitForSeconds(.4f);
        if (GameObject.FindGameObjectWithTag("PlayerAnimator"))
        {
            anim = GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<Animator>();
        }
        else StartCoroutine(Start());
    }

	// Update is called once per frame
	void Update () {


        counterBeHitMonSterCountSee = counterBeHitMonSterCount;

        if (BattkeBGMType == -1 && counterBeHitMonSterCount > 0)
        { 
            // A pick happens only once the player animator is found and its 遊戲初始化 parent reports
            // isServer. Random.Range(0, 11) gives 0 to 10, and %3 maps these to 0 (four values), 1
            // (four) or 2 (three). The index therefore needs at least three battle sources.
            if(anim && anim.GetComponentInParent<遊戲初始化>().isServer)
            BattkeBGMType = Random.Range(0, 11) % 3;
        }
        else if(BattkeBGMType != -1 && counterBeHitMonSterCount ==0)
        {
            BattkeBGMType = -1;
        }


        // appliedBGMType records the last type handled, so the off-and-on toggle of every source
        // runs once per change rather than every frame.
        if (appliedBGMType != BattkeBGMType)
        {

            appliedBGMType = BattkeBGMType;
            for (var a = 0; a < BattleSource.Length; a++)
            {
                BattleSource[a].enabled = false;
                BattleSource[a].enabled = true;
                SceneSource.enabled = false;
                SceneSource.enabled = true ;
            }
        }

        if (BattkeBGMType >= 0)
        {
            for (var a = 0; a < BattleSource.Length; a++)
            {
                // This compares references, so only the source at index BattkeBGMType fades up.
                if (BattleSource[a] == BattleSource[BattkeBGMType])
                {
                    // The rate uses Time.fixedDeltaTime*fadeSpeed, which is 0.02*20 = 0.4 with the
                    // default fixed step. That is 40% of the gap every Update, whatever the frame
                    // time.
                    BattleSource[a].volume = Mathf.Lerp(BattleSource[a].volume, 1 * SoundAndMusicManager.背景音Volume, Time.fixedDeltaTime * fadeSpeed);

                }
                else
                {
                    // Fading toward -1 instead of 0 pushes the volume past the 0.05 cutoff in a
                    // few frames. From 1, the first step gives 0.2 and the next goes below zero.
                    BattleSource[a].volume = Mathf.Lerp(BattleSource[a].volume, -1, Time.fixedDeltaTime * fadeSpeed);
                }
                
            }

            SceneSource.volume = Mathf.Lerp(SceneSource.volume, -1, Time.fixedDeltaTime * fadeSpeed);
        }
        else
        {

            for(int a = 0; a < BattleSource.Length; a++)
            {
                BattleSource[a].volume = Mathf.Lerp(BattleSource[a].volume, -1, Time.fixedDeltaTime * fadeSpeed);
            }

            SceneSource.volume = Mathf.Lerp(SceneSource.volume, 1*SoundAndMusicManager.背景音Volume, Time.fixedDeltaTime * fadeSpeed);
        }


        for(int ac = 0; ac < BattleSource.Length; ac++)
        {
            // A source is re-enabled as soon as its fade lifts it to 0.05 or more.
            BattleSource[ac].enabled = BattleSource[ac].volume < 0.05f ? false:true;
        }
        SceneSource.enabled = SceneSource.volume < 0.05f ? false : true;

	}
}
