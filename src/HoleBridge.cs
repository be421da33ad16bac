using UnityEngine;
using System.Collections;

public class HoleBridge : MonoBehaviour {

    public AudioSource explosionFX;
    public ParticleSystem FXplay;
    public GameObject DestroyedPrefab;
    public Node Node;
    public GameObject nodeSrpite;
    public float timeInactive = 1.5f;




    // Use this for initialization
    void Start () {

        // Effects start stopped so nothing plays before the delay.
        explosionFX.Stop();
        FXplay.Stop();
        DestroyedPrefab.SetActive(false);

        StartCoroutine(FX());
	}
	
    /// <summary>
    /// After timeInactive: particles, sound 0.1 s later, wreck shown and any turret hidden 0.3 s later;
    /// one second later Destroy removes the Node component, not its GameObject.
    /// </summary>
    IEnumerator FX(){
        yield return new WaitForSeconds(timeInactive);
        FXplay.Play();
        yield return new WaitForSeconds(0.1f);
        explosionFX.Play();
        yield return new WaitForSeconds(0.3f);
        DestroyedPrefab.SetActive(true);
        if (Node.turret != null)
            Node.turret.SetActive(false);
        yield return new WaitForSeconds(1);
        nodeSrpite.SetActive(false);
        Destroy (Node);
    }
}
