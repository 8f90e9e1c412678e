using UnityEngine;

// 웹뷰 (도움말, 이벤트, 아레나 안내 ...)
public class ScWebView : MonoBehaviour
{
	public static ScWebView gScWebview;

	private WebViewObject _webViewObject;

	void Awake()
	{
		gScWebview = this;
	}

	// 웹뷰 열기 (isParam: 주소에 strParam 을 붙인다)
	public void StartWebView(Transform parent, string strURL, bool isParam, string strName, string strParam)
	{
		// Only one webview is kept: the previous one's GameObject is destroyed before the new one
		// replaces the reference.
		DestroyWebview();

		GameObject obj = new GameObject("WebView" + strName);
		obj.transform.SetParent(parent);
		_webViewObject = obj.AddComponent<WebViewObject>();
		_webViewObject.LoadURL(isParam ? strURL + strParam : strURL);
	}

	public WebViewObject GetWebview()
	{
		return _webViewObject;
	}

	public void DestroyWebview()
	{
		if (_webViewObject != null)
		{
			Destroy(_webViewObject.gameObject);
			_webViewObject = null;
		}
	}
}
