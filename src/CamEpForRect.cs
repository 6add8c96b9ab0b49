using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes this camera by jittering its viewport rect.
/// </summary>
public class CamEpForRect : MonoBehaviour {

    public static CamEpForRect sc;

    Camera cam;
    Rect orgRect;

    void Awake() {
        sc = this;
        cam = GetComponent<Camera>();
        orgRect = cam.rect;
    }

    /// <summary>
    /// After 延遲 seconds, moves the rect's x and y by up to ±幅度 every frame for 持續時間 seconds,
    /// then puts it back.
    /// </summary>
    public void 震動(float 持續時間, float 延遲, float 幅度) {
        StartCoroutine(晃(持續時間, 延遲, 幅度));
    }

    IEnumerator 晃(float 持續時間, float 延遲, float 幅度) {
        yield return new WaitForSeconds(延遲);
        float t = 0;
        while (t < 持續時間) {
            cam.rect = new Rect(orgRect.x + Random.Range(-幅度, 幅度), orgRect.y + Random.Range(-幅度, 幅度), orgRect.width, orgRect.height);
            yield return new WaitForSeconds(0f);
            t += Time.deltaTime;
        }
        cam.rect = orgRect;
    }
}
