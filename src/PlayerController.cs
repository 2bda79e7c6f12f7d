using UnityEngine;

/// <summary>
/// Both Unity message methods in this behaviour have empty bodies.
/// </summary>
public class PlayerController : MonoBehaviour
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
