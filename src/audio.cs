/*
 * Start and Update have empty bodies, so this component does nothing.
 */
using UnityEngine;

public class audio : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
