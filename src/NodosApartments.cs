/*
 * Polls nine apartment slots and, once each apartment object is destroyed, swaps in its node and
 * hides its animation, counting each loss once; when all nine are gone it ends the game through
 * GameManager. The slots are independent and share only the counter and the game flag.
 */
using UnityEngine;

public class NodosApartments : MonoBehaviour
{
    /// <summary>
    /// Counts down from its start value by one per lost apartment, so starting at 0 it reads -9
    /// once all nine are gone.
    /// </summary>
    public int ApartmentDestroyed = 0;

    /// <summary>
    /// Per-slot flags stop a destroyed apartment from being counted again on later polls, since its
    /// reference stays null.
    /// </summary>
    bool Aparment1Alive = true;
    bool Aparment2Alive = true;
    bool Aparment3Alive = true;
    bool Aparment4Alive = true;
    bool Aparment5Alive = true;
    bool Aparment6Alive = true;
    bool Aparment7Alive = true;
    bool Aparment8Alive = true;
    bool Aparment9Alive = true;
    /// <summary>
    /// Keeps EndGame to a single call.
    /// </summary>
    bool GameIsOn = true;

    [Header("Boque 1")]
    public GameObject Apartment1;
    public GameObject Node1;
    public GameObject Animacion1;

    [Header("Boque 2")]
    public GameObject Apartment2;
    public GameObject Node2;
    public GameObject Animacion2;

    [Header("Boque 3")]
    public GameObject Apartment3;
    public GameObject Node3;
    public GameObject Animacion3;

    [Header("Boque 4")]
    public GameObject Apartment4;
    public GameObject Node4;
    public GameObject Animacion4;

    [Header("Boque 5")]
    public GameObject Apartment5;
    public GameObject Node5;
    public GameObject Animacion5;

    [Header("Boque 6")]
    public GameObject Apartment6;
    public GameObject Node6;
    public GameObject Animacion6;

    [Header("Boque 7")]
    public GameObject Apartment7;
    public GameObject Node7;
    public GameObject Animacion7;

    [Header("Boque 8")]
    public GameObject Apartment8;
    public GameObject Node8;
    public GameObject Animacion8;

    [Header("Boque 9")]
    public GameObject Apartment9;
    public GameObject Node9;
    public GameObject Animacion9;

    /// <summary>
    /// Must be assigned, as it is used without a null check once all nine are lost.
    /// </summary>
    public GameManager gameManager;
    
    // Start is called before the first frame update
    void Start()
    {

        // Checks right away and then every 1.3 seconds, so a loss is noticed up to 1.3 s late.
        InvokeRepeating("ChequeoDeApartamentos", 0f, 1.3f);
    }



    /// <summary>
    /// The nine blocks run in slot order within one call, so several losses in one poll are all
    /// counted before the end check.
    /// </summary>
    void ChequeoDeApartamentos(){

        // Unity's == reports a destroyed object as null; an unassigned slot is also null and
        // counts as lost on the first poll.
        if(Apartment1 == null && Aparment1Alive){
            
            // Node must be assigned here; the animation object is optional and skipped when null.
            Node1.SetActive(true);
            if(Animacion1 != null) {
                Animacion1.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment1Alive = false;
        }

        if(Apartment2 == null && Aparment2Alive){
            
            Node2.SetActive(true);
            if(Animacion2 != null) {
                Animacion2.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment2Alive = false;
        }

        if(Apartment3 == null && Aparment3Alive){
            
            Node3.SetActive(true);
            if(Animacion3 != null) {
                Animacion3.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment3Alive = false;
        }

        if(Apartment4 == null && Aparment4Alive){
            
            Node4.SetActive(true);
            if(Animacion4 != null) {
                Animacion4.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment4Alive = false;
        }

        if(Apartment5 == null && Aparment5Alive){
            
            Node5.SetActive(true);
            if(Animacion5 != null) {
                Animacion5.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment5Alive = false;
        }

        if(Apartment6 == null && Aparment6Alive){
            
            Node6.SetActive(true);
            if(Animacion6 != null) {
                Animacion6.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment6Alive = false;
        }

        if(Apartment7 == null && Aparment7Alive){
            
            Node7.SetActive(true);
            if(Animacion7 != null) {
                Animacion7.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment7Alive = false;
        }

        if(Apartment8 == null && Aparment8Alive){
            
            Node8.SetActive(true);
            if(Animacion8 != null) {
                Animacion8.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment8Alive = false;
        }

        if(Apartment9 == null && Aparment9Alive){
            
            Node9.SetActive(true);
            if(Animacion9 != null) {
                Animacion9.SetActive(false);
            }
            ApartmentDestroyed--;
            Aparment9Alive = false;
        }


        // Requires exactly -9, so with the default start of 0 this fires only after all nine slots
        // are lost.
        if(ApartmentDestroyed == -9 && GameIsOn){
            GameIsOn = false;
                gameManager.EndGame();
        }

    }
}
