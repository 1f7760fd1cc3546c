/*
 * Runs one round. It builds a pool of spawnable objects and activates one at timed intervals, with
 * the type picked by weighted random. It also speeds the game up over time, drains fuel and keeps
 * the score. Other scripts read and change its public hitPoints, fuel, gameSpeed and score. Ending
 * takes two stages: the first frame at zero hit points or fuel disables the controls and beam and
 * sets the static MovePlayer.gameOver flag, and EndGame runs four seconds later to freeze time and
 * show the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gameplay : MonoBehaviour
{
    [SerializeField]
    public GameObject[] spawnPoolTypes;
    [SerializeField]
    public GameObject redLight;

    [SerializeField]
    public float[] probabilities;

    public float score;

    private static int maxObjectsOnOneScreen = 12;
    [SerializeField]
    public GameObject gameOverMenu;
    public float hitPoints = 100;
    public float fuel = 100;
    public float gameSpeed = 0.2f;
    public float spawnInterval;

    GameObject[] objectsPool;
    public bool playing = true;
    public float spawnNext = 1;
    private float gameSpeedDelta;
    public float timeToSpawn;

    void Start()
    {
        // Type i owns the block from i*12 to i*12+11; with three types the pool holds 36 objects,
        // and type 1 sits at 12 to 23.
        objectsPool = new GameObject[maxObjectsOnOneScreen * spawnPoolTypes.Length];
        for (int i = 0; i < spawnPoolTypes.Length; i++)
        {
            for (int j = 0; j < maxObjectsOnOneScreen; j++)
            {
                objectsPool[i * maxObjectsOnOneScreen + j] = Instantiate(spawnPoolTypes[i]);
                objectsPool[i * maxObjectsOnOneScreen + j].SetActive(false);
            }
        }

        Time.timeScale = 1;
        spawnInterval = gameSpeed * 5f;
        Invoke("ActivateRedLight", 2f);
        ActivateObjectToSpawn();
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad > timeToSpawn)
        {
            ActivateObjectToSpawn();
        }

        // 10^0.8 is about 6.31 seconds, where the base-10000 log of elapsed time equals the
        // starting gameSpeed of 0.2, so the ramp begins without a jump.
        if (Time.timeSinceLevelLoad > Mathf.Pow(10, 0.8f))
        {
            // This is computed before gameSpeed moves, so it is the speed gained since the last
            // frame. Summed, spawnInterval works out to 1.2 minus the base-10000 log of the time,
            // for example 0.7 at 100 seconds. Speed stops rising at 1, reached at 10000 seconds.
            gameSpeedDelta = Mathf.Log(Time.timeSinceLevelLoad, 10000) - gameSpeed;

            if (gameSpeedDelta + gameSpeed < 1)
            {
                gameSpeed = Mathf.Log(Time.timeSinceLevelLoad, 10000);
            }

            spawnInterval -= gameSpeedDelta;
            // At an interval of 0.7 the next gap falls between 0.35 and 0.91 seconds; before the
            // ramp starts, spawnNext stays at 1.
            spawnNext = spawnInterval * Random.Range(0.5f, 1.3f);
        }

        if (hitPoints <= 0 || fuel <= 0)
        {
            fuel = 0;
            hitPoints = 0;
            gameSpeed = 0;
            CancelInvoke("ActivateObjectToSpawn");

            for (int i = 0; i < spawnPoolTypes.Length; i++)
            {
                for (int j = 0; j < maxObjectsOnOneScreen; j++)
                {
                    objectsPool[i * maxObjectsOnOneScreen + j].transform.position = new Vector3(9.21f, -4, 0);
                    objectsPool[i * maxObjectsOnOneScreen + j].GetComponent<ObjectSpawned>().isAttracted = false;
                    objectsPool[i * maxObjectsOnOneScreen + j].SetActive(false);
                }
            }

            // playing limits the one-time shutdown and the EndGame invoke to the first frame at
            // zero; later frames only re-park the pool.
            if (playing)
            {
                GameObject.Find("JoystickContainer").GetComponent<VJHandler>().enabled = false;
                GameObject.Find("AttractButton").GetComponent<Button>().enabled = false;
                GameObject.Find("Beam").SetActive(false);
                MovePlayer.gameOver = true;
                Invoke("EndGame", 4f);
            }

            playing = false;
        }
        else
        {
            // Score is hundredths of a second survived: 12.345 seconds gives 1234.
            score = Mathf.Floor(Time.timeSinceLevelLoad * 100);
        }

        // At speed 0.2 this drains 1 fuel per second. After game over gameSpeed is 0, so fuel
        // stays at 0.
        fuel -= gameSpeed * Time.deltaTime * 5;

    }

    void EndGame()
    {
        GameObject.Find("UFO").SetActive(false);
        Time.timeScale = 0;
        gameOverMenu.SetActive(true);
        // GetFloat returns 0 when no top score is stored, so any positive first score is saved and
        // reported.
        if (PlayerPrefs.GetFloat("TopScore") < score)
        {
            PlayerPrefs.SetFloat("TopScore", score);

            Social.ReportScore(
                (long)score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
                 {
                     Debug.Log("record");
                 }
            );
        }
        GameObject.Find("YourScoreText").GetComponent<Text>().text = "Game over\nYour Score:" + score;
        GameObject.Find("TopScoreText").GetComponent<Text>().text = "Top Score:" + PlayerPrefs.GetFloat("TopScore");

        GameObject.Find("PauseButton").GetComponent<Button>().enabled = false;
    }

    void ActivateObjectToSpawn()
    {
        timeToSpawn += spawnNext;
        int chosenType = Choose(probabilities);

        // Takes the first inactive copy of the chosen type. If all 12 are active nothing spawns,
        // though timeToSpawn has already moved on.
        for (int i = chosenType * maxObjectsOnOneScreen; i < (chosenType + 1) * maxObjectsOnOneScreen; i++)
        {
            if (!objectsPool[i].activeSelf)
            {
                // Rockets enter at a random height between -2 and 4; other objects enter at a
                // fixed height of -4.35.
                if (objectsPool[i].CompareTag("rocket"))
                {
                    objectsPool[i].transform.position = new Vector3(9.21f, UnityEngine.Random.Range(-2f, 4f), 1f);
                }
                else
                {
                    objectsPool[i].transform.position = new Vector3(9.21f, -4.35f, 0.5f);
                }

                objectsPool[i].GetComponent<ObjectSpawned>().isAttracted = false;
                objectsPool[i].GetComponent<ObjectSpawned>().inLightFlag = false;

                objectsPool[i].SetActive(true);
                break;
            }
        }
    }

    void ActivateRedLight()
    {
        GameObject.Find("Beam").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("Circle").GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// Weighted pick: with weights 2, 1, 1 the total is 4. A draw of 3.6 passes index 0 (leaving
    /// 1.6) and index 1 (leaving 0.6), then returns index 2.
    /// </summary>
    int Choose(float[] probs)
    {

        float total = 0;

        foreach (float elem in probs)
        {
            total += elem;
        }

        float randomPoint = Random.value * total;

        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        // Reached when Random.value is exactly 1 (its range is inclusive) or the weights sum to zero:
        // the last type is picked.
        return probs.Length - 1;
    }
}
