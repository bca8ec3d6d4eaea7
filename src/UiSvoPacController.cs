/*
 * Groups four UiSvoPartsController references, for subject, object, complement and verb, in public
 * fields set from outside; its Start and Update do nothing.
 */
using UnityEngine;

public class UiSvoPacController : MonoBehaviour
{
    public UiSvoPartsController SubjectPartsController;
    public UiSvoPartsController ObjectPartsController;
    public UiSvoPartsController ComplementPartsController;

    public UiSvoPartsController VerbPartsController;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
