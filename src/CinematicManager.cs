/*
 * Runs a cutscene by copying public trigger flags onto scene objects. Start applies the base flag,
 * hides the UI and schedules ActivateElements to run every second. Each run switches the paired
 * objects on or off to match their flags, so a flag changed in the inspector or by an animation
 * takes effect within about a second. Update watches TheEND, and once it is set, TheEnd turns the
 * gameplay objects back on, shuts the cutscene camera, stops the repeating call and destroys
 * CinematicObject.
 */
using UnityEngine;

/*This class is in charge of trigering each CutScene element, like
  animations or objects*/

public class CinematicManager : MonoBehaviour
{
    #region Declarative Variables
    public GameObject CinematicObject;

    /// <summary>
    /// ActivateElements reads each Trigger flag and makes the GameObject declared after it match.
    /// ZoomManager, MechsHolder, Base, Spawner, GameCamera, CutSceneCamera1 and UI have no null
    /// check there, so they must be assigned.
    /// </summary>
    public bool ZoomManagerTrigger;
    public GameObject ZoomManager;

    public bool MechsHolderTrigger;
    public GameObject MechsHolder;

    public bool BaseTrigger;
    public GameObject Base;

    public bool SpawnerTrigger;
    public GameObject Spawner;

    public bool UITrigger;
    public GameObject UI;

    public bool GameCameraTrigger;
    public GameObject GameCamera;


    public bool CutSceneCamera1Trigger;
    public GameObject CutSceneCamera1;

    public bool DialogBox1Trigger;
    public bool DialoggBox1st;
    public GameObject DialogBox1;

    public bool DialogBox2Trigger;
    public GameObject DialogBox2;

    public bool DialogBox3Trigger;
    public GameObject DialogBox3;

    public bool DialogBox4Trigger;
    public GameObject DialogBox4;

    //CutScene 1;
    [Header("CutSceneTrigger 1 NOT WORKING NOW")]
    public bool Cutscene1Trigger;
    public bool Cutscene1Go1;
    public string NameOfTheAnimation;
    public GameObject TriggerCutscene1;
    public Animator CutEsceneAnimador1;

    [Header("Animation Triger 1")]
    public bool AnimationTrigger1;
    /// <summary>
    /// This trigger name is sent to animador1 on each ActivateElements tick while AnimationTrigger1
    /// is true, so the trigger is set again every second.
    /// </summary>
    public string AnimationName1;
    public Animator animador1;

    //CutScene 2;
    [Header("CutSceneTrigger 1")]

    public bool Cutscene2Trigger;
    public GameObject TriggerCutscene2;

    //CutScene 3;

    public bool Cutscene3Trigger;
    public GameObject TriggerCutscene3;

      /// <summary>
      /// Update checks this every frame and calls TheEnd while it is true.
      /// </summary>
      public bool TheEND;
      public GameObject dialogue;
    #endregion

    #region Start&Update

    private void Start()
    {
        // Base gets its state here directly, before the first ActivateElements run.
        if (BaseTrigger)
        {
            Base.SetActive(true);
        }
        else if (!BaseTrigger) 
        {
           Base.SetActive(false);
        }
        DialoggBox1st = false;
        UI.SetActive(false);
        // With no initial delay and a one-second period, this keeps running until the CancelInvoke
        // in TheEnd.
        InvokeRepeating("ActivateElements", 0f, 1f); //Invokes every second
    }
    private void Update()
    {
        if(TheEND){
           TheEnd(); 
        }
           
    }
   #endregion

   #region Basic Functions
    private void TheEnd(){
        
           ZoomManager.SetActive(true);
           GameCamera.SetActive(true);
           CutSceneCamera1.SetActive(false);
           UI.SetActive(true);
           Spawner.SetActive(true);
           Base.SetActive(true);
           MechsHolder.SetActive(true);


           // The repeating call must stop, or the next ActivateElements tick would set each object
           // back to its trigger flag and could switch the gameplay objects off again.
           CancelInvoke();
           Destroy(CinematicObject);
    }
    /// <summary>
    /// If an unguarded object is unassigned, the call throws there and the objects after it are not
    /// updated on that tick.
    /// </summary>
    public void ActivateElements()
    {
        if (ZoomManagerTrigger)
        {
            ZoomManager.SetActive(true);
        }
        else if (!ZoomManagerTrigger)
        {
            ZoomManager.SetActive(false);
        }

        if (MechsHolderTrigger)
        {
            MechsHolder.SetActive(true);
        }
        else if (!MechsHolderTrigger)
        {
            MechsHolder.SetActive(false);
        }
        if (BaseTrigger)
        {
            Base.SetActive(true);
        }
        else if (!BaseTrigger)
        {
            Base.SetActive(false);
        }
        if (SpawnerTrigger)
        {
            Spawner.SetActive(true);
        }
        else if (!SpawnerTrigger)
        {
            Spawner.SetActive(false);
        }
        if (GameCameraTrigger)
        {
            GameCamera.SetActive(true);
        }
        else if (!GameCameraTrigger)
        {
            GameCamera.SetActive(false);
        }

        // Unlike the other flags, a false value does nothing here, so an animation already started
        // is not reversed.
        if (AnimationTrigger1)
        {
            animador1.SetTrigger(AnimationName1);
        }

        if (CutSceneCamera1Trigger)
        {
            CutSceneCamera1.SetActive(true);
        }
        else if (!CutSceneCamera1Trigger)
        {
            CutSceneCamera1.SetActive(false);
        }

        // The dialog boxes and cutscene triggers are optional, and an unassigned one is skipped
        // instead of throwing.
        if (DialogBox2 != null)
        {
            if (DialogBox2 != null && DialogBox2Trigger)
            {
                DialogBox2.SetActive(true);
            }
            else if (DialogBox2 != null && !DialogBox2Trigger)
            {
                DialogBox2.SetActive(false);
            }
        }
        
        if (DialogBox3 != null)
        {
            if (DialogBox3 != null && DialogBox3Trigger)
            {
                DialogBox3.SetActive(true);
            }
            else if (DialogBox3 != null && !DialogBox3Trigger)
            {
                DialogBox3.SetActive(false);
            } 
        }

        if (TriggerCutscene2 != null)
        {
            if (Cutscene2Trigger)
            {
                TriggerCutscene2.SetActive(true);
            }
            else if (!Cutscene2Trigger)
            {
                TriggerCutscene2.SetActive(false);
            }
        }
        
        if (TriggerCutscene3 != null)
        {
            if (Cutscene3Trigger)
            {
                TriggerCutscene3.SetActive(true);
            }
            else if (!Cutscene3Trigger)
            {
                TriggerCutscene3.SetActive(false);
            }
        }


        if (ZoomManagerTrigger)
        {
            ZoomManager.SetActive(true);
        }
        else if (!ZoomManagerTrigger)
        {
            ZoomManager.SetActive(false);
        }
        if (UITrigger)
        {
            UI.SetActive(true);
        }
        else if (!UITrigger)
        {
            UI.SetActive(false);
        }
    }
    #endregion
}
