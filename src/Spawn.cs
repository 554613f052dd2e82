/*
 * Spawns enemies wave by wave and unlocks the next level once all waves are cleared. Update waits
 * out the pause between waves. It starts a SpawnInterval batch when spawnTimer has passed and
 * fewer enemies than the wave's total have spawned. It moves to the next wave once every enemy has
 * spawned and Enemy.enemies is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Random = UnityEngine.Random;

public class Spawn : MonoBehaviour
{
    public string level;

    public UnityEngine.UI.Text waveLabel;

    private float spawnDelay = 3f;
    private float waveDelay = 5f;
    public float waveTimer;

    private bool isWin = false;


    [Serializable]
    public class Wave
    {
        public EnemyObjects[] enemiesCount;
        public WaveEnemy[] interval;

        /// <summary>
        /// This is the number of enemies a wave must spawn before it can end: the sum of every
        /// entry's count.
        /// </summary>
        public int SpawnedCount
        {
            get
            {
                int c = 0;
                foreach (WaveEnemy e in interval)
                    c += e.count;

                return c;
            }
        }

        /// <summary>
        /// This also sums the counts, used as seconds. SpawnInterval waits one second after each
        /// enemy, so counts of 3 and 2 give 5, about the time one batch takes.
        /// </summary>
        public float IntervalTime
        {
            get
            {
                float c = 0f;
                foreach (WaveEnemy e in interval)
                    c += e.count;

                return c;
            }
        }
    }

    [Serializable]
    public class WaveEnemy
    {
        public GameObject enemy;
        public int count;
        public float speed;
    }

    [Serializable]
    public class EnemyObjects
    {
        public GameObject enemy;
    }


    public Wave[] waves;


    private int currentWave;
    private int spawnedCount;
    private float spawnTimer;

    void Awake()
    {
        if (waves.Length == 0)
            return;

        // For example, level 2 gives 50 + 30 * 7 = 260 gold, and level 30 and above get a flat
        // 500.
        if (WorldInput.level < 30)
        { WorldController.gold = 50 + 30 * (WorldInput.level + 5); }
        else
        { WorldController.gold = 500; }

        StartCoroutine(WaveSound());
    }

    void Start()
    {

        foreach (var wave in waves)
        {
            foreach (var waveEnemy in wave.interval)
            {
                // This writes to the prefab's component, so when one prefab appears in several
                // entries the last speed wins until SpawnInterval sets it again before each spawn.
                waveEnemy.enemy.GetComponent<Enemy>().speed = waveEnemy.speed;
            }
        }


    }

    private IEnumerator WaveSound()
    {
        yield return new WaitForSeconds(.2f);

        if (WorldController.isPVP && WorldController.isOnline)
        {
            waveLabel.text = (currentWave + 1) + "/" + '\u221E';
        }
        else
        {
            Debug.Log("Current Wave : " + (currentWave + 1) + "/" + waves.Length);
        }


        // The if/else below is the body of this unbraced if, so it runs only outside online PvP.
        if (!(WorldController.isPVP && WorldController.isOnline))
        if (currentWave < waves.Length)
        {
            waveLabel.text = (currentWave + 1) + "/" + waves.Length;
        }
        else
        {
            waveLabel.text = (currentWave) + "/" + waves.Length;
        }


        yield return new WaitForSeconds(3);
        GameSoundController.instance.PlayStartWave();
    }

    void Update()
    {
        if (currentWave > waves.Length)
        {
            isWin = true;
            PlayerPrefs.SetInt("Level" + (WorldInput.level + 1), 1);
            StartCoroutine(LoadMainMenu());
            return;
        }

        // waveTimer holds the end of the pause between waves, and nothing below runs until that
        // time passes.
        if (waveTimer > Time.timeSinceLevelLoad)
            return;

        // isWin stops this from firing again on later frames while the scene load is pending. At
        // level 3 the key written is Level4.
        if (currentWave >= waves.Length && Enemy.enemies.Count == 0 && isWin == false && WorldController.lives > 0)
        {
            isWin = true;
            PlayerPrefs.SetInt("Level" + (WorldInput.level + 1), 1);
            StartCoroutine(LoadMainMenu());
            return;
        }

        // currentWave equals waves.Length after the last wave, which leaves only the win check
        // above.
        if (waves.Length == 0 || waves.Length == currentWave)
            return;

        if (spawnedCount == waves[currentWave].SpawnedCount && Enemy.enemies.Count == 0)
        {
            spawnedCount = 0;
            
            if (WorldController.isPVP && WorldController.isOnline)
                currentWave = Mathf.Min(currentWave + 1, waves.Length);
            else
                currentWave = Mathf.Min(currentWave + 1, waves.Length);


            if (currentWave < waves.Length)
            {
                waveLabel.text = (currentWave + 1) + "/" + waves.Length;
            }
            else
            {
                waveLabel.text = (currentWave) + "/" + waves.Length;
            }

            GameSoundController.instance.PlayStartWave();

            // No pause is set after the last wave, so the win check can run on the next frame.
            if (waves.Length == currentWave)
                return;

            waveTimer = Time.timeSinceLevelLoad + waveDelay;
            return;
        }


        if (Time.timeSinceLevelLoad > spawnTimer)
        {
            if (spawnedCount < waves[currentWave].SpawnedCount)
            {
                StartCoroutine(SpawnInterval(waves[currentWave].interval));

                // For example, counts of 3 and 2 schedule the next check 3 + 5 = 8 seconds later,
                // after that batch has finished.
                spawnTimer = Time.timeSinceLevelLoad + spawnDelay + waves[currentWave].IntervalTime;
            }
        }
    }

    private IEnumerator LoadMainMenu()
    {
        yield return new WaitForSeconds(.1f);
        Resources.UnloadUnusedAssets();
        Application.LoadLevel(0);
    }

    private IEnumerator SpawnInterval(WaveEnemy[] interval)
    {
        foreach (WaveEnemy waveEnemy in interval)
        {
            for (int i = 0; i < waveEnemy.count; i++)
            {
                waveEnemy.enemy.GetComponent<Enemy>().speed = waveEnemy.speed;
                SpawnEnemy(waveEnemy.enemy);
                yield return new WaitForSeconds(1);
            }
        }
    }

    private void SpawnEnemy(GameObject enemyPrefab)
    {
        // spawnedCount rises here for each instance, so a batch that is still running counts
        // toward the wave total.
        Enemy e = Instantiate(enemyPrefab).GetComponent<Enemy>();
        e.transform.position = this.transform.position;
        e.level = level;
        spawnedCount++;

        // The tag depends on level and online state. Online PvP2 also moves the enemy to layer 8,
        // and any other level keeps the prefab's tag.
        if (string.Equals(level, "PvP1") && WorldController.isOnline)
        {
            e.gameObject.tag = "enemy1";
        }
        else if (string.Equals(level, "PvP2") && WorldController.isOnline)
        {
            e.gameObject.tag = "enemy2";
            e.gameObject.layer = 8;
        }
        else if (string.Equals(level, "PvP2") && !WorldController.isOnline)
        {
            e.gameObject.tag = "enemy2";
        }
    }
     

}
