using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A monster's HP and HP bar. HP changes reach every peer by RPC (傷害顯示And怪物AI, 惡鯊登場設定), so each
/// peer sets the AI bool 已死亡 itself when HP runs out; the death state then destroys the monster.
/// </summary>
public class 怪物HP : MonoBehaviour {

    public float HpValue = 1000;
    float MaxHp;
    public Image HpImage;
    // The local player's Animator; the sync state scripts ask its 遊戲初始化 whether this peer is the host.
    public Animator anim;

    public Shader effshader, nowShader;
    public EffShaderAboutTextures EffShaderAboutTexture;
    [System.Serializable]
    public struct EffShaderAboutTextures {
        public Texture maskTexture;
        public Texture normalTexture;
    }

    Animator aiAnim;
    bool 已死亡;

    void Awake() {
        MaxHp = HpValue;
        aiAnim = transform.GetChild(0).GetComponent<Animator>();
    }

    IEnumerator Start() {
        while (!GameObject.FindGameObjectWithTag("PlayerAnimator")) {
            yield return new WaitForSeconds(0.5f);
        }
        anim = GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<Animator>();
    }

    void Update() {
        HpImage.fillAmount = HpValue / MaxHp;

        if (HpValue <= 0 && !已死亡) {
            已死亡 = true;
            aiAnim.SetBool("已死亡", true);
        }
    }
}
