// Stands in for the unity-webview plug-in (WebViewObject): keeps the addresses it was given and prints each as
// Application.OpenURL does, renders nothing.
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	readonly List<string> history = new List<string>();

	// the address shown now
	public string Url { get { return history.Count > 0 ? history[history.Count - 1] : null; } }

	public void LoadURL(string url)
	{
		history.Add(url);
		System.Console.WriteLine("LoadURL " + url);
	}

	public bool CanGoBack() { return history.Count > 1; }

	public void GoBack()
	{
		if (CanGoBack()) history.RemoveAt(history.Count - 1);
	}
}
