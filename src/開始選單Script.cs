/*
 * Plays the opening sequence after a 1 s pause. When 遊戲初始化.略過劇情st is set it only flashes 黑頻;
 * otherwise dialogue set 1 runs through 打字系統, directly in single-player, or in multiplayer after
 * two 遊戲初始化 objects exist and 字幕打字機.sc's 設定黑頻(true) is called. startMenu waits on 打字ing, which
 * 打字系統 sets before its first yield and clears after the last line.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class 開始選單Script : MonoBehaviour {

    public Animator 黑頻;
    bool 打字ing;
	void Awake () {
	
	}

    void Start()
    {
        StartCoroutine(startMenu());
    }

	
    IEnumerator startMenu()
    {
        yield return new WaitForSeconds(1f);

        if(遊戲初始化.略過劇情st)
        {
            黑頻.enabled = true;
            黑頻.GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.6666666666666667f);
            黑頻.enabled = false;
            黑頻.GetComponent<Image>().enabled = false;
            yield break;
        }


        if (!NetWorkManager_Custom.DemoVer&&字幕打字機.sc && NetWorkManager_Custom.單機)
        {
            // Single-player then continues to the 黑頻 flash below once the dialogue ends.
            StartCoroutine(打字系統(1));//單機
            while (打字ing)
            {
                yield return new WaitForSeconds(0.5f);
            }

        }
        if (NetWorkManager_Custom.DemoVer) yield break;

        黑頻.enabled = true;
        黑頻.GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(0.6666666666666667f);
        黑頻.enabled = false;
        黑頻.GetComponent<Image>().enabled = false;
        if (字幕打字機.sc && !NetWorkManager_Custom.單機 && !字幕打字機.sc.isServer)
        {
            // Clients that are not the server keep the 黑頻 image shown.
            黑頻.enabled = true;
            黑頻.GetComponent<Image>().enabled = true;
        }
        if (字幕打字機.sc && !NetWorkManager_Custom.單機)
        {
            while (FindObjectsOfType<遊戲初始化>().Length < 2)
            {
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(1f);//給多人的人一段時間反應
           
            字幕打字機.sc.設定黑頻(true);
            yield return new WaitForSeconds(1f);

            StartCoroutine(打字系統(1));//多人的道中戰前對話
            while (打字ing)
            {
                yield return new WaitForSeconds(0.5f);
            }

            字幕打字機.sc.設定黑頻(false);

        }

    }

    IEnumerator 打字系統(int useScID,params bool[] 選擇情況)
    {
        打字ing = true;
        while(!字幕打字機.sc)
        {
            yield return new WaitForSeconds(1f);
        }
        int i = 0;
        int targ = 字幕打字機.sc.strses[useScID].strClip.Length;
        
        while (i < targ)
        {
            // Each line waits 0.5 s, then for its typing to finish, then for a left click or Joy
            // X; with 3 lines this calls i = 0, 1, 2 and then the closing call with -1.
            字幕打字機.sc.CallScText(useScID, i, 0.05f, 選擇情況);

            yield return new WaitForSeconds(0.5f);
            while (字幕打字機.sc.打字ing)
            {

                yield return new WaitForSeconds(0);
            }
            while (!Input.GetMouseButtonDown(0) && !Input.GetButtonDown("Joy X"))
            {

                yield return new WaitForSeconds(0);
            }
            i++;
        }
        字幕打字機.sc.CallScText(-1, 1, 0.1f, 選擇情況);
        打字ing = false;
    }
}
