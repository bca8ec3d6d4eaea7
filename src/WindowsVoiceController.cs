/*
 * A component with only an empty constructor and no behaviour.
 */
using UnityEngine;

using System.Runtime.CompilerServices;

public class WindowsVoiceController : MonoBehaviour
{


    public WindowsVoiceController()
    {
    }
}
