using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// 시나리오 화면 연출 (화면 효과, 효과 그룹, 좌우 캐릭터에 붙는다)
public class ScAnimationMgr : MonoBehaviour
{
	// 알파만 바꾼다
	private void SetAlpha(Graphic g, float fAlpha)
	{
		g.color = new Color(g.color.r, g.color.g, g.color.b, fAlpha);
	}

	// 깜빡임 : fTime 초 동안 fMinAlpha 와 1 사이를 fBlinkNum 번 오가고 원래대로
	public IEnumerator BlankImage(float fMinAlpha, float fBlinkNum, float fTime)
	{
		// Turned on so the blink is visible. The previous active state and every child alpha are
		// put back at the end.
		bool isActive = gameObject.activeSelf;
		gameObject.SetActive(true);

		Graphic[] arr = gameObject.GetComponentsInChildren<Graphic>();
		float[] fAlpha = new float[arr.Length];
		for(int i = 0; i < arr.Length; i++)
			fAlpha[i] = arr[i].color.a;

		// The cast applies to fBlinkNum before doubling, so 2.5 blinks give 4 steps. E.g. 3 blinks
		// over 1.2 s: 6 steps of 0.2 s. Below 1 blink the loop never runs.
		int nCount = (int)fBlinkNum * 2;
		for(int n = 0; n < nCount; n++)
		{
			for(int i = 0; i < arr.Length; i++)
				SetAlpha(arr[i], n % 2 == 0 ? fMinAlpha : 1f);
			yield return new WaitForSeconds(fTime / nCount);
		}

		for(int i = 0; i < arr.Length; i++)
			SetAlpha(arr[i], fAlpha[i]);
		gameObject.SetActive(isActive);
	}

	// 흔들기 : fTime 초 동안 strAxis 축으로 ±nRange 를 초당 nSpeed 로 오가고 제자리로
	public IEnumerator ShakeAnimaiton(string strAxis, int nRange, int nSpeed, float fTime)
	{
		Vector3 vStart = transform.localPosition;
		Vector3 vAxis = Vector3.right;
		// Any axis other than "y" or "z" shakes along x.
		if(strAxis == "y")
			vAxis = new Vector3(0f, 1f, 0f);
		else if(strAxis == "z")
			vAxis = Vector3.forward;

		float fTimer = 0f;
		float fOffset = 0f;
		float fDir = 1f;
		while(fTimer < fTime)
		{
			fOffset += fDir * nSpeed * Time.deltaTime;
			if(fOffset >= nRange || fOffset <= -nRange)
			{
				fOffset = Mathf.Clamp(fOffset, -nRange, nRange);
				fDir = -fDir;
			}
			transform.localPosition = vStart + vAxis * fOffset;
			yield return null;
			fTimer += Time.deltaTime;
		}
		transform.localPosition = vStart;
	}

	// 페이드 : fTime 초 동안 알파를 nFrom 에서 nTo 로 (하위 전부)
	public IEnumerator FadeAnimation(int nFrom, int nTo, float fTime)
	{
		Graphic[] arr = gameObject.GetComponentsInChildren<Graphic>();

		// An fTime of 0 or less skips straight to nTo.
		for(float fTimer = 0f; fTimer < fTime; fTimer += Time.deltaTime)
		{
			for(int i = 0; i < arr.Length; i++)
				SetAlpha(arr[i], nFrom + (nTo - nFrom) * fTimer / fTime);
			yield return null;
		}
		for(int i = 0; i < arr.Length; i++)
			SetAlpha(arr[i], nTo);
	}

	// 등장 : fTime 초 동안 왼쪽(isLeft) 또는 오른쪽 밖에서 제자리로
	public IEnumerator AppearAnimation(bool isLeft, float fTime)
	{
		Vector3 vEnd = transform.localPosition;
		Vector3 vStart = vEnd + new Vector3(isLeft ? -400f : 400f, 0f, 0f);

		for(float fTimer = 0f; fTimer < fTime; fTimer += Time.deltaTime)
		{
			transform.localPosition = vStart + (vEnd - vStart) * (fTimer / fTime);
			yield return null;
		}
		transform.localPosition = vEnd;
	}
}
