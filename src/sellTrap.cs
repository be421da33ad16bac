using UnityEngine;
using UnityEngine.SceneManagement;

public class sellTrap : MonoBehaviour
{
    public GameObject trapChoosen;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDown()
    {

        // The trap set in the Inspector is removed.
        Destroy(trapChoosen);

    }
}
