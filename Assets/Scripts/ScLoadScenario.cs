using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class ScLoadScenario : MonoBehaviour 
{
	public static ScLoadScenario gLoadScenario = null;

	private string _strSystemLanguage;

	public Dictionary<string, int> dSpriteName = new Dictionary<string, int>();						// name, value
	public List<int[]> lStageScenario = new List<int[]>();											// start-wave-end
	public Dictionary<int, List<string[]>> lScript = new Dictionary<int, List<string[]>>();			// id(start, end), reccordInfo

	#region - Init
	private void Awake()
	{
		gLoadScenario = this;

		// Reads the array filled in ScLoadLanguage.Awake, so that script must wake first.
		_strSystemLanguage = ScLoadLanguage.gLoadLanguage.strLanguageArr[1];

		ScenarioScriptLoad(_strSystemLanguage);
		SpriteNameLoad();
		StageScenarioLoad();
	}
	#endregion

	#region - Xml Load
	public void ScenarioScriptLoad(string s)
	{
		TextAsset stageXml = Resources.Load("Scenario/"+s, typeof(TextAsset)) as TextAsset;

		XmlDocument xmldata = new XmlDocument();
		// With no resolver, DTDs and external entities are not fetched.
		xmldata.XmlResolver = null;
		
		xmldata.LoadXml(stageXml.text);

		XmlNode StageNodes = xmldata.DocumentElement;
		
		if(StageNodes.HasChildNodes)
		{
			XmlNodeList subNodes = StageNodes.ChildNodes;
			
			// Each root child is one script keyed by its ID attribute, and its children are that
			// script's records.
			for(int i = 0; i < subNodes.Count; i++ )
			{
				XmlNode subNode = subNodes[i];
				
				XmlNodeList rec = subNode.ChildNodes;
				
				List<string[]> tempList = new List<string[]>();
			
				for(int j = 0; j < rec.Count; j++)
				{
					// Field order is fixed, from 0 ScEffect to 10 Line. Every record needs all
					// eleven attributes, or reading Value throws.
					string[] dataList = new string[] {
						rec[j].Attributes.GetNamedItem("ScEffect").Value,
						rec[j].Attributes.GetNamedItem("ScETime").Value,
						rec[j].Attributes.GetNamedItem("LName").Value,
						rec[j].Attributes.GetNamedItem("LImage").Value,
						rec[j].Attributes.GetNamedItem("LEffect").Value,
						rec[j].Attributes.GetNamedItem("LETime").Value,
						rec[j].Attributes.GetNamedItem("RName").Value,
						rec[j].Attributes.GetNamedItem("RImage").Value,
						rec[j].Attributes.GetNamedItem("REffect").Value,
						rec[j].Attributes.GetNamedItem("RETime").Value,
						rec[j].Attributes.GetNamedItem("Line").Value
					};

					tempList.Add(dataList);
				}
				
				// A repeated ID makes Add throw.
				lScript.Add(Convert.ToInt32(subNodes[i].Attributes.GetNamedItem("ID").Value), tempList);
			}
		}
	}

	#region - SpriteNameLoad
	public void SpriteNameLoad()
	{
		TextAsset SpriteNameXml = Resources.Load("Scenario/SpriteName", typeof(TextAsset)) as TextAsset;

		XmlDocument xmldata = new XmlDocument();
		xmldata.XmlResolver = null;
		
		xmldata.LoadXml(SpriteNameXml.text);

		XmlNode SpriteNameNodes = xmldata.DocumentElement;
		
		if(SpriteNameNodes.HasChildNodes)
		{
			XmlNodeList subNodes = SpriteNameNodes.ChildNodes;
			
			for(int i = 0; i < subNodes.Count; i++)
			{
				// The element text must parse as an integer, and a repeated name throws.
				dSpriteName.Add(subNodes[i].Attributes.GetNamedItem("name").Value, Convert.ToInt32(subNodes[i].InnerXml));
			}
		}
	}
	#endregion

	#region - Stage Senario
	void StageScenarioLoad()
	{
		TextAsset stageXml = Resources.Load("Scenario/Stage", typeof(TextAsset)) as TextAsset;

		XmlDocument xmldata = new XmlDocument();
		xmldata.XmlResolver = null;
		
		xmldata.LoadXml(stageXml.text);

		XmlNode StageNodes = xmldata.DocumentElement;
		
		if(StageNodes.HasChildNodes)
		{
			XmlNodeList subNodes = StageNodes.ChildNodes;
			
			for(int i = 0; i < subNodes.Count; i++)
			{
				// There is one entry per stage in file order, so the list index is the stage
				// position. Each stage needs wave1 to wave3.
				int[] temp = { Convert.ToInt32(subNodes[i].Attributes.GetNamedItem("wave1").Value),
								Convert.ToInt32(subNodes[i].Attributes.GetNamedItem("wave2").Value),
								Convert.ToInt32(subNodes[i].Attributes.GetNamedItem("wave3").Value) };

				lStageScenario.Add(temp);
			}
		}
	}
	#endregion
	#endregion
}
