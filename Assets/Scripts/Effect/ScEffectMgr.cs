/*
 * Drives a battle unit's visual feedback: colour tints on the unit's skinned-mesh materials,
 * pooled floating damage and block popups on a shared UI canvas, and prefabs spawned on or around
 * the unit. Awake builds two rings of ten popup panels under "MoveBattle UI" and collects the
 * unit's materials, so ScUnitMain.guUnitMain and that UI object must already exist. EffPlay starts
 * the tint and popup coroutines. The hide, dead and reset colour routines are started or called
 * from outside, and the dead and reset routines share the _isDeadEff flag. Each popup coroutine
 * re-projects its panel from world to screen on every frame of its animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScEffectMgr : MonoBehaviour {
    GameObject _objHit;
    /// <summary>
    /// Latest prefab spawned by EffBasicsPlay; each call replaces it, and GetEffectObject returns
    /// it.
    /// </summary>
    GameObject _objEff;
    GameObject[] _objDamageMiss = null;
    GameObject[] _objDamageCri = null;
    GameObject[] _objDamageBlock = null;
    Image[] _imgDamageBlock = null;

    GameObject[] _objDamage = null;
    GameObject[] _objDamage2 = null;

    /// <summary>
    /// Digit images per damage panel, indexed [digit slot, panel]; slot 0 holds the ones digit and
    /// slot 4 the ten-thousands digit.
    /// </summary>
    GameObject[,] _objDamageNum = null;

    GameObject _objBuffEffect;
    GameObject _objDecoEffect;

    /// <summary>
    /// World position each damage panel was last projected from; DamageUI refreshes it from this
    /// unit's transform.
    /// </summary>
    Vector3[] _vDamagePos = null;

    /// <summary>
    /// Number of "unit" children that carry a SkinnedMeshRenderer; every colour loop walks
    /// _UnitMaterial up to this count.
    /// </summary>
    int _nMatCnt = 0;
    /// <summary>
    /// Ring cursors for the ten damage and ten block panels; Awake starts them at -1 so the first
    /// popup lands in slot 0.
    /// </summary>
    int _nDamageIndex = 0;
    int _nDamageBlockIndex = 0;

    /// <summary>
    /// Extra horizontal offset used when a damage panel is first placed; DamageUI sets it to 0 on
    /// every call.
    /// </summary>
    float _fDamageAddX;

    Material[] _UnitMaterial;

    /// <summary>
    /// True while DeadUnitColorEff is fading the unit; clearing it through ResetUnitColorEff stops
    /// the fade and keeps the unit active.
    /// </summary>
    bool  _isDeadEff = false;

    void Awake() {
        _nDamageIndex = -1;
        _nDamageBlockIndex = -1;

        _isDeadEff = false;

        _objDamage = new GameObject[10];
        _objDamageCri = new GameObject[10];
        _objDamageMiss = new GameObject[10];

        _objDamageBlock = new GameObject[10];
        _imgDamageBlock = new Image[10];

        _objDamageNum = new GameObject[5, 10];

        _vDamagePos = new Vector3[10];
        _UnitMaterial = new Material[4];

        // Builds ten damage panels and ten block panels from ScUnitMain prefabs, each parented to
        // "MoveBattle UI" with zero local position and unit scale, and leaves them inactive until
        // a popup claims the slot.
        for(int i = 0; i < 10; i++) {
            _objDamage[i] = Instantiate(ScUnitMain.guUnitMain._pfDamage);
            _objDamage[i].transform.SetParent(GameObject.Find("MoveBattle UI").transform);
            _objDamage[i].transform.localPosition = Vector3.zero;
            _objDamage[i].transform.localScale = Vector3.one;

            
            // Digit slots are found by the child paths Number/0 to Number/4, so the damage prefab
            // must contain all five.
            _objDamageNum[0, i] = _objDamage[i].transform.FindChild("Number/0").gameObject;
            _objDamageNum[1, i] = _objDamage[i].transform.FindChild("Number/1").gameObject;
            _objDamageNum[2, i] = _objDamage[i].transform.FindChild("Number/2").gameObject;
            _objDamageNum[3, i] = _objDamage[i].transform.FindChild("Number/3").gameObject;
            _objDamageNum[4, i] = _objDamage[i].transform.FindChild("Number/4").gameObject;

            _objDamageCri[i] = _objDamage[i].transform.FindChild("imgCri").gameObject;
            _objDamageMiss[i] = _objDamage[i].transform.FindChild("imgMiss").gameObject;

            _objDamage[i].SetActive(false);

            _vDamagePos[i] = transform.position;

            _objDamageBlock[i] = Instantiate(ScUnitMain.guUnitMain._pfDamageBlock);
            _objDamageBlock[i].transform.SetParent(GameObject.Find("MoveBattle UI").transform);
            _objDamageBlock[i].transform.localPosition = Vector3.zero;
            _objDamageBlock[i].transform.localScale = Vector3.one;

            _imgDamageBlock[i] = _objDamageBlock[i].transform.FindChild("img_Block").GetComponent<Image>();

            _objDamageBlock[i].SetActive(false);
        }


        // The first pass only counts the direct children of "unit" that have a
        // SkinnedMeshRenderer, so the array can be sized exactly; it replaces the four-slot array
        // made above.
        for(int i = 0; i < transform.FindChild("unit").childCount; i++) {
            if(transform.FindChild("unit").GetChild(i).GetComponent<SkinnedMeshRenderer>() != null) {
                _nMatCnt++;
            }
        }

        _UnitMaterial = new Material[_nMatCnt];

        // The count is reused as the fill index and ends equal to the array length again.
        _nMatCnt = 0;

        for(int i = 0; i < transform.FindChild("unit").childCount; i++) {
            if(transform.FindChild("unit").GetChild(i).GetComponent<SkinnedMeshRenderer>() != null) {
                // Renderer.material gives each renderer its own material instance, so the tints
                // below change only this unit.
                _UnitMaterial[_nMatCnt] = transform.FindChild("unit").GetChild(i).GetComponent<SkinnedMeshRenderer>().material;
                _nMatCnt++;
            }
        }
    }

    /// <summary>
    /// Spawns prefab _pfEff[EffectNum] at vPos raised by AddY, then applies vRot as Euler angles;
    /// EffectNum -1 means no effect.
    /// </summary>
    public void EffBasicsPlay(int EffectNum, Vector3 vPos, Vector3 vRot, float AddY, bool isFollow) {
        if(EffectNum == -1)
            return;

        Vector3 vBasicEffectPos = vPos;
        vBasicEffectPos.y += AddY;

        _objEff = Instantiate(ScUnitMain.guUnitMain._pfEff[EffectNum], vBasicEffectPos, Quaternion.identity) as GameObject;
        _objEff.transform.rotation = Quaternion.Euler(vRot);
    }

    /// <summary>
    /// EffectType 1 tints the unit, 2 shows a damage popup and 4 shows a block popup at vBlockPos;
    /// any other value does nothing. strDamage, color, isCri and EffDamageType are used only by
    /// type 2.
    /// </summary>
    public void EffPlay(int EffectType, string strDamage, Vector3 vBlockPos, int color=0, bool isCri = false, int EffDamageType = 0) {
        // this == null catches a destroyed component through Unity's overloaded comparison, and
        // StartCoroutine cannot run on an inactive object, so both cases return early.
        if (this == null || !gameObject.activeInHierarchy)
            return;

        switch(EffectType) {
            case 1: //몬스터 피격색
                StartCoroutine(HitUnitColorEff());
                break;
            case 2: //데미지 표시
                // Damage numbers appear only when this saved client value equals 1.
                if(ScClientSaveData.gSaveData.nClientSaveData[1, 1] == 1)
                    StartCoroutine(DamageUI(strDamage, color, isCri, EffDamageType));
                break;
            case 4:
                StartCoroutine(DamageBlockUI(vBlockPos));
                break;
        }
    }

    /// <summary>
    /// Sets every material to white with material 0's alpha. Six steps, 0.01 s apart, then lower
    /// green and blue by 0.15 each, to 1 - 6 × 0.15 = 0.1, which leaves the unit strongly red. All
    /// channels then return to white. It reads _UnitMaterial[0], so the unit needs at least one
    /// skinned renderer.
    /// </summary>
    IEnumerator HitUnitColorEff() {
        Color color = _UnitMaterial[0].color;
        color.r = 1;
        color.g = 1;
        color.b = 1;

        for(int a = 0; a < _nMatCnt; a++) {
            _UnitMaterial[a].color = color;
        }

        for(int i = 0; i < 6; i++) {
            yield return new WaitForSeconds(0.01f);
            color.g -= 0.15f;
            color.b -= 0.15f;
            for(int a = 0; a < _nMatCnt; a++) {
                _UnitMaterial[a].color = color;
            }
        }

        color.r = 1;
        color.g = 1;
        color.b = 1;

        for(int a = 0; a < _nMatCnt; a++) {
            _UnitMaterial[a].color = color;
        }
    }

    /// <summary>
    /// Fades the unit from alpha 1 by 0.05 per frame for nine frames, leaving it at 0.55 rather
    /// than fully transparent; it neither sets nor reads _isDeadEff.
    /// </summary>
    public IEnumerator HideUnitColorEff() {
        Color color = new Color(1, 1, 1, 1);

        for(int a = 0; a < _nMatCnt; a++) {
            _UnitMaterial[a].color = color;
        }

        for(int i = 0; i < 9; i++) {
            yield return null;
            color.a -= 0.05f;
            for(int a = 0; a < _nMatCnt; a++) {
                _UnitMaterial[a].color = color;
            }
        }
    }

    /// <summary>
    /// Holds the unit opaque white for 1.5 s, then lowers alpha by 0.05 per frame for 20 frames to
    /// 0, then deactivates the GameObject.
    /// </summary>
    public IEnumerator DeadUnitColorEff() {
        _isDeadEff = true;

        Color color = new Color(1, 1, 1, 1);

        for (int a = 0; a < _nMatCnt; a++) {
            _UnitMaterial[a].color = color;
        }

        yield return new WaitForSeconds(1.5f);

        for (int i = 0; i < 20; i++) {
            // Checked on every step, so a ResetUnitColorEff call, even one during the 1.5 s wait,
            // aborts the fade.
            if (!_isDeadEff)
                break;
            color.a -= 0.05f;
            for (int a = 0; a < _nMatCnt; a++) {
                _UnitMaterial[a].color = color;
            }
            yield return null;
        }

        // Deactivates only when no reset came in between.
        if(_isDeadEff) {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears _isDeadEff, which makes a running DeadUnitColorEff stop without hiding the unit, and
    /// restores opaque white on every material.
    /// </summary>
    public void ResetUnitColorEff()
    {
        Color color = new Color(1, 1, 1, 1);

        if(_isDeadEff) {
            _isDeadEff = false;
        }
        
        for (int a = 0; a < _nMatCnt; a++) {
            _UnitMaterial[a].color = color;
        }
    }

    /// <summary>
    /// Shows damage in the next pooled panel: pop-in, hold, rise and fade, then the panel's
    /// defaults are restored for its next use. damage must be a decimal digit string. Values of
    /// 10000 and above skip the layout branches and keep the slot positions left from the panel's
    /// last use.
    /// </summary>
    IEnumerator DamageUI(string damage, int Color,bool isCri, int EffDamageType) {
        // Advances the ring: -1 becomes 0 on the first call, and 9 wraps back to 0.
        _nDamageIndex++;
        if(_nDamageIndex == 10) {
            _nDamageIndex = 0;
        }

        int nTemp = _nDamageIndex;
        _fDamageAddX = 0;

        // If the chosen panel is still animating from ten popups earlier, this popup is dropped;
        // the cursor has already moved on.
        if(_objDamage[nTemp].activeInHierarchy)
            yield break;

        // All five digit slots are enabled, then each branch hides the unused ones and centres the
        // rest by digit count. Example: 345 is below 1000, so slots 0, 1 and 2 sit at x 13.02,
        // -3.979 and -20.98, and slots 3 and 4 are hidden. Zero hides every digit.
        _objDamageNum[0, nTemp].SetActive(true);
        _objDamageNum[1, nTemp].SetActive(true);
        _objDamageNum[2, nTemp].SetActive(true);
        _objDamageNum[3, nTemp].SetActive(true);
        _objDamageNum[4, nTemp].SetActive(true);

        if(int.Parse(damage) == 0) {
            _objDamageNum[0, nTemp].SetActive(false);
            _objDamageNum[1, nTemp].SetActive(false);
            _objDamageNum[2, nTemp].SetActive(false);
            _objDamageNum[3, nTemp].SetActive(false);
            _objDamageNum[4, nTemp].SetActive(false);
        } else if(int.Parse(damage) < 10) {
            _objDamageNum[0, nTemp].transform.localPosition = new Vector3(-0.0083f, 0, 0);
            _objDamageNum[1, nTemp].SetActive(false);
            _objDamageNum[2, nTemp].SetActive(false);
            _objDamageNum[3, nTemp].SetActive(false);
            _objDamageNum[4, nTemp].SetActive(false);
        } else if(int.Parse(damage) < 100) {
            _objDamageNum[0, nTemp].transform.localPosition = new Vector3(6.755f, 0, 0);
            _objDamageNum[1, nTemp].transform.localPosition = new Vector3(-10.245f, 0, 0);
            _objDamageNum[2, nTemp].SetActive(false);
            _objDamageNum[3, nTemp].SetActive(false);
            _objDamageNum[4, nTemp].SetActive(false);
        } else if(int.Parse(damage) < 1000) {
            _objDamageNum[0, nTemp].transform.localPosition = new Vector3(13.02f, 0, 0);
            _objDamageNum[1, nTemp].transform.localPosition = new Vector3(-3.979f, 0, 0);
            _objDamageNum[2, nTemp].transform.localPosition = new Vector3(-20.98f, 0, 0);
            _objDamageNum[3, nTemp].SetActive(false);
            _objDamageNum[4, nTemp].SetActive(false);
        } else if(int.Parse(damage) < 10000) {
            _objDamageNum[0, nTemp].transform.localPosition = new Vector3(14.723f, 0, 0);
            _objDamageNum[1, nTemp].transform.localPosition = new Vector3(-2.27792f, 0, 0);
            _objDamageNum[2, nTemp].transform.localPosition = new Vector3(-19.278f, 0, 0);
            _objDamageNum[3, nTemp].transform.localPosition = new Vector3(-36.277f, 0, 0);
            _objDamageNum[4, nTemp].SetActive(false);
        }

        // First placement: the projected screen point is shifted by 640 + _fDamageAddX in x and by
        // 300 in y into the parent's local space.
        _vDamagePos[nTemp] = transform.position;

        _objDamage[nTemp].transform.localPosition = ScUnitMain.guUnitMain.GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(_vDamagePos[nTemp]);

        _objDamage[nTemp].transform.localPosition = new Vector3(_objDamage[nTemp].transform.localPosition.x - (640f + _fDamageAddX), _objDamage[nTemp].transform.localPosition.y - 300f, 0);

        _objDamage[nTemp].SetActive(true);
        
        // Digits are read right to left, so slot i gets the i-th digit from the end. For "345", i
        // = 0 reads "5" into slot 0 at the rightmost position, and i = 2 reads "3" into slot 2.
        // Colours 0 and 3 set only the digit sprites. Colours 1 and 2 also show the miss image for
        // zero, or the critical image when isCri, each in its own tint.
        for(int i = 0; i < damage.Length; i++) {
            int Num = int.Parse(damage.Substring(damage.Length - i - 1, 1));
            switch(Color) {
                case 0: //흰색
                    _objDamageNum[i, nTemp].GetComponent<Image>().sprite = ScUnitMain.guUnitMain._spDamageNumWhite[Num];
                    break;
                case 1: //붉은색
                    if (int.Parse(damage) == 0)
                    {
                        _objDamageMiss[nTemp].SetActive(true);
                        _objDamageMiss[nTemp].GetComponent<Image>().sprite = ScUnitMain.guUnitMain._spMissDamageRed;
                    }
                    else if (isCri)
                    {
                        _objDamageCri[nTemp].SetActive(true);
                        _objDamageCri[nTemp].GetComponent<Image>().sprite = ScUnitMain.guUnitMain._spCriDamageRed;
                    }

                    _objDamageNum[i, nTemp].GetComponent<Image>().sprite = ScUnitMain.guUnitMain._spDamageNumRed[Num];
                    break;
                case 2: //노란색
                    if (int.Parse(damage) == 0)
                    {
                        _objDamageMiss[nTemp].SetActive(true);
                        _objDamageMiss[nTemp].GetComponent<Image>().sprite = ScUnitMain.guUnitMain._spMissDamageYellow;
                    }
                    else if (isCri)
                    {
                        _objDamageCri[nTemp].SetActive(true);
                        _objDamageCri[nTemp].GetComponent<Image>().sprite = ScUnitMain.guUnitMain._spCriDamageYellow;
                    }

                    _objDamageNum[i, nTemp].GetComponent<Image>().sprite = ScUnitMain.guUnitMain._spDamageNumYellow[Num];
                    break;
                case 3: //연두색
                    _objDamageNum[i, nTemp].GetComponent<Image>().sprite = ScUnitMain.guUnitMain._spDamageNumGreen[Num];
                    break;
            }
        }

        DamageUIPosition(_objDamage[nTemp], transform.position, 0);

        // Pop-in: type 0 scales 1.8, 1.6, 1.4, then 1 over four frames, and type 1 scales 5 down
        // to 2. Each frame re-projects the panel onto the unit's current position.
        if (EffDamageType == 0) //일반
        {
            _objDamage[nTemp].transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);

            yield return null;

            DamageUIPosition(_objDamage[nTemp], transform.position, 0);

            _objDamage[nTemp].transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
            yield return null;
            DamageUIPosition(_objDamage[nTemp], transform.position, 0);

            _objDamage[nTemp].transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);

            yield return null;

            DamageUIPosition(_objDamage[nTemp], transform.position, 0);

            _objDamage[nTemp].transform.localScale = Vector3.one;
            yield return null;
            DamageUIPosition(_objDamage[nTemp], transform.position, 0);
        }
        else if (EffDamageType == 1) //홀릭
        {
            _objDamage[nTemp].transform.localScale = new Vector3(5f, 5f, 5f);

            yield return null;

            DamageUIPosition(_objDamage[nTemp], transform.position, 0);

            _objDamage[nTemp].transform.localScale = new Vector3(4f, 4f, 4f);
            yield return null;
            DamageUIPosition(_objDamage[nTemp], transform.position, 0);

            _objDamage[nTemp].transform.localScale = new Vector3(3f, 3f, 3f);
            yield return null;
            DamageUIPosition(_objDamage[nTemp], transform.position, 0);

            _objDamage[nTemp].transform.localScale = new Vector3(2f, 2f, 2f);
            yield return null;
            DamageUIPosition(_objDamage[nTemp], transform.position, 0);
        }

        // Holds on the unit for four more frames.
        for (int i = 0; i < 4; i++) {
            yield return null;
            DamageUIPosition(_objDamage[nTemp], transform.position, 0);
        }

        // Rises and fades. The offset (8i) - 3(i - 5) = 5i + 15 lifts the panel from 15 px at i =
        // 0 to 75 px at i = 12. From i = 3, slot 0's alpha drops by 0.1 per step, from 1 to 0 over
        // ten steps. The other digits and the overlays take their alpha from slot 0's already
        // lowered value.
        for(int i = 0; i < 13; i++) {
            yield return new WaitForSeconds(0.01f);
            DamageUIPosition(_objDamage[nTemp], transform.position, (8 * i) - ((i - 5) * 3));

            if(i > 2) {
                _objDamageNum[0, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, _objDamageNum[0, nTemp].GetComponent<Image>().color.a - 0.1f);
                _objDamageNum[1, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, _objDamageNum[0, nTemp].GetComponent<Image>().color.a - 0.1f);
                _objDamageNum[2, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, _objDamageNum[0, nTemp].GetComponent<Image>().color.a - 0.1f);
                _objDamageNum[3, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, _objDamageNum[0, nTemp].GetComponent<Image>().color.a - 0.1f);
                _objDamageNum[4, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, _objDamageNum[0, nTemp].GetComponent<Image>().color.a - 0.1f);
                _objDamageCri[nTemp].GetComponent<Image>().color = new Color(1, 1, 1, _objDamageNum[0, nTemp].GetComponent<Image>().color.a - 0.1f);
                _objDamageMiss[nTemp].GetComponent<Image>().color = new Color(1, 1, 1, _objDamageNum[0, nTemp].GetComponent<Image>().color.a - 0.1f);
            }
        }

        // Restores the five-digit slot layout, full opacity and hidden overlays, so the panel
        // starts clean when the ring returns to it.
        _objDamageNum[0, nTemp].transform.localPosition = new Vector3(33.952f, 0, 0);
        _objDamageNum[1, nTemp].transform.localPosition = new Vector3(16.952f, 0, 0);
        _objDamageNum[2, nTemp].transform.localPosition = new Vector3(-0.048834f, 0, 0);
        _objDamageNum[3, nTemp].transform.localPosition = new Vector3(-17.048f, 0, 0);
        _objDamageNum[4, nTemp].transform.localPosition = new Vector3(-34.048f, 0, 0);

        _objDamageNum[0, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        _objDamageNum[1, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        _objDamageNum[2, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        _objDamageNum[3, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        _objDamageNum[4, nTemp].GetComponent<Image>().color = new Color(1, 1, 1, 1);

        _objDamageCri[nTemp].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        _objDamageMiss[nTemp].GetComponent<Image>().color = new Color(1, 1, 1, 1);

        _objDamageCri[nTemp].SetActive(false);
        _objDamageMiss[nTemp].SetActive(false);
        _objDamage[nTemp].SetActive(false);
    }

    /// <summary>
    /// Runs the same ring, pop-in and hold as DamageUI for a block panel. The panel is anchored at
    /// the fixed world point vBlockPos, does not rise and shrinks to 0.8 instead of 1.
    /// </summary>
    IEnumerator DamageBlockUI(Vector3 vBlockPos) {
        _nDamageBlockIndex++;
        if (_nDamageBlockIndex == 10) {
            _nDamageBlockIndex = 0;
        }

        int nTemp = _nDamageBlockIndex;

        DamageUIPosition(_objDamageBlock[nTemp], vBlockPos, 0);

        _objDamageBlock[nTemp].SetActive(true);

        _objDamageBlock[nTemp].transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);

        yield return null;

        DamageUIPosition(_objDamageBlock[nTemp], vBlockPos, 0);

        _objDamageBlock[nTemp].transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
        yield return null;
        DamageUIPosition(_objDamageBlock[nTemp], vBlockPos, 0);

        _objDamageBlock[nTemp].transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);

        yield return null;

        DamageUIPosition(_objDamageBlock[nTemp], vBlockPos, 0);

        _objDamageBlock[nTemp].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        yield return null;
        DamageUIPosition(_objDamageBlock[nTemp], vBlockPos, 0);

        for (int i = 0; i < 4; i++) {
            yield return null;
            DamageUIPosition(_objDamageBlock[nTemp], vBlockPos, 0);
        }

        for (int i = 0; i < 13; i++) {
            yield return new WaitForSeconds(0.01f);
            DamageUIPosition(_objDamageBlock[nTemp], vBlockPos, 0);

            if (i > 2) {
                // Alpha falls by 0.1 per step for i = 3 to 12, from 1 to 0.
                _imgDamageBlock[nTemp].color = new Color(1, 1, 1, _imgDamageBlock[nTemp].color.a - 0.1f);
            }
        }

        // Scale and opacity are restored after hiding, so the next use of this slot starts from
        // the defaults.
        _objDamageBlock[nTemp].SetActive(false);

        _objDamageBlock[nTemp].transform.localScale = Vector3.one;

        _imgDamageBlock[nTemp].color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Projects world point vTemp through the main camera to pixels, subtracts 640 in x and 300 in
    /// y, adds fTemp in y and sets z to 0. Example: screen point (700, 400) with fTemp 15 becomes
    /// local (60, 115).
    /// </summary>
    void DamageUIPosition(GameObject objTemp, Vector3 vTemp, float fTemp) {
        objTemp.transform.localPosition = ScUnitMain.guUnitMain.GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(vTemp);
        objTemp.transform.localPosition = new Vector3(objTemp.transform.localPosition.x - 640f, objTemp.transform.localPosition.y - 300f + fTemp, 0);
    }

    /// <summary>
    /// Spawns pfPrefeb at objUnit, parents it to the child at path strTarget, names it "effBuff_"
    /// plus strName and places it at vPosition relative to that child. Only the latest spawn is
    /// kept in _objBuffEffect.
    /// </summary>
    public void SetUnitBuffEffect(GameObject objUnit, GameObject pfPrefeb, string strName, string strTarget, float fScale, Vector3 vPosition) {
        _objBuffEffect = Instantiate(pfPrefeb, objUnit.transform.position, Quaternion.identity) as GameObject;

        _objBuffEffect.transform.SetParent(objUnit.transform.FindChild(strTarget).transform);

        _objBuffEffect.name = "effBuff_" + strName;

        _objBuffEffect.transform.localPosition = vPosition;
    }

    /// <summary>
    /// Same pattern for a decoration effect; the instance is kept so DecoEffectOn and DecoEffectOff
    /// can toggle it, and each new call replaces the reference.
    /// </summary>
    public void SetUnitEffect(GameObject objUnit, GameObject objEff, string strTarget, float fScale, Vector3 vPosition) {
        _objDecoEffect = Instantiate(objEff, objUnit.transform.position, Quaternion.identity) as GameObject;
        _objDecoEffect.transform.SetParent(objUnit.transform.FindChild(strTarget).transform);
        _objDecoEffect.name = "effUnitEffect";
        _objDecoEffect.transform.localPosition = vPosition;
    }

    public void DecoEffectOff() {
        // Unity's bool conversion is false both for null and for a destroyed object, so toggling
        // is skipped in either case.
        if(_objDecoEffect) {
            _objDecoEffect.SetActive(false);
        }
    }

    public void DecoEffectOn() {
        if(_objDecoEffect) {
            _objDecoEffect.SetActive(true);
        }
    }

    public GameObject GetEffectObject() {
        return _objEff;
    }

    /// <summary>
    /// Hides all ten damage panels; block panels are not touched.
    /// </summary>
    public void HideDamageEff() {
        for(int i = 0; i < 10; i++) {
            _objDamage[i].SetActive(false);
        }
    }
}
