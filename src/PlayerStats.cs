/*
 * Static money, stars and rounds are shared across scripts; Start resets money and rounds each
 * time it runs, but not stars.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{

    public float StartMoney = 500f;

    public static float Money;
    public static float Stars = 10f;
    [HideInInspector]
    public static int Rounds;

    void Start()
    {
        Money = StartMoney;
        Rounds = 0;
    }


}
