using UnityEngine;
using System.Collections;

// 파티클 이펙트 크기 : 처음 크기의 fParticleScale 배로 맞춘다
public class ScParticleScaler : MonoBehaviour
{
	public float fParticleScale = 1.0f;

	private bool isBaseScale = false;
	private Vector3 vBaseScale;

	public IEnumerator ReScale()
	{
		// The base scale is captured only on the first call, so later calls scale from the
		// original. For example, base 2 with scale 1.5 gives 3 every time, not 4.5.
		if(!isBaseScale)
		{
			vBaseScale = transform.localScale;
			isBaseScale = true;
		}
		transform.localScale = vBaseScale * fParticleScale;
		yield return null;
	}
}
