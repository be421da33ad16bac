using UnityEngine;

/// <summary>
/// Spawner of the story stages. Enemies count themselves in and out of EnemiesAlive.
/// </summary>
public class WaveSpawner : MonoBehaviour
{
    public static int EnemiesAlive = 0;
}
