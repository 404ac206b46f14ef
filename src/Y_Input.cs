/*
 * Polls Oculus controller input once per frame through OVRInput and stores the results in public
 * flags that other scripts read through the static y_instance. Each trigger flag counts the index
 * trigger or button One.
 */
using UnityEngine;

public class Y_Input : MonoBehaviour
{
    public static Y_Input y_instance;

    public bool isRightTriggerUp;
    public bool getTrigger;
    public bool isRightPadrightDown;
    public bool isRightPadleftDown;

    private void Awake() {
        // Only the first instance to wake registers itself, and later instances still update their
        // own flags.
        if (y_instance == null) {
            y_instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetUp reports only the frame of release, so this flag stays true for a single frame.
        if (OVRInput.GetUp(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.Active) || OVRInput.GetUp(OVRInput.Button.One, OVRInput.Controller.Active)) {
            isRightTriggerUp = true;
        } else {
            isRightTriggerUp = false;
        }

        if (OVRInput.Get(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.Active) || OVRInput.Get(OVRInput.Button.One, OVRInput.Controller.Active)) {
            getTrigger = true;
        } else {
            getTrigger = false;
        }

        // The D-pad counts only on its press frame, while Right counts on every frame it is held.
        if (OVRInput.GetDown(OVRInput.Button.DpadRight, OVRInput.Controller.Active) || OVRInput.Get(OVRInput.Button.Right, OVRInput.Controller.Active)) {
            isRightPadrightDown = true;
        } else {
            isRightPadrightDown = false;
        }

        if (OVRInput.GetDown(OVRInput.Button.DpadLeft, OVRInput.Controller.Active) || OVRInput.Get(OVRInput.Button.Left, OVRInput.Controller.Active)) {
            isRightPadleftDown = true;
        } else {
            isRightPadleftDown = false;
        }


    }


}
