/*
 * Loads one language's strings from an XML text asset under Resources into a name-to-text table
 * that getString reads. Awake registers the instance in gLoadLanguage, fills the language list,
 * then loads entry 1. Each load builds a fresh table, replacing the previous one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class ScLoadLanguage : MonoBehaviour 
{
	public static ScLoadLanguage gLoadLanguage = null;

	private Hashtable htStrings;

	public string[] strLanguageArr;
	public string strSystemLanguage;

	private void Awake()
	{
		gLoadLanguage = this;

		SetLanguageData();
		// strLanguageArr is null until SetLanguageData runs. Index 1 is "English", so
		// "Language/English" is the asset loaded.
		strSystemLanguage = strLanguageArr[1];
		loadLanguage("Language/", strSystemLanguage, false);
	}

	// web : false - local, true - web(not support now)
	public void loadLanguage(string path, string language, bool web)
	{
		if(web == false)
		{
			setLanguage(path, language);
		}
		else
		{
			setLanguageWeb(path, language);
		}
	}

	public void setLanguage(string path, string language)
	{
		// xml conernt parser	
		TextAsset txt = (TextAsset)Resources.Load(path + language, typeof(TextAsset));
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(txt.text);

		// data recodering
		htStrings = new Hashtable();
		// Takes the root's first child element named after the language. Each of its children must
		// be an element, and its name attribute becomes the key; a repeated name makes
		// Hashtable.Add throw.
		XmlElement elem = doc.DocumentElement[language];
		if (elem != null)
		{
			System.Collections.IEnumerator ienum = elem.GetEnumerator();
			while (ienum.MoveNext())
			{
				XmlElement xelem = (XmlElement) ienum.Current;
				htStrings.Add(xelem.GetAttribute("name"), xelem.InnerText);
			}
		}
		else
		{
			// Could not find language element
		}
	}

	public void setLanguageWeb(string path, string language)
	{
		// xml conernt parser	
		TextAsset txt = (TextAsset)Resources.Load(path + language, typeof(TextAsset));
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(txt.text);

		// data recodering
		htStrings = new Hashtable();
		XmlElement elem = doc.DocumentElement[language];
		if (elem != null)
		{
			System.Collections.IEnumerator ienum = elem.GetEnumerator();
			while (ienum.MoveNext())
			{
				XmlElement xelem = (XmlElement) ienum.Current;
				htStrings.Add(xelem.GetAttribute("name"), xelem.InnerText);
			}
		}
		else
		{
			// Could not find language element
		}
	}

	public string getString(string name)
	{
		if (!htStrings.ContainsKey(name))
		{
			return string.Empty;
		}
		return (string) htStrings[name];
	}

	#region - Language Select
	public void SetLanguageData()
	{
		strLanguageArr = new string[]{"Korean", "English", "Chinese", "Japanese"};
	}

	/// <summary>
	/// Returns the first match, or 0 when none matches, so "Japanese" gives 3 while "Korean" and an
	/// unknown name both give 0.
	/// </summary>
	public int GetLanguageIndex(string str)
	{
		int nIndex = 0;

		for (int i = 0; i < strLanguageArr.Length; i++)
		{
			if(strLanguageArr[i] == str)
			{
				nIndex = i;
				break;
			}
		}

		return nIndex;
	}
	#endregion
}
