using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries no behaviour, since Start and Update are empty.
/// </summary>
public class ButtonTech : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
