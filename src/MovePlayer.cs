/*
 * Moves the UFO with the virtual joystick and scales the beam with the UFO's height. Once Gameplay
 * sets the static gameOver flag, it instead sinks the UFO toward a fixed point, shakes it and
 * spawns one explosion.
 */
using UnityEngine;

using DG.Tweening;

public class MovePlayer : MonoBehaviour
{
    public VJHandler jsMovement;
    public float moveSpeed = 5f;
    public GameObject explosion;


    private float xMin, xMax, yMin, yMax;
    private Vector3 direction;


    public static bool gameOver = false;
    private bool fGameOver;

    void Awake()
    {
        fGameOver = false;
        // The static flag outlives scene loads, so each new scene clears it here.
        gameOver = false;
    }

    void Update()
    {
        if (!gameOver)
        {
            direction = jsMovement.InputDirection;

            if (direction.magnitude != 0)
            {
                transform.position += direction * moveSpeed;

                transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMin, xMax),
                                        Mathf.Clamp(transform.position.y, yMin, yMax),
                                        transform.position.z);

                // Beam scale is (y+2)*0.117+0.35, kept within 0.35 to 1: at the lowest y of -1.3
                // it is about 0.43, and it reaches 1 from about y 3.56.
                GameObject.Find("Beam").transform.localScale = new Vector3(Mathf.Clamp((transform.position.y+2) * 0.117f + 0.35f, 0.35f, 1), Mathf.Clamp((transform.position.y + 2) * 0.117f + 0.35f, 0.35f, 1), 1);
            }
        }
        else
        {
            float step = moveSpeed * 30 * Time.deltaTime;
            // Moves toward (2, -3, 1) at thirty times moveSpeed units per second.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(2, -3, 1), step);
            transform.DOShakeRotation(2.5f, new Vector3(0f, 0f, 20f), 1, 30f, true);

            if (!fGameOver)
            {
                GameObject explosionClone = (GameObject)Instantiate(
                                                    explosion,
                                                    transform.position + transform.forward * 2,
                                                    transform.rotation);
                explosionClone.transform.parent = this.transform;
                // fGameOver limits this to one explosion per game over.
                fGameOver = !fGameOver;
            }
        }

    }

    void Start()
    {
        DOTween.Init();

        Invoke("OffAnim", 2f);

        // Equal x limits lock the UFO horizontally, so only its height changes, between -1.3 and
        // 3.75.
        xMax = transform.position.x;
        xMin = transform.position.x;
        yMax = 3.75f;
        yMin = -1.3f;
    }

    private void OffAnim()
    {
        GetComponent<Animator>().enabled = false;
    }
}
