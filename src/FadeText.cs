/*
 * Shows the static fadeTx in this UI Text when another script sets the static fade to true. Update
 * eases the alpha toward 1 while fade is on and toward 0 otherwise. closeFade writes the text,
 * waits 2 s, then clears fade; closinfFading keeps only one closeFade running at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeText : MonoBehaviour {

    public static bool fade;
  
    public static string fadeTx = string.Empty;

    private Color mycolor;

    private Color nowcolor;

    private bool closinfFading;

	// Use this for initialization
	void Start () {
        mycolor = GetComponent<Text>().color;
        nowcolor = mycolor;

    }
	
	// Update is called once per frame
	void Update () {
        nowcolor.a = fade ? 1 : 0;
        // At 60 fps, Time.deltaTime*3 is about 0.05, so each frame covers about a twentieth of the
        // remaining alpha gap.
        GetComponent<Text>().color = Color.LerpUnclamped(GetComponent<Text>().color, nowcolor, Time.deltaTime*3);
        if (fade&&!closinfFading) 
        {
            closinfFading = true;
            StartCoroutine(closeFade());
        }
        

	}

    IEnumerator closeFade()
    {
        // The text is read only once, here, so a change to fadeTx during the 2 s window does not
        // show.
        GetComponent<Text>().text = fadeTx;
        yield return new WaitForSeconds(2);
        fade = false;
        closinfFading = false;

    }


}
