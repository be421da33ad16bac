/*
 * Runs endless timed waves for survival mode. Update counts down timeBetweenWaves and starts a
 * SpawnWave coroutine at zero; skipWave starts one early and pays money in proportion to the time
 * left. Each wave takes its size and pacing from waveIndex through Randomizer and draws enemies
 * from ObjectPooler. Timer calls GameManager.WinLevel once it drops below zero while isTimeToWin
 * is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class WaveSpawnerSurvival : MonoBehaviour
{
    public EnemyType[] enemyTypes;
    public static int EnemiesAlive = 0;
    public static int waveIndex;
    public Text waveCountdownText;
    public Text enemiesAliveText;

    public int startWave;
    private int amountToPaid;
    public Button NextWave;
    public Text nextWaveMoney;

    public bool isTimeToWin;

    public Text TimerText;

    public GameManager gameManager;

    public float timeBetweenWaves = 5.0f;
    private float countdown = 5.0f;
    public int maxPaid = 500;
    public float yMinSpawnPos = -5;
    public float yMaxSpawnPos = 5;
    public float xSpawnPos = -10;

    public float Timer = 300f;


    void Start()
    {
        // These are static and keep their values across scene loads, so they are reset here.
        waveIndex = startWave;
        EnemiesAlive = 0;
        StartCoroutine(SpawnWave());
    }

    public void StartNextWave()
    {
        StartCoroutine(SpawnWave());
    }

    void Update()
    {
        Timer -= Time.deltaTime;
        if (TimerText != null)
        {
            // "{00:00}" formats argument 0 as at least two rounded digits, so 299.6 shows as "300"
            // and 4.2 as "04".
            TimerText.text = string.Format("{00:00}", Timer);
        }
        if (Timer < 0 && isTimeToWin)
        {
            if (Timer <= 0)
            {
                gameManager.WinLevel();
                // Clearing isTimeToWin makes WinLevel fire only once.
                isTimeToWin = false;
                Debug.Log("WON");

            }
        }

        if (countdown <= 0)
        {
            StartCoroutine(SpawnWave());
            // Several SpawnWave coroutines can run at once, since this line, skipWave and
            // StartNextWave each start one without waiting for the last.
            countdown = timeBetweenWaves;
        }
        countdown -= Time.deltaTime;
        // Clamped at 0, so the display never goes negative and the zero check above fires on the
        // next frame.
        countdown = Mathf.Clamp(countdown, 0, Mathf.Infinity);
        waveCountdownText.text = string.Format("{00:00}", countdown);
        enemiesAliveText.text = EnemiesAlive.ToString();

        //Custom ----
        amountToPaid = Mathf.RoundToInt(maxPaid * countdown);
        // amountToPaid is maxPaid per second left, so 4.2 s at 500 gives 2100; skipWave pays it.
        nextWaveMoney.text = "$ " + amountToPaid.ToString();

        // The button shows only with 0.2 to 15 s left.
        if (countdown <= 15f && countdown >= 0.2f)
        {
            NextWave.interactable = true;
            NextWave.gameObject.SetActive(true);

        }
        else
        {
            NextWave.interactable = false;
            NextWave.gameObject.SetActive(false);
        }

    }

    public void skipWave()
    {
        StartCoroutine(SpawnWave());
        PlayerStats.Money += amountToPaid;
        countdown = timeBetweenWaves;

    }

    IEnumerator SpawnWave()
    {
        PlayerStats.Rounds++;

        // Count and interval use waveIndex before the increment below, but GetSpawnableTypes sees
        // the incremented value.
        int enemyCount = Randomizer.GetEnemyCount(waveIndex);
        float spawnInterval = Randomizer.GetSpawnInterval(waveIndex);

        Debug.Log("Spawning wave " + waveIndex + " - Count: " + enemyCount + " - Interval: " + spawnInterval + "Round" + PlayerStats.Rounds);

        waveIndex++;
        while (enemyCount > 0)
        {
            SpawnEnemy();

            enemyCount--;

            // Each gap is random between half and twice the interval, e.g. 0.77 to 3.07 s for an
            // interval of 1.54.
            yield return new WaitForSeconds(Random.Range(spawnInterval * 0.5f, spawnInterval * 2f));
        }
    }
    private void SpawnEnemy()
    {
        List<EnemyType> spawnableTypes = GetSpawnableTypes();
        int spawnIndex = Randomizer.GetWeightedIndex(spawnableTypes);

        GameObject newEnemy = ObjectPooler.SharedInstance.GetPooledObject(spawnableTypes[spawnIndex].enemy.name);
        // A null from an exhausted, non-expanding pool skips this enemy, but the wave still counts
        // it down.
        if (newEnemy != null)
        {
            newEnemy.transform.position = GetSpawnPosition();
            newEnemy.transform.rotation = Quaternion.identity;
            newEnemy.SetActive(true);

        }
    }

    Vector2 GetSpawnPosition()
    {
        return new Vector2(xSpawnPos, Random.Range(yMinSpawnPos, yMaxSpawnPos));
    }

    List<EnemyType> GetSpawnableTypes()
    {
        List<EnemyType> types = new List<EnemyType>();
        foreach (EnemyType type in enemyTypes)
        {
            // A type becomes spawnable from its waveStart onward; the list must not be empty,
            // because GetWeightedIndex reads its first entry.
            if (type.waveStart <= waveIndex)
            {
                types.Add(type);
            }
        }
        return types;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawLine(new Vector3(xSpawnPos, yMinSpawnPos), new Vector3(xSpawnPos, yMaxSpawnPos));
    }



}
