/*
 * Shows a debug overlay and starts garbage clearing based on a memory figure read from the
 * registry. Each frame Update reads that figure and counts frames. A self-restarting coroutine
 * rewrites the text about once a second with AutomaticLOD vertex totals, the frame count and
 * memory, then resets the count. F12 toggles lockedState and restarts that coroutine, and
 * callClearGarbage keeps clearing while the figure stays above a fixed threshold.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Diagnostics;
using Microsoft.Win32;

public class GameDetalMessage : MonoBehaviour
{
    public AutomaticLOD[] MainSceneLOD = new AutomaticLOD[0];
    /// <summary>
    /// While true the overlay coroutine exits without writing, so the label stays blank until F12
    /// flips it.
    /// </summary>
    bool lockedState = true;
    public static GameDetalMessage message;
    Text myTx;
    void Awake()
    {
        // Launches the memory helper from Resources unless a process with that name is already
        // running.
        // By name: reading ProcessName of a process that exits meanwhile throws.
        if (Process.GetProcessesByName("反叛的業火Memory管理工具").Length > 0)
        {
            return;
        }
        string memoryHelp = "反叛的業火Memory管理工具.exe";
        string root = Application.dataPath + "/Resources/";
        Application.OpenURL(root + memoryHelp);
    }
    void OnLevelWasLoaded(int level)
    {
        MainSceneLOD = GameObject.Find("場景").GetComponentsInChildren<AutomaticLOD>();
        // Levels 0 and 1 set lockDestroy, which Start reads to skip DontDestroyOnLoad.
        lockDestroy = level == 1 || level == 0;
    }
    void Start()
    {
        if (!lockDestroy)
        {
            DontDestroyOnLoad(gameObject);
        }
        myTx = GetComponentInChildren<Text>();
        // memLoop holds the latest link of the chain so F12 can stop it before starting a fresh
        // one.
        StartCoroutine(memLoop = Memoryunload());
        if (Application.isEditor)
        {
            lockedState = !lockedState;
            myTx.text = string.Empty;
            StartCoroutine(memLoop = Memoryunload());
        }
    }
    bool lockDestroy = false;
    /// <summary>
    /// Frames counted since the last label refresh; with the one-second wait this reads roughly as
    /// frames per second.
    /// </summary>
    int fps = 0;
    void Update()
    {
        GetMemory();
        fps++;
        if (Input.GetKeyDown(KeyCode.F12))
        {
            lockedState = !lockedState;
            myTx.text = string.Empty;
            StopCoroutine(memLoop);
            StartCoroutine(memLoop = Memoryunload());
        }
        // clearing keeps a second clearing coroutine from starting while one is still running.
        if (nowMemory > 4608000L && !clearing)
        {

            StartCoroutine(callClearGarbage());
        }
    }
    bool clearing = false;
    /// <summary>
    /// Clears once, waits 10 seconds, then clears every 5 seconds until the reading is at or below
    /// the threshold, and only then clears the flag.
    /// </summary>
    IEnumerator callClearGarbage()
    {
        clearing = true;
        劇情Manager.sc.ClearGarbage();
        yield return new WaitForSeconds(10);
        while (nowMemory > 4608000L)
        {
            yield return new WaitForSeconds(5);
            劇情Manager.sc.ClearGarbage();
        }
        clearing = false;
    }

    long nowMemory;
    IEnumerator memLoop;
    IEnumerator Memoryunload()
    {
        // While paused or moving it polls again after a second without touching the text or
        // resetting fps, so frames keep adding up.
        if (遊戲初始化.Pusing || MoveTrigger.isMoving)
        {
            yield return new WaitForSeconds(1);
            StartCoroutine(memLoop = Memoryunload());
            yield break;
        }

        if (lockedState)
        {
            yield break;
        }
        myTx.text = "Vertex：" + getTrisInfo()
            + "\nFPS ：" + fps + "   " + "Memory Using ：" + nowMemory + " KBytes.";
        fps = 0;
        yield return new WaitForSeconds(1);
        StartCoroutine(memLoop = Memoryunload());
    }
    string getTrisInfo()
    {
        int CurrentVertex = 0;
        int OriginalVertex = 0;
        foreach (AutomaticLOD item in MainSceneLOD)
        {
            if (item == null)
            {
                // Summing stops at the first null entry, so later entries are not counted.
                break;
            }
            CurrentVertex += item.GetCurrentVertexCount(true);
            OriginalVertex += item.GetOriginalVertexCount(true);
        }
        // Rate is current over original as a rounded percent: 500 of 1000 vertices gives 50%, and
        // no vertices at all gives 100%.
        return CurrentVertex + " / " + OriginalVertex + "　　LOD-Rate： " + (OriginalVertex == 0 ? 100 : Mathf.RoundToInt(100 * ((float)CurrentVertex / (float)OriginalVertex))) + "%";
    }
    void GetMemory()
    {
        // When the text is empty or not a number, TryParse leaves nowMemory at 0, which is below
        // the clearing threshold.
        long.TryParse(getmem(), out nowMemory);
    }



    string getmem()
    {
        string subKeyPath = @"SOFTWARE\obvarel\IOR ver 0.0.0.5 Alpha x64";
        string varname = "memory_h1468210564";
        return loadRegistryKey(subKeyPath, varname);
    }

    //讀取註冊表時候用的局部方法..
    string loadRegistryKey(string path, string varname)
    {
        string tmp = string.Empty;
        RegistryKey key = Registry.CurrentUser;
        RegistryKey subKey = key.CreateSubKey(path);
        try
        {
            // A missing value makes GetValue return null and ToString throw; the catch logs it and
            // the empty string is returned.
            tmp = subKey.GetValue(varname).ToString();
        }
        catch
        {
            print("找不到此註冊路徑");
        }
        subKey.Close();
        return tmp;
    }
}
