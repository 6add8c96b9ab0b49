/*
 * Holds the game-wide volume and sensitivity settings as static floats backed by PlayerPrefs. Each
 * instance plays one of two roles. In 管理種類.Clip it reloads all four settings in Awake and keeps
 * its AudioSource matched to the music or effect volume, at Start and then about once a second. In
 * 配音種類.管理者 it is a settings Scrollbar. Awake shows the stored value picked by the parent's name,
 * and the 設定 methods store the bar's value back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SoundAndMusicManager : MonoBehaviour {

    public static float 背景音Volume = 1f;
    public static float 效果音Volume = 1f;
    public static float 靈敏度_Mouse = 1f;
    public static float 靈敏度_JoyStick = 1f;

    public 配音種類 配音種類F;
    public 管理種類 管理種類F;

    public AudioSource MySource;

    public bool is怪物;
    
	// Use this for initialization
	void Awake () {

        // Every Clip-mode object rereads all four PlayerPrefs values when it wakes, so the statics
        // hold the last saved values.
        if (管理種類F == 管理種類.Clip)
        {
            MySource = GetComponent<AudioSource>();

            // A missing key (a first run, before NetWorkManager_Custom writes the defaults) reads
            // as the same default 1.
            背景音Volume = PlayerPrefs.GetFloat("背景音量", 1f);
            效果音Volume = PlayerPrefs.GetFloat("效果音量", 1f);
            靈敏度_Mouse = PlayerPrefs.GetFloat("滑鼠靈敏度", 1f);
            靈敏度_JoyStick = PlayerPrefs.GetFloat("搖桿靈敏度", 1f);
        }
        else if(配音種類F == 配音種類.管理者)
        {
            // The parent's name decides which value this scrollbar shows.
            if (transform.parent.gameObject.name == "背景音")
            {
                GetComponent<Scrollbar>().value = 背景音Volume;
            }

            if (transform.parent.gameObject.name == "特效音")
            {
                GetComponent<Scrollbar>().value = 效果音Volume;
            }

            if (transform.parent.gameObject.name == "滑鼠")
            {
                GetComponent<Scrollbar>().value = 靈敏度_Mouse;
            }

            if (transform.parent.gameObject.name == "搖桿")
            {
                GetComponent<Scrollbar>().value = 靈敏度_JoyStick;
            }

        
        }

	}

    void Start()
    {
        if (管理種類F == 管理種類.Clip)
        {
            if (配音種類F == 配音種類.背景音)
            {
                // Objects carrying fadeLocalVolume are skipped, which leaves their volume to that
                // component. The inequality test avoids rewriting an equal value.
                if (!gameObject.HasComponent<fadeLocalVolume>() && MySource.volume != 背景音Volume)
                    MySource.volume = 背景音Volume;
            }
            else if (配音種類F == 配音種類.效果音)
            {
                if (!gameObject.HasComponent<fadeLocalVolume>() && MySource.volume != 效果音Volume)
                    MySource.volume = 效果音Volume;

            }

        }

        // ReNew is started by every instance, including scrollbars, but it changes only Clip-mode
        // sources.
        StartCoroutine(ReNew());
    }

    IEnumerator ReNew()
    {
        // A random first delay of 0 to 1 s spreads many instances over different frames.
        yield return new WaitForSeconds(Random.Range(0f, 1f));
        while (true)
        {
            yield return new WaitForSeconds(1F);
            // Nothing changes while 遊戲初始化.Pusing or MoveTrigger.isMoving is set, or for monster
            // sources marked is怪物.
            if (!遊戲初始化.Pusing && !MoveTrigger.isMoving&&!is怪物&&管理種類F==管理種類.Clip)
            {
                if (配音種類F == 配音種類.背景音)
                {
                    if (!gameObject.HasComponent<fadeLocalVolume>() && MySource.volume != 背景音Volume)
                        MySource.volume = 背景音Volume;
                }
                else if (配音種類F == 配音種類.效果音)
                {
                    if (!gameObject.HasComponent<fadeLocalVolume>() && MySource.volume != 效果音Volume)
                        MySource.volume = 效果音Volume;

                }
            }
        }
    }


    public void 設定背景音()
    {

        // The bar's value is written and then read back into the static, so the 1 s refresh and
        // new Clip objects pick it up.
        PlayerPrefs.SetFloat("背景音量", GetComponent<Scrollbar>().value);
        背景音Volume = PlayerPrefs.GetFloat("背景音量");
    }

    public void 設定效果音()
    {

        // Same write-then-read pattern for the effect volume.
        PlayerPrefs.SetFloat("效果音量", GetComponent<Scrollbar>().value);
        效果音Volume = PlayerPrefs.GetFloat("效果音量");
    }

    public void 設定滑鼠靈敏度()
    {

        // Same pattern for the mouse sensitivity, which this class only stores.
        PlayerPrefs.SetFloat("滑鼠靈敏度", GetComponent<Scrollbar>().value);
        靈敏度_Mouse = PlayerPrefs.GetFloat("滑鼠靈敏度");
    }

    public void 設定搖桿靈敏度()
    {

        PlayerPrefs.SetFloat("搖桿靈敏度", GetComponent<Scrollbar>().value);
        靈敏度_JoyStick = PlayerPrefs.GetFloat("搖桿靈敏度");
    }
}
