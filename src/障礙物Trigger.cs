/*
 * Fades an obstacle's renderers and tells the player's Player_Sync_障壁 when that player stands
 * inside it or leaves. Once the synced Access flag is true, triggers are ignored, 進入 is cleared,
 * and the obstacle and its 障礙物1(上) sibling are destroyed after 1.5 s.
 */
using UnityEngine;
using UnityEngine.Networking;
using XInputDotNetPure;

public class 障礙物Trigger : NetworkBehaviour {

    public Animator anim;
    [SyncVar]
    bool isin;
    [SyncVar]
    public bool Access;
    public string MySetTag = string.Empty;

    public Renderer[] ren = new Renderer[0];
    public Color[] FadeColor = new Color[0];

    Color dcolor = Color.red;
    void OnTriggerStay(Collider co)
    {
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator" && !Access)
        {
            isin = true;
            // The index is the sixth character of MySetTag, so that character must be a digit.
            // Awake puts the same tag on the grandparent.
            co.transform.parent.GetComponent<Player_Sync_障壁>().Play障壁s(int.Parse(MySetTag.Substring(5, 1)), isin);
        }        
    }
    void OnTriggerExit(Collider co)
    {
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator" && !Access)
        {
            isin = false;
            co.transform.parent.GetComponent<Player_Sync_障壁>().Play障壁s(int.Parse(MySetTag.Substring(5, 1)), isin);
        }
    }
	void Awake () {
        dcolor.a = 0;
        transform.parent.parent.gameObject.tag = MySetTag;
    }
    void Update()
    {
        for (int i = 0; i < ren.Length; i++)
        {
            if (ren[i].material.HasProperty("_Color"))
            {
                // FadeColor needs an entry per renderer. Otherwise the renderers fade to fully
                // transparent red.
                ren[i].material.color = Color.Lerp(ren[i].material.color, transform.parent.GetComponent<Animator>().GetBool("進入") && !Access ? FadeColor[i] : dcolor, Time.deltaTime * 3);
            }
        }

        if (Access)
        {
            anim.SetBool("進入",false);
            Destroy(transform.parent.FindChild("障礙物1(上)").gameObject,1.5f);
            Destroy(this.gameObject,1.5f);
        }
    }
}
