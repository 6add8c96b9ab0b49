/*
 * Plays a shader effect on a monster's renderer. On entry every material gets 怪物HP's effshader
 * with its dissolve and normal textures. A coroutine on the nearest UseTimeCounter up the
 * hierarchy then reapplies them after startlate, turns the renderer on, and after waitlate puts
 * back 怪物HP.nowShader.
 */
using UnityEngine;
using System.Collections;

public class Setshader : StateMachineBehaviour
{
    /// <summary>
    /// Found on first entry from the nearest 怪物HP up the hierarchy, then reused on later entries.
    /// </summary>
    [SerializeField, HideInInspector]
    private 怪物HP my怪物HP;
    public float startlate;
    public float waitlate;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (!my怪物HP)
        {
            my怪物HP = animator.GetComponentInParent<怪物HP>();
        }
        // Renderer.materials gives this renderer its own material instances, so the swap does not
        // reach other renderers. Materials without a shader are skipped here.
        Material[] Mats = animator.GetComponent<Renderer>().materials;
        for (int i = 0; i < Mats.Length; i++)
        {
            if (Mats[i].shader)
            {
                Mats[i].shader = my怪物HP.effshader;
                Mats[i].SetTexture("_DissolveTexture", my怪物HP.EffShaderAboutTexture.maskTexture);
                Mats[i].SetTexture("_BumpMap2", my怪物HP.EffShaderAboutTexture.normalTexture);
            }
        }
        animator.GetComponentInParent<UseTimeCounter>().StartCoroutine(startsetCutShader(animator));
	}
    IEnumerator startsetCutShader(Animator animator)
    {
        yield return new WaitForSeconds(startlate);
        // This pass changes every material without the shader check. Because the renderer is
        // enabled only here, a renderer that starts disabled shows up startlate seconds after
        // entry.
        Material[] material = animator.GetComponent<Renderer>().materials;
        for (int i = 0; i < material.Length; i++)
        {
            material[i].shader = my怪物HP.effshader;
            material[i].SetTexture("_DissolveTexture", my怪物HP.EffShaderAboutTexture.maskTexture);
            material[i].SetTexture("_BumpMap2", my怪物HP.EffShaderAboutTexture.normalTexture);
        }
        animator.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(waitlate);
        for (int i = 0; i < material.Length; i++)
        {
            animator.GetComponent<Renderer>().materials[i].shader = my怪物HP.nowShader;
        }
    }
}
