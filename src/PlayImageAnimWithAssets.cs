/*
 * Plays a flipbook on all child Images from every Sprite under Resources at ResourcesPath, at fps
 * frames per second. In Sprite mode, each frame swaps Image.sprite. In Materials mode, Awake
 * builds one additive material per sprite carrying that sprite's texture, and each frame swaps
 * Image.material. Start plays one pass and, with loop set, starts itself again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayImageAnimWithAssets : MonoBehaviour {

    public 播放頻道 播放_頻道;

    public string ResourcesPath = string.Empty;
    public float fps = 30f;

    [SerializeField]
    private Sprite[] sp;

    [SerializeField]
    private Material[] spformt;

    public bool loop = true;


   void Awake()
    {
        // With an empty or missing path this returns no frames; then Start plays nothing and does
        // not loop.
        sp = Resources.LoadAll<Sprite>(ResourcesPath);
        
        if (播放_頻道 == 播放頻道.Materials)
        {
            spformt = new Material[sp.Length];
            for (int i = 0; i < spformt.Length; i++)
            {
                // Instantiate gives each frame its own copy of the first child Image's material,
                // so changing the shader and texture leaves the original untouched.
                var mt = Instantiate(GetComponentInChildren<Image>().material);
                mt.shader = Shader.Find("Particles/Additive");
                spformt[i] = mt;
                spformt[i].mainTexture = sp[i].texture;

            }
        }

    }

   IEnumerator Start()
   {
       if (播放_頻道 == 播放頻道.Sprite)
       {
           foreach (var spTmp in sp)
           {
               foreach (Image img in GetComponentsInChildren<Image>())
               {

                   img.sprite = spTmp;
               }
               // At the default 30 fps this is about 0.033 s. The wait ends on a frame boundary,
               // so frames cannot advance faster than the game's frame rate.
               yield return new WaitForSeconds(1/fps);


           }
       }
       else if (播放_頻道 == 播放頻道.Materials)
       {
           foreach (var m in spformt)
           {
               foreach (Image img in GetComponentsInChildren<Image>())
               {
                   img.material = m;
               }
               yield return new WaitForSeconds(1 / fps);

           }
       }

       // With loop set and frames loaded, each finished pass starts a new coroutine.
       if (loop && sp.Length > 0)
           StartCoroutine(Start());
       else StopCoroutine(Start());

   }

}
