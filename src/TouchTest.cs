/*
 * Does nothing at runtime; when the component is reset in the editor, Reset clears text_1.
 */
using UnityEngine;
using UnityEngine.UI;


public class TouchTest : MonoBehaviour
{
    public Text text_1, text_2, text_3;
    public Transform cube;

    float touchx, touchy, prex, prey, touchTimer;
    public Transform gunP;
    void Update()
    {
    }

    void Reset()
    {
        text_1.text = string.Empty;
    }
}
