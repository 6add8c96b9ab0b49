/*
 * Whenever this component is enabled in the editor, edit mode included, copies IORMemoryMgr.exe
 * from Assets/Resources into the built player's _Data/Resources folder under a fixed path,
 * overwriting the old copy.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CopyManagerEXEFile : MonoBehaviour {

    void OnEnable() {

        if (Application.isEditor) {
            UpdateEXEManagerFile();
        }
    }

    private void UpdateEXEManagerFile() {
        string exeFile = "IORMemoryMgr.exe";
        string source = Application.dataPath + "/Resources/";
        string destin = @"D:\大學專題相關\反叛的業火 物件\反叛的業火_展示擋\" + Application.productName + "/" + Application.productName + "_Data/Resources/";

        //---
        string exeSourcePath = System.IO.Path.Combine(source, exeFile);
        string exeDestinPath = System.IO.Path.Combine(destin, exeFile);

        // The folder is created first because File.Copy throws when the destination directory is
        // missing.
        if (!System.IO.Directory.Exists(destin)) {
            System.IO.Directory.CreateDirectory(destin);
        }
        System.IO.File.Copy(exeSourcePath, exeDestinPath, true);
        print("IOR記憶體管理器 更新完成!");
    }

	void Update () {
	
	}

}
