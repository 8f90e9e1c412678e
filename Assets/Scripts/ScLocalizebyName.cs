/*
 * Replaces the attached Text's contents with the string keyed by this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScLocalizebyName : MonoBehaviour 
{
	void Start ()
	{
		GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString(transform.name);
	}
}
