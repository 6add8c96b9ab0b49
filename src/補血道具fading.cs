/*
 * Fades a pickup in. Every 0.015s the light range grows by 0.03 until it reaches 3.53, and the
 * outline alpha rises. Once the material is nearly opaque, it switches to opaque rendering.
 */
using UnityEngine;
using System.Collections;

public class 補血道具fading : MonoBehaviour {
	public Light point;
	public Renderer ren;
	public SimpleFadeOutLine simp;
	// Use this for initialization
	void Start () {
		StartCoroutine (FadeLight ());
	}
	IEnumerator FadeLight(){
		while (point.range < 3.53f) {
			point.range += 0.03f;
			// Each step adds 1.601/255 to the alpha.
			simp.setColor += new Color(0, 0, 0, 1.601f) / 255;
			yield return new WaitForSeconds(0.015f);
			if(ren.material.color.a >= 0.95f && ren.material.GetInt("_ZWrite") != 1 ){
				RenderModeChange();
			}
		}
	}
	void RenderModeChange(){
		Material m = ren.material;
		m.SetInt("_SrcBlend",  1);
		m.SetInt("_DstBlend",  0);
		m.SetInt("_ZWrite", 1);
		m.DisableKeyword("_ALPHATEST_ON");
		m.DisableKeyword("_ALPHABLEND_ON");
		m.DisableKeyword("_ALPHAPREMULTIPLY_ON");
		// -1 uses the shader's default render queue.
		m.renderQueue = -1;
	}
}
