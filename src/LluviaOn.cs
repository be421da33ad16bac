/*
 * After a delay of time seconds, switches the scene from one object to the other by activating
 * lluviaPrefab and deactivating NolluviaPrefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LluviaOn : MonoBehaviour
{
    public GameObject lluviaPrefab;
    public GameObject NolluviaPrefab;
    public float time;
    public bool hasAnimator = false;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FX());
        
    }

    IEnumerator FX(){
        yield return new WaitForSeconds(time);
        lluviaPrefab.SetActive(true);
        NolluviaPrefab.SetActive(false);
    }



}
