/*
 * Loads the survival level table from the text resource Texts/SurvivalModeData. It flattens the
 * line for the configured level into 60 sub-wave strings, which EnemyManager reads by index.
 */
using UnityEngine;
using System.IO;

//关卡数据管理类
public class SurvivalModeManager : MonoBehaviour
{
	public static SurvivalModeManager m_Instance;
	public string level;

	protected TextAsset m_asset;
	private string fileName = "SurvivalModeData";
	
	
	private string[] splits = new string[12];
	private string[] waves = new string[10];
	private string[] info;
	public string[] subWaves = new string[60];
	
	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this;
		}
		
	}
	
	void Start()
	{
		GetAllLevelDataByName(fileName);
	}
	
	/// <summary>
	/// 获取指定名称关卡配置文件里的内容.
	/// </summary>
	/// <param name="fileName"> 文件名称 </param>
	public void GetAllLevelDataByName(string fileName)
	{
		string fullName = "Texts/" + fileName;
		string tmpData = string.Empty;
		// An already loaded asset of the same name is reused. If loading fails, subWaves keeps its
		// previous contents.
		if (null == m_asset || !m_asset.name.Equals(fileName))
		{
			m_asset = Resources.Load(fullName) as TextAsset;
		}
		if (null == m_asset)
		{
			return;
		}
		StringReader reader = new StringReader(m_asset.text);
		while ((tmpData = reader.ReadLine()) != null)
		{
			if(tmpData.Contains("level"))
			{
				// A matching line has the level in field 1 and ten waves in fields 2 to 11, each a
				// comma list of six sub-waves. Wave j, sub-wave i goes to index j*6+i, so wave 2's
				// fourth entry lands at 15.
				splits = tmpData.Split(new char[]{';'});
				if(splits[1] == level)
				{
					for(int j = 0; j < 10; j++)
					{
						waves[j] = splits[j+2];
						info = waves[j].Split(new char[]{','});
						for(int i = 0; i < 6; i++)
						{
							subWaves[j * 6 + i] = info[i];
						}
					}
				}
			}
		}
		reader.Dispose();
	}
}
