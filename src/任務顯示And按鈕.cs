/*
 * Drives a networked mission list panel. Awake collects one image and two texts per child row of
 * MessageBtn and hides them. Update docks the object under the in-game UI, then fills the rows
 * whenever the synced mission count changes. Mission setup and progress pass from server-side
 * entry points through a Command to a ClientRpc, so every client holds the same name, current and
 * target arrays that Update draws. Show and hide requests likewise reach ClickBtnCK by RPC, and
 * ClickBtnCK slides the panel off or back on screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class 任務顯示And按鈕 : NetworkBehaviour {
    public static 任務顯示And按鈕 sc;
    public Vector3 myRectPos = new Vector3(659.24f,0,0);
    [System.Serializable]
    public struct RectTransformArray {
        public RectTransform MyRect;
        public RectTransform MessageBtn;
        public List<Image> MessionItemMesImg;
        public List<Text> MessionItemMesText;
        public List<Text> MessionItemCountText;
    }
    public RectTransformArray RectTransformArrays;
    public Sprite[] sp;
    public bool 任務ing = false;
    public Sprite[] ItemSp = new Sprite[2];
    public Color[] SetColor = new Color[2];
    /// <summary>
    /// Direction of the next panel move: -1 while the panel sits at its starting position and 1
    /// after it has been pushed off-screen; ClickBtnCK flips it after each move.
    /// </summary>
    int nav = -1;

    //產生任務選單
    [SyncVar]
    [Range(0, 6)]
    public int nowMissionCount;
    /// <summary>
    /// Last count that Update drew; comparing it with the synced nowMissionCount is how Update
    /// detects a new mission list.
    /// </summary>
    [Range(0, 6)]
    int TriggernowMissionCount;

    //當前任務名稱
    public string[] nowMissionName = new string[0];
    //當前完成數量
    public int[] nowMissionCt;
    //總數
    public int[] nowMissionMaxCt = new int[0];

    //閃控
    public void 閃控Appear任務列() {
        Cmd閃控Appear任務列();
    }
    [Command(channel = 0)]
    void Cmd閃控Appear任務列() {
        Rpc閃控Appear任務列();
    }
    [ClientRpc(channel = 0)]
    void Rpc閃控Appear任務列() {
        // Only toggles when the panel has been moved off-screen, so repeated calls leave it open
        // instead of flipping it back.
        if (nav != -1) {
            ClickBtnCK();
        }
    }


    //閃控
    public void 閃控Appear任務列False() {
        Cmd閃控Appear任務列False();
    }
    [Command(channel = 0)]
    void Cmd閃控Appear任務列False() {
        Rpc閃控Appear任務列False();
    }
    [ClientRpc(channel = 0)]
    void Rpc閃控Appear任務列False() {
        // Mirror of the show guard: acts only while the panel is in its starting on-screen state,
        // so a repeated hide call cannot reopen it.
        if (nav == -1) {
            ClickBtnCK();
        }
    }

    /// <summary>
    /// Each call swaps the Btn+- sprite between sp[0] and sp[1] and shifts the base panel by nav
    /// times (10000, 10000). Because nav starts at -1, the first call moves the panel 10000 units
    /// down and left, and the next call moves it back.
    /// </summary>
    public void ClickBtnCK() {
        Image[] IAC = GetComponentsInChildren<Image>();
        foreach (var item in IAC) {
            if (item.gameObject.name == "Btn+-") {
                if (item.sprite == sp[0]) {
                    item.sprite = sp[1];
                }
                else {
                    item.sprite = sp[0];
                }
            }
            if (item.gameObject.name == "任務顯示_底") {
                RectTransform panelRect = item.GetComponent<RectTransform>();
                panelRect.localPosition = panelRect.localPosition + nav * new Vector3(10000,10000);
            }
        }
        nav *= -1;
    }

    void Awake () {
        sc = this;
        // Each row under MessageBtn needs an Image on itself and Texts at child indices 1 and 2;
        // rows start fully transparent until a mission list fills them.
        for (int i = 0; i < RectTransformArrays.MessageBtn.childCount; i++) {
            RectTransformArrays.MessionItemMesImg.Add(RectTransformArrays.MessageBtn.GetChild(i).GetComponent<Image>());
            RectTransformArrays.MessionItemMesText.Add(RectTransformArrays.MessageBtn.GetChild(i).GetChild(1).GetComponent<Text>());
            RectTransformArrays.MessionItemCountText.Add(RectTransformArrays.MessageBtn.GetChild(i).GetChild(2).GetComponent<Text>());
            RectTransformArrays.MessionItemMesImg[i].color = new Color(1, 1, 1, 0);
            RectTransformArrays.MessionItemMesText[i].color = new Color(1, 1, 1, 0);
            RectTransformArrays.MessionItemCountText[i].color = new Color(1, 1, 1, 0);
        }
	}
    void Update() {
        // Until a parent exists, the object is placed under the in-game UI once that object can be
        // found, and the return skips the row updates for that frame.
        if (!transform.parent) {
            if (GameObject.Find("GameUI/遊戲中UI")) {
                transform.parent = GameObject.Find("GameUI/遊戲中UI").transform;
                RectTransformArrays.MyRect.localPosition = myRectPos;
                RectTransformArrays.MyRect.localScale = Vector3.one;
            }
            return;
        }

        //任務數量改變 設定參數與
        if (TriggernowMissionCount != nowMissionCount) {
            TriggernowMissionCount = nowMissionCount;
            if (nowMissionCount > 0) {
                for (int i = 0; i < nowMissionCount; i++) {
                    RectTransformArrays.MessionItemMesImg[i].sprite = ItemSp[1];
                    RectTransformArrays.MessionItemMesImg[i].color = SetColor[1];
                    RectTransformArrays.MessionItemMesText[i].color = SetColor[1];
                    RectTransformArrays.MessionItemCountText[i].color = SetColor[1];
                    RectTransformArrays.MessionItemMesText[i].text = nowMissionName[i];
                    RectTransformArrays.MessionItemCountText[i].text = nowMissionCt[i] + " / " + nowMissionMaxCt[i];
                }
            }
            //所有延後任務 歸零 以防上一個遊戲的任務
            for (int i = nowMissionCount; i < RectTransformArrays.MessageBtn.childCount; i++) {
                // Subtracting one from alpha hides the leftover rows: with SetColor[0] =
                // (1,1,1,1), O becomes (1,1,1,0).
                Color O = SetColor[0] - new Color(0,0,0,1);
                RectTransformArrays.MessionItemMesImg[i].sprite = ItemSp[0];
                RectTransformArrays.MessionItemMesImg[i].color = O;
                RectTransformArrays.MessionItemMesText[i].color = O;
                RectTransformArrays.MessionItemCountText[i].color = O;
                RectTransformArrays.MessionItemMesText[i].text = "";
                RectTransformArrays.MessionItemCountText[i].text = "";
            }

            任務ing = nowMissionCount == 0 ? false : true;
        }
        // Runs every frame; a row is rewritten only when its shown text no longer matches the
        // current and target counts, for example when 2 / 5 becomes 3 / 5.
        for (int i = 0; i < nowMissionCount; i++) {
            if (RectTransformArrays.MessionItemCountText[i].text != nowMissionCt[i]+" / " + nowMissionMaxCt[i]) {
                RectTransformArrays.MessionItemCountText[i].text = nowMissionCt[i] + " / " + nowMissionMaxCt[i];
                // Once current reaches target, for example 5 / 5, the sprite check lets the sound
                // and the Play trigger happen only the first time; later changes to the count only
                // update the text.
                if (nowMissionCt[i] >= nowMissionMaxCt[i]) {
                    //去掉背景 因為完成了
                    if (RectTransformArrays.MessionItemMesImg[i].sprite != ItemSp[0]) {
                        //聲音
                        a_2DSoundHelpSyncPlayer.sc.PlaySd(1);
                        RectTransformArrays.MessionItemMesImg[i].sprite = ItemSp[0];
                        RectTransformArrays.MessionItemMesImg[i].color = SetColor[0];
                        RectTransformArrays.MessionItemMesText[i].color = SetColor[0];
                        RectTransformArrays.MessionItemCountText[i].color = SetColor[0];
                        RectTransformArrays.MessionItemMesImg[i].GetComponent<Animator>().SetTrigger("Play");
                    }
                }
            }
        }
	}

    //遊戲剛開始 產生任務列表
    public void 置入任務(int counter, int[] MaxPassArray, string[] MessionNameArray) {
        // Only the server forwards the call; Cmd置入任務 rejects counts below zero or above the row
        // count, and arrays shorter than the count, before relaying to all clients.
        if (isServer) {
            Cmd置入任務(counter, MaxPassArray, MessionNameArray);
        }
    }
    [Command(channel = 0)]
    void Cmd置入任務(int counter, int[] MaxPassArray, string[] MessionNameArray) {
        if (counter < 0 || counter > RectTransformArrays.MessionItemMesImg.Count
            || MaxPassArray == null || MessionNameArray == null
            || MaxPassArray.Length < counter || MessionNameArray.Length < counter) {
            return;
        }
        Rpc置入任務(counter, MaxPassArray, MessionNameArray);
    }
    [ClientRpc(channel = 0)]
    void Rpc置入任務(int counter, int[] MaxPassArray, string[] MessionNameArray) {
        nowMissionName = MessionNameArray;
        // Progress restarts at zero for each new list, while the name and target arrays are used
        // as received.
        nowMissionCt = new int[counter];
        nowMissionMaxCt = MaxPassArray;
        //目前任務長度
        nowMissionCount = counter;
    }

    public void 更新任務數量(string MissionName,int count) {   
        if (isServer) {
            Cmd更新任務數量(MissionName, count);
        }
    }
    [Command(channel = 0)]
    void Cmd更新任務數量(string MissionName, int count) {
        Rpc更新任務數量(MissionName, count);
    }
    [ClientRpc(channel = 0)]
    void Rpc更新任務數量(string MissionName, int count) {
        // hit ends as the index of the first matching name, or as the array length when none
        // matches. For example, with names {A, B}, B gives 1, while C gives 2 and the guard below
        // returns.
        int hit = 0;
        foreach (string item in nowMissionName) {
            if (item == MissionName) {
                break;
            }
            hit++;
        }
        if (nowMissionCt == null || hit >= nowMissionName.Length || hit >= nowMissionCt.Length) {
            return;
        }
        // Sets an absolute count, unlike Rpc增加任務數量, which adds one; Update then sees the changed
        // text.
        nowMissionCt[hit] = count;
    }

    public void 增加任務數量(string MissionName) {
        if (isServer) {
            Cmd增加任務數量(MissionName);
        }
    }
    [Command(channel = 0)]
    void Cmd增加任務數量(string MissionName) {
        Rpc增加任務數量(MissionName);
    }
    [ClientRpc(channel = 0)]
    void Rpc增加任務數量(string MissionName) {
        // Same name lookup as Rpc更新任務數量; an unknown name, or one beyond nowMissionCt, changes
        // nothing.
        int hit = 0;
        foreach (string item in nowMissionName) {
            if (item == MissionName) {
                break;
            }
            hit++;
        }
        if (nowMissionCt == null || hit >= nowMissionName.Length || hit >= nowMissionCt.Length) {
            return;
        }
        nowMissionCt[hit] ++;
    }


}
