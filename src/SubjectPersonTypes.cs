/*
 * A component with no behaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class SubjectPersonTypes : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
