/*
 * Plays the IsFlyOut animator trigger on the Player-tagged object and on two named mech clones. It
 * runs when a public method is called, or every frame while the matching bool is set.
 */
using UnityEngine;

public class MechsFlyOut : MonoBehaviour
{
    GameObject Odin;
    GameObject[] Mechs;
    GameObject Kappa;
    GameObject Abraxas;

    [Header("FLy Out")]
    public bool OdinFlyOutTrigger;
    public bool MechsFlyOutTrigger;

    void Update()
    {
        // While a trigger bool stays true, the search and SetTrigger repeat every frame.
        if (OdinFlyOutTrigger)
        {
            OdinFlyOut();
        }

        if (MechsFlyOutTrigger)
        {
            MechsFlyOutAnim();
        }

    }

    public void OdinFlyOut()
    {
        // FindWithTag returns one active match. With none, Odin is null and the next line throws.
        Odin = GameObject.FindWithTag("Player");
        Animator OdinAnimator = Odin.GetComponentInChildren<Animator>();

        OdinAnimator.SetTrigger("IsFlyOut");
    }

    public void MechsFlyOutAnim()
    {
        Mechs = GameObject.FindGameObjectsWithTag("Mechs");

        foreach (GameObject MechsIn in Mechs)
        {


            // Matching is by exact instance name, including the (Clone) suffix Unity adds to
            // instantiated objects. Other mechs with the tag are skipped.
            if (MechsIn.name == "C_ KAPPA Mech(Clone)")
            {
                Kappa = MechsIn;
                Animator KappaAnimator = Kappa.GetComponentInChildren<Animator>();
                KappaAnimator.SetTrigger("IsFlyOut");
            }

            if (MechsIn.name == "C_ Abraxas(Clone)")
            {
                Abraxas = MechsIn;
                Animator AbraxasAnimator = Abraxas.GetComponentInChildren<Animator>();
                AbraxasAnimator.SetTrigger("IsFlyOut");
            }
        }

    }
}
