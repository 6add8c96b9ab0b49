/*
 * Spawns the combo timing circle under 母物件 on request. Start polls every 0.3 seconds for the
 * PlayerAnimator. It then caches the animator, the player's CharMove transform, its camera, and
 * the 人物combo成功Eff particle system reached through that camera's follow chain. 圈圈Create relies on
 * all of these.
 */
using UnityEngine;
using System.Collections;

public class 節奏系統Manager : MonoBehaviour {

    public Animator 主角comboAnim;
    public ParticleSystem succPar;
    public GameObject 母物件;
    public GameObject combo節拍器;
    Transform 主角;

    Camera 主角cam;
    IEnumerator Start()
    {
        while(true)
        {
            if(GameObject.FindGameObjectWithTag("PlayerAnimator"))
            {
                主角comboAnim = GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<Animator>();
                主角 = 主角comboAnim.GetComponentInParent<CharMove>().transform;
                主角cam = 主角.GetComponent<CharMove>().主角Cam;
                succPar = 主角cam.GetComponent<SmoothFolow>().target.GetComponent<FollowTransform>().target.FindChild("人物combo成功Eff").GetComponent<ParticleSystem>();
                break;
            }
            else
                yield return new WaitForSeconds(0.3f);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public GameObject desTmp;
    public void 圈圈Create(float leng)
    {
        // Only one circle exists at a time: a new request destroys the previous one.
        if (desTmp != null)
        {
            Destroy(desTmp);
            desTmp = null;
        }
        GameObject go = Instantiate(combo節拍器);
        desTmp = go;
        go.transform.SetParent(母物件.transform);
        go.GetComponent<RectTransform>().localPosition = Vector3.zero;
        go.GetComponent<RectTransform>().localScale = Vector3.one * 0.57f;

        go.GetComponent<節奏系統_變小anim>().rootManager = GetComponent<節奏系統Manager>();
        // Expects comboState to print as a whole number, such as 3, which becomes the circle's 倍率.
        int nowState = int.Parse(主角comboAnim.GetFloat("comboState").ToString());
        if( nowState == 3)
        {
            go.GetComponent<節奏系統_變小anim>().Rate = 50;
        }
        else
        {
            go.GetComponent<節奏系統_變小anim>().Rate = 50;
        }
        // The circle shrinks over leng seconds, which is the animator state's length minus a
        // margin.
        go.GetComponent<節奏系統_變小anim>().最大長度 = leng;
        go.GetComponent<節奏系統_變小anim>().倍率 = nowState;
        go.GetComponent<節奏系統_變小anim>().AddCharacterFollowEff(主角,主角cam);
    }
}
