/*
 * Third-person follow camera. In LateUpdate it eases its yaw toward the target's yaw and its
 * height toward target y + height. It places itself distance units behind along that eased yaw.
 * With use矯正 set, it pulls in front of certain scene geometry hit by a linecast, then fixes its y
 * and looks at the target. MachCameraDistanceSize reads distance from here.
 */
using UnityEngine;

public class SmoothFolow : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    public bool use矯正 = true;
    private float difference;

    public float Targetdifference = -1f;

    void LateUpdate()
    {

        if (!target)
        {
            return;
        }
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // The damping times deltaTime is the fraction covered per frame. rotationDamping 3 at 60
        // fps closes about 5% of the yaw gap each frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // currentHeight is the camera's own y, so campos.y is currentHeight.
        var campos = target.position - (currentRotation * Vector3.forward * distance + new Vector3(0, target.position.y - currentHeight, 0));
        transform.position = campos;


        if (use矯正)
        {

            // The linecast starts at the target's x and z at the camera's own height and ends at
            // the camera.
            var fixVector = target.transform.position - new Vector3(0, target.position.y - currentHeight, 0);
            RaycastHit hit;
            if (Physics.Linecast(fixVector, transform.position, out hit))
            {

                difference = Mathf.LerpUnclamped(difference, Targetdifference, Time.smoothDeltaTime * 5f);
                // Only colliders on layer 場景 pull the camera in. Colliders named 停車場, tagged 路燈,
                // or carrying a Terrain or MeshCollider are ignored, so the camera can end up
                // behind them.
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("場景") && hit.collider.gameObject.name != "停車場" && hit.collider.gameObject.tag != "路燈" && !hit.collider.gameObject.HasComponent<Terrain>() && !hit.collider.gameObject.HasComponent<MeshCollider>())
                {

                    var dis = Vector3.Distance(fixVector, hit.point);
                    // For a hit 3 units from fixVector, the camera goes 3 units behind the target
                    // along target.forward instead of the eased yaw. Its y here is replaced just
                    // below.
                    campos = target.position - (target.forward * dis + new Vector3(0, -currentHeight, 0));
                    transform.position = campos;

                }

            }
            else
                difference = Mathf.LerpUnclamped(difference, 0f, Time.smoothDeltaTime * 5f);

        }



        // y is forced to the eased height in every branch, including after a pull-in.
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);



        // LookAt runs last so it aims from the final position.
        transform.LookAt(target);

    }

}
