/*
 * Eases the main camera toward a followed transform each LateUpdate and holds it near left, right
 * and bottom limit markers. It also plays one-shot sound effects on a shared AudioSource for other
 * scripts.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public Transform mininintransform;
    Camera cam;
    public float speedCam;
    public Transform LimiteCamEsq;
    public Transform LimiteCamDir;
    public Transform LimiteCamSup;
    public Transform LimiteCamBot;

    [Header("Audios")]
    public AudioSource sfxSource;
    public AudioClip JumpFX;
    public AudioClip LixoFX;
    public AudioClip DanoFX;
    public AudioClip PauseFX;
    public AudioClip MorteFX;

    void Start()
    {
        cam = Camera.main;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// LateUpdate runs after the target has moved this frame.
    /// </summary>
    void LateUpdate(){
         float minhaposicao_em_X = mininintransform.position.x;
        float minhaposicao_em_Y = mininintransform.position.y;

        // A limit replaces the target position only once the camera itself is past it. The camera
        // can therefore drift over a limit and is then eased back to it.
        if(cam.transform.position.x < LimiteCamEsq.position.x){
            if(mininintransform.position.x < LimiteCamEsq.position.x)
            {
                minhaposicao_em_X = LimiteCamEsq.position.x;
            }
        }
        if(cam.transform.position.x > LimiteCamDir.position.x)
        {
            if(mininintransform.position.x > LimiteCamDir.position.x)
            {
                minhaposicao_em_X = LimiteCamDir.position.x;
            }
        }


        if(cam.transform.position.y < LimiteCamBot.position.y)
        {
            if(mininintransform.position.y < LimiteCamBot.position.y)
            {
                minhaposicao_em_Y = LimiteCamBot.position.y;
            }
        }

        Vector3 posicao_mini = new Vector3(minhaposicao_em_X, minhaposicao_em_Y, cam.transform.position.z);
        // Lerp covers a fraction speedCam × deltaTime of the gap per frame: speedCam 5 at 0.02 s
        // closes 10%.
        cam.transform.position = Vector3.Lerp(cam.transform.position, posicao_mini, speedCam * Time.deltaTime);
    }

    public void playSFX(AudioClip sfxClip, float volume){
        sfxSource.PlayOneShot(sfxClip, volume);
    }
}
