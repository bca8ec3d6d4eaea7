/*
 * Empty MonoBehaviour whose Start and Update callbacks contain no code.
 */
using UnityEngine;

public class IapManager : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
