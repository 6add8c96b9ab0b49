/*
 * Shows a combo hit count as one or two digit images plus a state label, using the Hit or Finish
 * sprite sets that Awake loads from Resources. Start lays out the digits once. Update reruns Start
 * whenever HitFinished differs from the value last drawn, so flipping that flag repaints the count
 * in the other style.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hit數字控制 : MonoBehaviour
{

    public Image[] CountArr = new Image[2];
    Image Stateimage;
    Sprite[] HitDCount = new Sprite[10];
    Sprite[] FinishDCount = new Sprite[10];
    Sprite Hit, Finish;

    public bool HitFinished;
    bool renewHitType;
    public int HitCount;
    void Awake()
    {
        Stateimage = transform.FindChild("mo/State").GetComponent<Image>();
        Hit = Resources.Load<Sprite>("combo數字/HIT");
        Finish = Resources.Load<Sprite>("combo數字/FINISH");
        for (int i = 0; i <= 9; i++)
        {
            HitDCount[i] = Resources.Load<Sprite>("combo數字/Hit_" + (i).ToString());
            FinishDCount[i] = Resources.Load<Sprite>("combo數字/Finish_" + (i).ToString());
        }
    }

    void Start()
    {
        // A count of zero destroys the object, but Destroy takes effect after the frame, so the
        // rest of Start still runs.
        if (HitCount == 0)
        {
            Destroy(gameObject);
        }
        // Clamped to 99 so the count fits the two digit images.
        if (HitCount > 99)
        {
            HitCount = 99;
        }

        CountArr[1].enabled = HitCount > 9 ? true : false;
        // Two-digit counts move the label to a different x offset.
        Stateimage.GetComponent<RectTransform>().localPosition = HitCount > 9 ? new Vector2(-1.9f, -7.51f) : new Vector2(1.4f, -7.51f);
        if (HitCount > 9)
        {
            if (!HitFinished)
            {
                // Digits come from the decimal string: 47 puts the tens digit 4 in CountArr[1] and
                // the ones digit 7 in CountArr[0].
                CountArr[1].sprite = HitDCount[int.Parse(HitCount.ToString().Substring(0, 1))];
                CountArr[0].sprite = HitDCount[int.Parse(HitCount.ToString().Substring(1, 1))];
            }
            else
            {
                CountArr[1].sprite = FinishDCount[int.Parse(HitCount.ToString().Substring(0, 1))];
                CountArr[0].sprite = FinishDCount[int.Parse(HitCount.ToString().Substring(1, 1))];
                Stateimage.sprite = Finish;
            }

        }
        else
        {
            if (!HitFinished)
            {
                CountArr[0].sprite = HitDCount[int.Parse(HitCount.ToString().Substring(0, 1))];
            }
            else
            {
                CountArr[0].sprite = FinishDCount[int.Parse(HitCount.ToString().Substring(0, 1))];
                Stateimage.sprite = Finish;
            }

        }

        renewHitType = HitFinished;
    }

    void Update()
    {
        if (renewHitType != HitFinished)
            Start();
    }
}
