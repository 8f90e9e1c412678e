using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// UI 연출 코루틴 모음. 부르는 쪽이 StartCoroutine 으로 돌린다.
public class ScAnimation : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts' Start can use it; the last instance to wake replaces it.
	/// </summary>
	public static ScAnimation gAnimation = null;

	void Awake()
	{
		gAnimation = this;
	}

	#region - 알파
	// 알파만 바꾼다
	private void SetAlpha(Graphic g, float fAlpha)
	{
		g.color = new Color(g.color.r, g.color.g, g.color.b, fAlpha);
	}

	// fMin ~ fMax 사이를 초당 fSpeed 로 오가고 끝마다 fWait 초 쉰다. isRun 이 false 면 fMax 로 두고 끝.
	private IEnumerator AniAlphaLoop(Graphic g, float fMin, float fMax, float fSpeed, float fWait, System.Func<bool> isRun)
	{
		// Starts at fMax and falls first. E.g. fMin 0.5, fMax 1, fSpeed 1 takes half a second per
		// leg, plus fWait at each end.
		float fAlpha = fMax;
		float fDir = -1f;

		SetAlpha(g, fAlpha);
		while(g != null && isRun())
		{
			yield return null;
			// The graphic can be destroyed during the yield; Unity's null check catches that
			// before it is touched.
			if(g == null) yield break;

			fAlpha += fDir * fSpeed * Time.deltaTime;
			if(fAlpha <= fMin || fAlpha >= fMax)
			{
				// Clamped so the pause happens exactly at the bound; isRun is checked again only
				// after the pause.
				fAlpha = Mathf.Clamp(fAlpha, fMin, fMax);
				fDir = -fDir;
				SetAlpha(g, fAlpha);
				yield return new WaitForSeconds(fWait);
				continue;
			}
			SetAlpha(g, fAlpha);
		}
		// When isRun turns false, the graphic is left fully at fMax rather than partway through a
		// fade.
		if(g != null)
			SetAlpha(g, fMax);
	}

	// nFrame 프레임 동안 각자의 알파에 fAlpha 만큼 더한다 (+1 : 나타남, -1 : 사라짐)
	private IEnumerator AniAlphaAllFrame(Graphic[] arr, float fAlpha, int nFrame)
	{
		// Each graphic moves from its own starting alpha until the clamp. E.g. fAlpha -1, nFrame
		// 10, start 0.8: 0.4 after frame 4, 0 from frame 8 on. nFrame 0 changes nothing.
		float[] fStart = new float[arr.Length];
		for(int i = 0; i < arr.Length; i++)
			fStart[i] = arr[i].color.a;

		// n starts at 1 so the last frame reaches the full change.
		for(int n = 1; n <= nFrame; n++)
		{
			for(int i = 0; i < arr.Length; i++)
				SetAlpha(arr[i], Mathf.Clamp(fStart[i] + fAlpha * n / nFrame, 0f, 1f));
			yield return null;
		}
	}

	// nFrame 프레임 동안 fFrom 에서 fTo 로
	private IEnumerator AniAlphaFrame(Graphic g, float fFrom, float fTo, int nFrame)
	{
		// Stops one step short of fTo, and the line after the loop sets fTo exactly. With nFrame
		// 0, only that line runs.
		for(int n = 0; n < nFrame; n++)
		{
			SetAlpha(g, fFrom + (fTo - fFrom) * n / nFrame);
			yield return null;
		}
		SetAlpha(g, fTo);
	}

	// 타이틀 배경 빛 : 이미지 알파 왕복 (무한)
	public IEnumerator AniTextureAlpha(GameObject obj, float fMin, float fMax, float fSpeed, float fWait)
	{
		// These wrappers are plain methods that return the inner iterator, so any GetComponent
		// lookup happens at the call, not when the coroutine starts.
		return AniAlphaLoop(obj.GetComponent<Image>(), fMin, fMax, fSpeed, fWait, () => true);
	}

	// 글자 깜빡임 (무한)
	public IEnumerator AniTextAlpha(Text tx, float fMin, float fMax, float fSpeed, float fWait)
	{
		return AniAlphaLoop(tx, fMin, fMax, fSpeed, fWait, () => true);
	}

	// 이미지 깜빡임 (무한)
	public IEnumerator AniImageAlphaInfinite(Image img, float fMin, float fMax, float fSpeed, float fWait)
	{
		return AniAlphaLoop(img, fMin, fMax, fSpeed, fWait, () => true);
	}

	// obj 가 켜져 있는 동안 깜빡임
	public IEnumerator AniImageAlphaActiveSelf(GameObject obj, Image img, float fMin, float fMax, float fSpeed, float fWait)
	{
		// Ends once obj is turned off or destroyed, leaving the image at fMax.
		return AniAlphaLoop(img, fMin, fMax, fSpeed, fWait, () => obj != null && obj.activeSelf);
	}

	// obj 가 화면에 켜져 있는 동안(부모 포함) 깜빡임
	public IEnumerator AniImageAlphaActiveInHierarchy(GameObject obj, Image img, float fMin, float fMax, float fSpeed, float fWait)
	{
		return AniAlphaLoop(img, fMin, fMax, fSpeed, fWait, () => obj != null && obj.activeInHierarchy);
	}

	public IEnumerator AniAlphaAllTextFrame(GameObject obj, float fAlpha, int nFrame)
	{
		// Only the active Text components under obj are gathered, once, at the call.
		return AniAlphaAllFrame(obj.GetComponentsInChildren<Text>(), fAlpha, nFrame);
	}

	public IEnumerator AniAlphaAllImageFrame(GameObject obj, float fAlpha, int nFrame)
	{
		return AniAlphaAllFrame(obj.GetComponentsInChildren<Image>(), fAlpha, nFrame);
	}

	public IEnumerator AniImageAlphaFrame(Image img, float fFrom, float fTo, int nFrame)
	{
		return AniAlphaFrame(img, fFrom, fTo, nFrame);
	}

	public IEnumerator AniTextureAlphaFrame(GameObject obj, float fFrom, float fTo, int nFrame)
	{
		return AniAlphaFrame(obj.GetComponent<Image>(), fFrom, fTo, nFrame);
	}
	#endregion

	#region - 위치
	// 배경 흐르기 : 프레임마다 x 를 fSpeed 만큼, fDistance 를 가면 처음 자리로 (무한)
	public IEnumerator AniObjectMove(GameObject obj, float fSpeed, float fDistance)
	{
		// fSpeed is per frame, not per second. Its sign gives the direction, while only the size
		// of fDistance counts. Runs until obj is destroyed.
		Vector3 vStart = obj.transform.localPosition;

		while(obj != null)
		{
			Vector3 vPos = obj.transform.localPosition;
			vPos.x += fSpeed;
			if(Mathf.Abs(vPos.x - vStart.x) >= Mathf.Abs(fDistance))
				vPos.x = vStart.x;
			obj.transform.localPosition = vPos;
			yield return null;
		}
	}

	// 처음 자리 ± fRange 안의 아무 곳으로 천천히 (무한)
	public IEnumerator AniRandomMoveX(GameObject obj, float fRange)
	{
		float fStartX = obj.transform.localPosition.x;

		while(obj != null)
		{
			// The target stays within ±fRange of the x read at start, not of the current x.
			float fTargetX = fStartX + Random.Range(-fRange, fRange);
			while(obj != null && Mathf.Abs(obj.transform.localPosition.x - fTargetX) > 1f)
			{
				Vector3 vPos = obj.transform.localPosition;
				// Each frame covers a deltaTime share of the remaining gap, easing out. Clamping
				// at 1 keeps a long frame from overshooting.
				vPos.x += (fTargetX - vPos.x) * Mathf.Clamp(Time.deltaTime, 0f, 1f);
				obj.transform.localPosition = vPos;
				yield return null;
			}
			// Extra yield so a target already within 1 unit cannot spin the outer loop without a
			// frame passing.
			yield return null;
		}
	}

	// 뽑기 카드 : 왼쪽 밖에서 제자리로 들어온다
	public IEnumerator AniGachaCardEffect(GameObject obj)
	{
		Vector3 vEnd = obj.transform.localPosition;
		// Each frame closes 30% of the gap: 1280, 896, 627.2 and so on. It drops under 1 after
		// about 21 frames, then snaps to vEnd.
		Vector3 vPos = vEnd + new Vector3(-1280f, 0f, 0f);

		while(vEnd.x - vPos.x > 1f)
		{
			obj.transform.localPosition = vPos;
			yield return null;
			vPos.x += (vEnd.x - vPos.x) * 0.3f;
		}
		obj.transform.localPosition = vEnd;
	}
	#endregion

	#region - 크기, 회전
	// 팝업 : 조금 작게 떠서 제 크기로
	public IEnumerator AniPopUpEffect(GameObject obj)
	{
		// About four frames from 0.8 to 0.95; the line after the loop fixes the scale at exactly
		// 1.
		for(float fScale = 0.8f; fScale < 1f; fScale += 0.05f)
		{
			obj.transform.localScale = Vector3.one * fScale;
			yield return null;
		}
		obj.transform.localScale = Vector3.one;
	}

	// fStart 에서 속도 0 으로 시작, 프레임마다 속도에 fAccel 을 더해 fEnd 까지
	public IEnumerator AniObjScaleAcceleration(GameObject obj, float fStart, float fEnd, float fAccel)
	{
		float fScale = fStart;
		float fSpeed = 0f;

		// fAccel's sign must point from fStart toward fEnd; with 0 the loop is skipped and the
		// scale jumps to fEnd. E.g. 0 to 1 with 0.01 gives 0.01, 0.03, 0.06 and so on, passing 1
		// on frame 14.
		while((fAccel < 0f && fScale > fEnd) || (fAccel > 0f && fScale < fEnd))
		{
			obj.transform.localScale = Vector3.one * fScale;
			yield return null;
			fSpeed += fAccel;
			fScale += fSpeed;
		}
		obj.transform.localScale = Vector3.one * fEnd;
	}

	// nFrame 프레임 동안 크기를 nStart 에서 nEnd 로
	public IEnumerator AniObjScaleFrame(GameObject obj, int nStart, int nEnd, int nFrame)
	{
		for(int n = 0; n < nFrame; n++)
		{
			// The float cast before the division keeps the in-between steps fractional with int
			// ends.
			obj.transform.localScale = Vector3.one * (nStart + (float)(nEnd - nStart) * n / nFrame);
			yield return null;
		}
		obj.transform.localScale = Vector3.one * nEnd;
	}

	// 가로 크기만
	public IEnumerator AniObjXScaleFrame(GameObject obj, int nStart, int nEnd, int nFrame)
	{
		// Runs to n == nFrame and skips the last yield, so the end value is set inside the loop. y
		// and z keep their current scale.
		for(int n = 0; n <= nFrame; n++)
		{
			Vector3 vScale = obj.transform.localScale;
			vScale.x = nStart + (float)(nEnd - nStart) * n / nFrame;
			obj.transform.localScale = vScale;
			if(n < nFrame)
				yield return null;
		}
	}

	// nFrame 프레임 동안 y 축 각도를 fStart 에서 fEnd 로 (카드 뒤집기)
	public IEnumerator AniObjRotationYFrame(GameObject obj, float fStart, float fEnd, int nFrame)
	{
		for(int n = 0; n <= nFrame; n++)
		{
			// Read back each step so only y changes.
			Vector3 vAngle = obj.transform.localEulerAngles;
			vAngle.y = fStart + (fEnd - fStart) * n / nFrame;
			obj.transform.localEulerAngles = vAngle;
			if(n < nFrame)
				yield return null;
		}
	}

	// 선택 표시 : vFrom -> vTo -> vFrom 을 fFrame 프레임씩, 사이에 fWait 초 (오브젝트가 있는 동안)
	public IEnumerator AniScaleChageLoop(GameObject obj, Vector3 vFrom, Vector3 vTo, float fFrame, float fWait)
	{
		while(obj != null)
		{
			for(int n = 0; n <= fFrame * 2; n++)
			{
				// Triangle 0 -> 1 -> 0 over 2*fFrame frames. E.g. fFrame 5 gives 0, 0.2 ... 1 ...
				// 0.2, 0.
				float fRate = n <= fFrame ? n / fFrame : 2f - n / fFrame;
				obj.transform.localScale = vFrom + (vTo - vFrom) * fRate;
				yield return null;
				if(obj == null) yield break;
			}
			yield return new WaitForSeconds(fWait);
		}
	}

	// 스프라이트를 spStart 로 두고 크기를 프레임마다 fRate 배 해서 fStartScale -> fEndScale, nMode 1 이면 끝에 spEnd 로
	public IEnumerator AniChangeSpriteScale(GameObject obj, Sprite spStart, Sprite spEnd, float fStartScale, float fEndScale, float fRate, int nMode)
	{
		Image img = obj.GetComponent<Image>();
		float fScale = fStartScale;

		img.sprite = spStart;
		// Shown before the first scale step. fRate below 1 shrinks and above 1 grows; exactly 1
		// skips straight to fEndScale.
		obj.SetActive(true);
		while((fRate < 1f && fScale > fEndScale) || (fRate > 1f && fScale < fEndScale))
		{
			obj.transform.localScale = Vector3.one * fScale;
			yield return null;
			fScale *= fRate;
		}
		obj.transform.localScale = Vector3.one * fEndScale;
		if(nMode == 1)
			img.sprite = spEnd;
	}

	// 스프라이트를 차례로, nFrame 프레임마다 다음 것으로 (마지막 것에서 끝)
	public IEnumerator ChageSprite(GameObject obj, int nFrame, Sprite[] sp)
	{
		Image img = obj.GetComponent<Image>();

		// No wait after the last sprite, so the total wait is nFrame * (Length - 1) frames. An
		// empty array does nothing.
		for(int i = 0; i < sp.Length; i++)
		{
			img.sprite = sp[i];
			if(i == sp.Length - 1)
				break;
			for(int n = 0; n < nFrame; n++)
				yield return null;
		}
	}
	#endregion

	#region - 반짝이
	// 반짝이 : 정해진 자리 중 한 곳에서 커졌다 작아진다, 알파도 같이 (무한)
	public IEnumerator AnimationTwinkle(Image img, Vector3[] vPos, int nCount)
	{
		while(img != null)
		{
			// Random.Range with ints excludes the max, so nCount must not exceed vPos.Length.
			img.transform.localPosition = vPos[Random.Range(0, nCount)];
			for(int n = 0; n <= 20; n++)
			{
				// Scale and alpha both go 0 -> 1 -> 0 over 21 frames.
				float fRate = n <= 10 ? n / 10f : 2f - n / 10f;
				img.transform.localScale = Vector3.one * fRate;
				SetAlpha(img, fRate);
				yield return null;
			}
			yield return new WaitForSeconds(Random.Range(0.3f, 1.0f));
		}
	}

	// 메달 반짝이 : 제자리에서 (무한)
	public IEnumerator AnimationTwinkleMedal(Image img)
	{
		while(img != null)
		{
			for(int n = 0; n <= 20; n++)
			{
				float fRate = n <= 10 ? n / 10f : 2f - n / 10f;
				img.transform.localScale = Vector3.one * fRate;
				SetAlpha(img, fRate);
				yield return null;
			}
			yield return new WaitForSeconds(1.5f);
		}
	}
	#endregion
}
