using UnityEngine;
using System.Collections;

/// <summary>
/// Scene singleton for cutscenes: switches and triggers the story camera points, shows the
/// portrait and types single lines of a dialogue script through 字幕打字機.
/// </summary>
public class 劇情Manager : MonoBehaviour {

    public static 劇情Manager sc;

    public CameraPoint劇情運鏡Click[] 運鏡點;

    public bool 打字ing;

    // 0 = no story mission; UpdateMessionInAnimator counts kills only for a non-zero id.
    public int storytargetMessionID = 0;

    void Awake()
    {
        sc = this;
    }

    public void Set運鏡點Info(int id, bool 運鏡開關, bool 開始運鏡)
    {
        運鏡點[id].運鏡CKAbouts.運鏡開關 = 運鏡開關;
        運鏡點[id].運鏡CKAbouts.開始運鏡 = 開始運鏡;
    }

    public void Set運鏡點InfoAnim(int id, int triggerID)
    {
        運鏡點[id].UseAnimator(triggerID);
    }

    /// <summary>
    /// Path parts below Resources/臉圖; no arguments hide the portrait.
    /// </summary>
    public void 設定臉圖(params string[] pathArray)
    {
        字幕打字機.sc.AppearFace(pathArray);
    }

    /// <summary>
    /// Types line clipID of dialogue script useScID at speed characters per second, waits for a
    /// click, then closes the box. 打字ing stays true until the line is done.
    /// </summary>
    public IEnumerator 打字系統單行(int useScID, int clipID, int speed)
    {
        打字ing = true;
        while (!字幕打字機.sc)
        {
            yield return new WaitForSeconds(1f);
        }

        字幕打字機.sc.CallScText(useScID, clipID, 1f / speed);

        yield return new WaitForSeconds(0.5f);
        while (字幕打字機.sc.打字ing)
        {
            yield return new WaitForSeconds(0);
        }
        // As 開始選單Script.打字系統: the typed line stays until a left click or Joy X.
        while (!Input.GetMouseButtonDown(0) && !Input.GetButtonDown("Joy X"))
        {
            yield return new WaitForSeconds(0);
        }

        字幕打字機.sc.CallScText(-1, 1, 0.1f);
        打字ing = false;
    }

    public void ClearGarbage()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
