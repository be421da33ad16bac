using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetInactive : MonoBehaviour
{
    //Codigo para desactivar los particles effects cuando el monstrucito se muere
    private Animator animator;
    public float timeInactive = 1.5f; 

    void Start()
    {
        animator = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Any prefab using this hides itself timeInactive seconds after each activation, so pooled
    /// effects can be reused.
    /// </summary>
    void OnEnable()
    {
        gameObject.SetActive(true);
        StartCoroutine(FX());
    }

    IEnumerator FX()
    {
        yield return new WaitForSeconds(timeInactive);
        gameObject.SetActive(false);
    }

}
