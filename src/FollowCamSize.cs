/*
 * Keeps a UI Image pinned over the world target tr. Each frame it projects tr plus offset through
 * cam and scales the image inversely with the camera distance. It then picks a sprite, from those
 * loaded in Awake, by the image's width. Nothing happens until tr and cam are set.
 */
using UnityEngine;
using UnityEngine.UI;
public class FollowCamSize : MonoBehaviour
{
    Image Myimg;
    public Transform tr;
    public Camera cam;

    public Vector3 offset = Vector3.zero;
    private Sprite[] sprarray;
    
    private int nowspriteIDTmp = 5;
    void Awake()
    {
        sprarray = Resources.LoadAll<Sprite>("on人物上_HitSystem");
        Myimg = GetComponent<Image>();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (tr == null || cam == null)
            return;

        Vector3 p = cam.WorldToScreenPoint(tr.position + offset);
        GetComponent<RectTransform>().position = p;

        float dis = Vector3.Distance(tr.position , cam.transform.position);

        GetComponent<RectTransform>().localScale = Vector3.one * (7.1249995f / dis) * 0.7f;

        // The width in hundreds gives the level: a width of 250 gives level 2 and sprite index 1.
        // Only levels 1 to 4 swap sprites, and only when the level changes.
        int nowSizeLV = (int)((GetComponent<RectTransform>().sizeDelta.x) / 100f);

        if (nowspriteIDTmp != nowSizeLV && nowSizeLV > 0 && nowSizeLV < 5)
        {
            nowspriteIDTmp = nowSizeLV;
            if(nowspriteIDTmp - 1 < sprarray.Length)
            {
                Myimg.sprite = sprarray[nowspriteIDTmp - 1];
            }
        }
    }
}
