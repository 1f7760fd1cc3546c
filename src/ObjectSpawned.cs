/*
 * Moves one pooled object each frame while time is not paused. The object scrolls left at a rate
 * tied to Gameplay's gameSpeed, or, when attracted and not a rocket, flies toward the UFO.
 * Biomaterial flips its facing at random intervals and changes speed with it, and rockets keep
 * their flare sound going while they fly.
 */
using UnityEngine;

public class ObjectSpawned : MonoBehaviour
{
    public float objectSpeedFactor = 8f;
    public bool inLightFlag;
    private float speed;

    public bool isAttracted;

    private float timeRevert;
    private bool rightDirection;

    private SoundController _soundController;

    // Start is called before the first frame update
    void Start()
    {
        _soundController = FindObjectOfType<SoundController>();
        speed = GameObject.Find("Gameplay").GetComponent<Gameplay>().gameSpeed;
        timeRevert = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale != 0)
        {
            speed = GameObject.Find("Gameplay").GetComponent<Gameplay>().gameSpeed;

            // Rockets ignore isAttracted and always keep scrolling.
            if (!isAttracted || CompareTag("rocket"))
            {
                if (CompareTag("biomaterial"))
                {
                    // timeRevert starts at 1, so the first flip comes one second after level load,
                    // then every 0.5 to 1.2 seconds.
                    if (Time.timeSinceLevelLoad > timeRevert)
                    {
                        Revert();
                        timeRevert = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.5f, 1.2f);
                    }

                    // Both branches move left; facing only picks the rate, which doubles when
                    // rightDirection is set.
                    if (rightDirection)
                    {
                        MoveObject(2);
                    }
                    else
                    {
                        MoveObject(1);
                    }
                }
                else if (CompareTag("rocket"))
                {
                    if (null != _soundController)
                    {
                        _soundController.PlayRocketFlare();
                    }
                    
                    MoveObject(2);
                }
                else
                {
                    MoveObject(2);
                }
            }
            else
            {
                // Heads for the UFO's x and y with z 1, closing at 3.2 units per second when speed
                // is 0.2.
                transform.position = Vector3.MoveTowards(
                                    transform.position,
                                    new Vector3(GameObject.Find("UFO").transform.position.x, GameObject.Find("UFO").transform.position.y, 1),
                                    speed * 2 * Time.deltaTime * objectSpeedFactor);
            }
        }
    }

    void Revert()
    {
        // Any scale x other than 1 is set back to 1.
        if (transform.localScale.x == 1)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            rightDirection = true;
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            rightDirection = false;
        }
    }

    private void MoveObject(float k)
    {
        // Each second the object moves k*objectSpeedFactor*speed to the left, which is 3.2 units
        // at k 2 and speed 0.2. Its z is reset to 0.5.
        transform.position = new Vector3(transform.position.x - Time.deltaTime * (k * objectSpeedFactor * speed),
                                        transform.position.y,
                                        0.5f);
    }
}
