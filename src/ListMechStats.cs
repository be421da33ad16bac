/*
 * Serializable wrapper for a MechStats list. Listar logs each entry through its ToString.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ListMechStats  {


    public List<MechStats> ListaMechsStats;

    public void Listar()
    {
        foreach (MechStats mechstats in ListaMechsStats)
        {
            Debug.Log(mechstats);
        }
    }
}
