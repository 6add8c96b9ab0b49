/*
 * Turns a shark hitbox's trigger contact with a player into damage. It checks the player's
 * animator state, then takes full or blocked damage off the HP bar's fill and pushes the player
 * back along the shark's facing. Feedback plays through the player's sync components. Hitboxes
 * under the same parent share one hit, and the first one to land switches all of them off.
 */
using UnityEngine;
using UnityEngine.UI;

public class 惡鯊攻擊判定 : MonoBehaviour {
    public Transform RootTs;
    public AudioClip 擊中;
    public GameObject 擊中Eff;

    public AudioClip 擊中主角;
    public GameObject 擊中主角Eff;

    public int id;
    public bool OneHit;


    惡鯊攻擊判定[] 惡攻;
    public float 主角衝撞力度 = 5;

	void Awake () {
        // Knockback direction later comes from the first child of this transform, which is the
        // root's first child.
        RootTs = this.transform.root.GetChild(0);
        if (惡攻 == null)
        {
            // GetComponentsInChildren includes this component itself, so the group covers every
            // hitbox under the same parent.
            惡攻 = transform.parent.GetComponentsInChildren<惡鯊攻擊判定>();
        }
	}

    void OnTriggerEnter(Collider co)
    {
        if (OneHit)
            return;
        if (co.tag == "PlayerTarget" && co.transform.GetChild(0).GetChild(0).tag == "PlayerAnimator")
        {
            Animator ani = co.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
            CharMove cha = ani.transform.parent.parent.GetComponent<CharMove>();

            // A player who is dead, waiting to get up or rolling takes no hit, and the group's hit
            // is not used up.
            if (!ani.GetBool("死亡ing") && !ani.GetBool("死亡等待起身") && !ani.GetBool("翻滾ing"))
            {
                // Disables every collider in the group and then marks each one OneHit, so
                // OnTriggerEnter on any of them returns at once after this.
                foreach (惡鯊攻擊判定 sibling in 惡攻)
                {
                    sibling.OneHit = false;
                    sibling.GetComponent<Collider>().enabled = false;
                }
                foreach (惡鯊攻擊判定 sibling in 惡攻)
                {
                    sibling.OneHit = true;
                }

                if (!ani.GetBool("防禦"))
                {
                    // HP is an Image fill amount on a 0–1 scale, and an unblocked hit removes
                    // 0.05, so a full bar lasts 20 hits.
                    co.transform.FindChild("Cav主角UI相關/HP About/HP").GetComponent<Image>().fillAmount -= 0.05f;

                    // Knockback runs only while the bar stays above zero: a bar at 0.03 is clamped
                    // to 0 by fillAmount and gets no push.
                    if (co.transform.FindChild("Cav主角UI相關/HP About/HP").GetComponent<Image>().fillAmount > 0)
                    {
                        StartCoroutine(cha.被打僵直後退(RootTs.GetChild(0).forward, 主角衝撞力度));
                    }
                    StartCoroutine( cha.transform.root.GetComponent<遊戲初始化>( ).CamMot( 0.5f ) );
                    co.transform.parent.GetComponent<Player_Sync_Sound_or_Other>().PlaySound(id, 0f);
                    co.transform.parent.GetComponent<Player_Sync_Enable>().PlayEff(3, co.transform.position, co.transform.rotation);
                }
                else
                {
                    // A blocked hit still chips off 0.005, a tenth of the unblocked damage. It
                    // tells the monster AI it was blocked only when the parent animator has 判定被防禦
                    // set.
                    co.transform.FindChild("Cav主角UI相關/HP About/HP").GetComponent<Image>().fillAmount -= 0.005f;

                    if (transform.parent.GetComponent<Animator>().GetBool("判定被防禦"))
                    {
                        transform.GetComponentInParent<傷害顯示And怪物AI>().SetBool("被防禦", true);
                    }
                    StartCoroutine(cha.防禦後退(RootTs.GetChild(0).forward, 主角衝撞力度));
                    StartCoroutine( cha.transform.root.GetComponent<遊戲初始化>( ).CamMot( 0.2f ) );
                    co.transform.parent.GetComponent<Player_Sync_Sound_or_Other>().PlaySound(14, 0f);
                    co.transform.parent.GetComponent<Player_Sync_Enable>().PlayEff(4, ani.transform.FindChild("Dower").transform.position, Quaternion.identity);

                }
            }
        }
    }
}
