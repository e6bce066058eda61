/*
 * Shifts a background against the camera's horizontal movement each LateUpdate, easing it toward
 * the offset.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    public Transform background;
    public float speed;
    Transform cam;
    Vector3 previousCamPosition;


    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main.transform;
        previousCamPosition = cam.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        float calculoPosicaoCamera = previousCamPosition.x - cam.position.x;

        float parallax = background.position.x + calculoPosicaoCamera;

        Vector3 posicaoCenario = new Vector3(parallax, background.position.y, background.position.z);

        // If the camera moves 0.5 right, the target is 0.5 left; with speed 2 at 0.02 s the
        // background covers 0.04 of that, moving 0.02 left.
        background.position = Vector3.Lerp(background.position, posicaoCenario, speed * Time.deltaTime);

        previousCamPosition = cam.position;
    }
}
