/*
 * Keeps the input mode in the static flag isHandelModel. Awake restores it from the InputModel
 * key, and SetModel writes it; a value of 0 clears the flag and any other value sets it.
 */
using UnityEngine;

//在这里控制输入模式
//如果设置给Gameobject，切记在Awake中调用Set方法
public class GlobalValue : MonoBehaviour {
	
	public static GlobalValue m_Instance = null;
	public string nextScene;
	public string nextSpawn;
	
    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }  
        if(!PlayerPrefs.HasKey("InputModel")){
            // With no saved value, mode 0 is stored so the key exists on later runs.
            SetModel(0);
        }else{
            if(PlayerPrefs.GetInt("InputModel") == 0){
                isHandelModel = false;
            }else{
                isHandelModel = true;
            }
        }

    }

	public static bool isHandelModel = false;
	
    public void SetModel(int _model){
        PlayerPrefs.SetInt("InputModel", _model);
        if(_model == 0){
            isHandelModel = false;
        }else{
            isHandelModel = true;
        }
    }
}
