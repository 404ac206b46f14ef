/*
 * Debug panel for the object named dpt_gun_man_PF. Start plays idle once if that object is found,
 * and OnGUI draws a box holding six buttons, each of which plays the animation clip named on its
 * label.
 */
using UnityEngine;

public class GUITest : MonoBehaviour { 
    void Start () 
    { 
        GameObject player =GameObject.Find("dpt_gun_man_PF");
        if(player)
            player.GetComponent<Animation>().Play("idle"); 
    } 
     
    void OnGUI() 
    { 
        // The box spans y 10 to 220 and encloses the six buttons, which are placed 30 pixels apart
        // from y 40 to 190.
        GUI.Box(new Rect(10, 10, 100, 210), "animation");   
        GameObject player =GameObject.Find("dpt_gun_man_PF");
        if(GUI.Button(new Rect(20, 40, 80, 20), "stand")) 
        { 
            player.GetComponent<Animation>().Play("stand"); 
        } 
        if(GUI.Button(new Rect(20, 70, 80, 20), "idle")) 
        { 
            player.GetComponent<Animation>().Play("idle"); 
        } 
        if(GUI.Button(new Rect(20, 100, 80, 20), "run")) 
        { 
            player.GetComponent<Animation>().Play("run"); 
        } 
        if(GUI.Button(new Rect(20, 130, 80, 20), "attack_b1")) 
        { 
            player.GetComponent<Animation>().Play("attack_b1"); 
        } 
        if(GUI.Button(new Rect(20, 160, 80, 20), "wound")) 
        { 
            player.GetComponent<Animation>().Play("wound"); 
        } 
        if(GUI.Button(new Rect(20, 190, 80, 20), "deth")) 
        { 
            player.GetComponent<Animation>().Play("deth"); 
        } 
    } 
} 
