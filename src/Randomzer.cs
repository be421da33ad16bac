/*
 * Static wave formulas, and a weighted pick over EnemyType entries, used by the survival spawner.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemyType
{
    public string name;
    public GameObject enemy;
    public int waveStart;
    public float weight;
}
public class Randomizer
{
    
    public static float GetSpeedMultiplier(float x)
    {
        return x;
    }

    public static float GetSpawnInterval(float x)
    {
        x /= 1.5f;
        // For wave 3, x becomes 2, 2^1.2 ≈ 2.30 and sin 2 ≈ 0.91, so the interval is 8 / 5.21 ≈
        // 1.54 s.
        return 1f / (Mathf.Pow(x, 1.2f) + 2f + Mathf.Sin(x)) * 8f;
    }

    public static int GetEnemyCount(float x)
    {
        x /= 0.6f;
        // Wave 0 gives 5; for wave 3, x is 5, so 6.90 + 5 − 0.96 ≈ 10.94, which truncates to 10.
        return (int)(Mathf.Pow(x, 1.2f) + 5f + Mathf.Sin(x));
    }
    
    public static int GetWeightedIndex(List<EnemyType> types)
    {
        float totalWeight = 0f;
        
        foreach (EnemyType enemyType in types)
        {
            totalWeight += enemyType.weight;
        }
        
        float rand = Random.value * totalWeight;
        int index = 0;
        float currentWeight = types[0].weight;
        
        // Walks the running sum until it reaches rand; with weights 1 and 3, a rand up to 1 picks
        // index 0 and anything above picks index 1. The list must not be empty, since types[0] is
        // read.
        while (rand > currentWeight && index < types.Count - 1)
        {
            index++;
            currentWeight += types[index].weight;
        }
        return index;
    }

}
