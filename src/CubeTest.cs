/*
 * Each frame writes the cube's Euler angles to two decimals, one axis per text field, for example
 * "x:90.00".
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeTest : MonoBehaviour
{
    public Text text_1, text_2, text_3;
    public Transform cube;
	
	void Update ()
    {

        text_1.text = "x:" + cube.eulerAngles.x.ToString("0.00");
        text_2.text = "y:" + cube.eulerAngles.y.ToString("0.00");
        text_3.text = "z:" + cube.eulerAngles.z.ToString("0.00");
    }

}
