/*
 * Runs several per-frame parts of the battle scene: scenario dialogue lines with typed text,
 * drag-and-drop of tactics cards, height animation of flying units, the melee and ranged attack
 * state machines, and reviving summoned units. All of them share the _uUnit array, and the friend
 * loops treat indices below _nAllFriendCount as friends. PrintScenarioLine starts TypingEffect,
 * and the _isPrintLine flag both ends the typing early and marks it finished. ProcAttack and
 * ProcBullet both read _nSerchTargetIndex, which LongMultTarget fills just before each damage
 * loop. A ranged attack waits in state 3 until ProcBullet moves it to 4.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class ScUnitMain : MonoBehaviour
{
	/// <summary>
	/// Reads the row at the current _nCntLine, not at n, and then sets _nCntLine to n+1. Any column
	/// holding "0" means nothing to do. Column 0 is a whole-screen effect and column 1 its float
	/// argument. Columns 2 to 5 hold the left speaker's name, sprite key, effect and effect
	/// argument, columns 6 to 9 the same for the right speaker, and column 10 the line text.
	/// float.Parse throws if an effect's argument column is not numeric.
	/// </summary>
	public void PrintScenarioLine(int n)
	{
		if(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][0] != "0")
		{
			switch(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][0])
			{
			// An effect name not listed here is silently ignored, and the argument column is then
			// never parsed.
			case "blank" : StartCoroutine(_objScreenEffect.GetComponent<ScAnimationMgr>().BlankImage(0.0f, 5.0f, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][1]))); break;
			case "shakeX" : StartCoroutine(_objEffectGroup.GetComponent<ScAnimationMgr>().ShakeAnimaiton("x", 10, 200, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][1]))); break;
			case "fadein" : StartCoroutine(_objEffectGroup.GetComponent<ScAnimationMgr>().FadeAnimation(0, 1, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][1]))); break;
			case "fadeout" : StartCoroutine(_objEffectGroup.GetComponent<ScAnimationMgr>().FadeAnimation(1, 0, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][1]))); break;
			}
		}
	
		//左側キャラ処理
		if(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][2] != "0")
		{
			_objScenarioNameLeft.SetActive(true);

			if(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][3] != "0")
			{
				_objScenarioCharaLeft.SetActive(true);

				// The sprite key goes through dSpriteName to get an index into _spCharaImage, so
				// an unknown key throws KeyNotFoundException.
				_imgCharaLeft.sprite = _spCharaImage[ScLoadScenario.gLoadScenario.dSpriteName[ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][3]]];
				_imgCharaLeft.SetNativeSize();
			}
			else
			{
				_objScenarioCharaLeft.SetActive(false);
			}

			_txNameLeft.text = ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][2];
			// Widens the name plate to the text's preferred width plus 100 padding and keeps its
			// current height. A 180-wide name gives a 280-wide plate.
			_objScenarioNameLeft.GetComponent<RectTransform>().sizeDelta = new Vector2(_txNameLeft.preferredWidth + 100f, _objScenarioNameLeft.GetComponent<RectTransform>().rect.height);

			if(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][4] != "0")
			{
				switch(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][4])
				{
				case "blank" : StartCoroutine(_objScenarioCharaLeft.GetComponent<ScAnimationMgr>().BlankImage(0.0f, 5.0f, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][5]))); break;
				case "shakeX" : StartCoroutine(_objScenarioCharaLeft.GetComponent<ScAnimationMgr>().ShakeAnimaiton("x", 10, 200, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][5]))); break;
				case "fadein" : StartCoroutine(_objScenarioCharaLeft.GetComponent<ScAnimationMgr>().FadeAnimation(0, 1, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][5]))); break;
				case "fadeout" : StartCoroutine(_objScenarioCharaLeft.GetComponent<ScAnimationMgr>().FadeAnimation(1, 0, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][5]))); break;
				// The left portrait passes true to AppearAnimation and the right one passes false,
				// presumably for the side it enters from.
				case "appear" : StartCoroutine(_objScenarioCharaLeft.GetComponent<ScAnimationMgr>().AppearAnimation(true, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][5]))); break;
				}
			}
		}
		else
		{
			// A "0" name hides both the plate and the portrait, even when a sprite key is present.
			_objScenarioCharaLeft.SetActive(false);
			_objScenarioNameLeft.SetActive(false);
		}

		//右側キャラ処理
		if(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][6] != "0")
		{
			_objScenarioNameRight.SetActive(true);

			if(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][7] != "0")
			{
				_objScenarioCharaRight.SetActive(true);

				_imgCharaRight.sprite = _spCharaImage[ScLoadScenario.gLoadScenario.dSpriteName[ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][7]]];
				_imgCharaRight.SetNativeSize();
			}
			else
			{
				_objScenarioCharaRight.SetActive(false);
			}

			_txNameRight.text = ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][6];
			_objScenarioNameRight.GetComponent<RectTransform>().sizeDelta = new Vector2(_txNameRight.preferredWidth + 100f, _objScenarioNameRight.GetComponent<RectTransform>().rect.height);

			if(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][8] != "0")
			{
				switch(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][8])
				{
				case "blank" : StartCoroutine(_objScenarioCharaRight.GetComponent<ScAnimationMgr>().BlankImage(0.0f, 5.0f, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][9]))); break;
				case "shakeX" : StartCoroutine(_objScenarioCharaRight.GetComponent<ScAnimationMgr>().ShakeAnimaiton("x", 10, 200, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][9]))); break;
				case "fadein" : StartCoroutine(_objScenarioCharaRight.GetComponent<ScAnimationMgr>().FadeAnimation(0, 1, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][9]))); break;
				case "fadeout" : StartCoroutine(_objScenarioCharaRight.GetComponent<ScAnimationMgr>().FadeAnimation(1, 0, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][9]))); break;
				case "appear" : StartCoroutine(_objScenarioCharaRight.GetComponent<ScAnimationMgr>().AppearAnimation(false, float.Parse(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][9]))); break;
				}
			}
		}
		else
		{
			_objScenarioCharaRight.SetActive(false);
			_objScenarioNameRight.SetActive(false);
		}

		//シナリオ文章表示演出
		if(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][10] != "0")
		{
			_objTouchSign.SetActive(false);
			_txScenarioLines.supportRichText = true;
			// Square-bracket markup is turned into rich-text tags before typing, so
			// supportRichText must be on for the tags to render.
			StartCoroutine(TypingEffect(_txScenarioLines, ReplaceRichText(ScLoadScenario.gLoadScenario.lScript[_nScenarioID][_nCntLine][10]), 0.01f));
		}
		else
		{
			_txScenarioLines.text = string.Empty;
		}

		_nCntLine = n+1;
	}

	/// <summary>
	/// Pushes the line counter to the end, so whatever compares _nCntLine with _nTotalLines treats
	/// the script as finished.
	/// </summary>
	private void SkipScript()
	{
		_nCntLine = _nTotalLines;
	}

	/// <summary>
	/// "[br]" must be replaced before the generic bracket swap, or it would turn into an unknown
	/// "&lt;br&gt;" tag. For example, "[color=red]Hi[/color][br]" becomes
	/// "&lt;color=red&gt;Hi&lt;/color&gt;" followed by a newline.
	/// </summary>
	private string ReplaceRichText(string str)
	{
		string _strTemp = str
			.Replace("[br]", "\n")
			.Replace("[","<")
			.Replace("]",">");

		return _strTemp;
	}

	/// <summary>
	/// Reveals str one character at a time into obj and waits f seconds after each even index, so
	/// roughly every second character pauses. The loop stops as soon as _isPrintLine is true, so
	/// the flag must be cleared before starting, or the text just appears at once. Tags are copied
	/// whole so half a tag never shows.
	/// </summary>
	public IEnumerator TypingEffect(Text obj, string str, float f)
    {
		string _strTempScript = string.Empty;
		bool _isTag = false;
		int _nTagType = 0;

		for (int i = 0; i < str.Length; i++)
        {
			if(_isPrintLine) break;

			// On '<', the first two characters choose the tag kind. "<c" opens a color tag, "<s"
			// opens a size tag and "</" closes one. The while loop then copies the tag up to its
			// '>', which the next append adds.
			if(str[i].ToString() == "<")
			{
				string _strTemp = str[i].ToString() + str[i+1].ToString();

				switch(_strTemp)
				{
				case "<c" : 
					_isTag = true; 
					_nTagType = 1; 
					break;
				case "<s" : 
					_isTag = true;
					_nTagType = 2; 
					break;
				case "</" : 
					_isTag = false; 
					break;
				}

				while(str[i].ToString() != ">" && i < str.Length)
				{
					_strTempScript += str[i];
					i++;
				}
			}
			_strTempScript += str[i];

			// While a color or size tag is open, a matching closing tag is added to the partial
			// text so Unity still parses it. With "<color=red>Hi</color>", the steps show
			// "<color=red></color>", then "<color=red>H</color>", and so on until "</" clears
			// _isTag.
			if(_isTag)
			{
				switch(_nTagType)
				{
				case 1 :  obj.text = _strTempScript + "</color>"; break;
				case 2 :  obj.text = _strTempScript + "</size>"; break;
				}
			}
			else obj.text = _strTempScript;

			if(i%2==0) yield return new WaitForSeconds(f);
		}
		// Whether it finished or broke early, the flag is set, the touch sign appears and the full
		// string replaces the partial one.
		_isPrintLine = true;
		_objTouchSign.SetActive(true);
		obj.text = string.Empty + str;
    }

     /// <summary>
     /// nEnd is exclusive, so (0, 3, s) applies ProcAniState to units 0, 1 and 2 only.
     /// </summary>
     public void SetUnitAniState(int nStart, int nEnd, int nAniState)
     {
          for(int i = nStart; i < nEnd; i++)
               _uUnit[i].GetUnitState().ProcAniState(_uUnit[i], nAniState);
          
     }

	/// <summary>
	/// Moves each living, active, non-supporter-leader friend toward its tactics slot in
	/// _vFriendTacticsPos and recounts, from zero each call, how many have arrived. Skipped units
	/// never count as arrived.
	/// </summary>
	public void Sub_CharMoveAndRun(float fSpeedRate)
	{
		_nNowFriendTacticsFinishNum = 0;
          for(int i = 0; i < _nAllFriendCount ; i++)
          {
			if(!_uUnit[i].GetObjUnit().activeInHierarchy) continue;
			if(_uUnit[i].GetIsDead()) continue;
			if(_uUnit[i].GetIsSupporterLeader()) continue;

               Vector3 vTemp = _uUnit[i].GetObjPos();
               // The unit's height is zeroed so a raised unit is compared on the ground plane.
               vTemp.y = 0;
               float fTest = Vector3.Distance(_vFriendTacticsPos[i], vTemp);
               
               // A unit is treated as arrived once it is closer than one frame's step. At 60 fps
               // with fSpeedRate 1, that is about 0.0167 × 12 = 0.2 units. It is then snapped onto
               // the slot and turned to face +X.
               if(fTest > Time.deltaTime * 12f * fSpeedRate)
                    _uUnit[i].GetUnitState().ActionWaveTacticsMove(_uUnit[i], _vFriendTacticsPos[i], fSpeedRate);
               else
               {     
					_nNowFriendTacticsFinishNum++;
                    _uUnit[i].GetObjUnit().transform.rotation = Quaternion.LookRotation(Vector3.right);
                    _uUnit[i].SetObjPos(_vFriendTacticsPos[i]);
               }
          }
	}

	/// <summary>
	/// Rebuilds the list of flying unit indices in _nFlyUnit, with _nFlyUnitNum as its count, and
	/// then starts the rise animation. Units with no object are skipped. Off the battlefield, units
	/// whose team number isn't 3 are also skipped when inactive or dead, while team 3 units are
	/// kept either way.
	/// </summary>
	public void SetFlyUnitArray()
	{
		_nFlyUnit = new int[_nAllUnitCount];
		_nFlyUnitNum = 0;

		for(int i = 0 ; i < _nAllUnitCount ; i++)
		{
			if(_uUnit[i].GetObjUnit() == null) continue;
			if(!_isBattleField && (_uUnit[i].GetTeamNumber() != 3) && !_uUnit[i].GetObjUnit().activeInHierarchy) continue;
			if(!_isBattleField && (_uUnit[i].GetTeamNumber() != 3) && _uUnit[i].GetIsDead()) continue;
			if(!_uUnit[i].GetIsFly()) continue;
			
			_nFlyUnit[_nFlyUnitNum] = i;
			_nFlyUnitNum++;
		}			
		StartCoroutine(ProcRiseFlyUnit());
	}

	/// <summary>
	/// Over 30 frames, lifts each listed unit's model 0.05 per frame, 1.5 in total. The collider
	/// center goes up 0.1 per frame, 3.0 in total, and the shadow goes down 1.5 in total. The same
	/// filters are rechecked every frame because units can die or be destroyed meanwhile.
	/// </summary>
	public IEnumerator ProcRiseFlyUnit()
	{
		for(int i = 0 ; i < 30 ; i++)
		{
			for(int j = 0 ; j < _nFlyUnitNum ; j++)
			{
				if(_uUnit[_nFlyUnit[j]].GetObjUnit() == null) continue;
				if(!_isBattleField && (_uUnit[_nFlyUnit[j]].GetTeamNumber() != 3) && !_uUnit[_nFlyUnit[j]].GetObjUnit().activeInHierarchy) continue;
				if(!_isBattleField && (_uUnit[_nFlyUnit[j]].GetTeamNumber() != 3) && _uUnit[_nFlyUnit[j]].GetIsDead()) continue;

				_uUnit[_nFlyUnit[j]].GetObjUnitModel().transform.position += new Vector3(0.0f, 0.05f, 0.0f);
				_uUnit[_nFlyUnit[j]].GetObjUnit().GetComponent<BoxCollider>().center += new Vector3(0.0f, 0.1f, 0.0f);
				_uUnit[_nFlyUnit[j]].GetObjShadow().transform.position -= new Vector3(0.0f, 0.05f, 0.0f);
			}

			yield return null;
		}
	}

	/// <summary>
	/// Same 30-frame motion for one unit, scaled by f. With f = 1 the unit rises 1.5, and with f =
	/// -1 it moves back down by the same amounts.
	/// </summary>
	public IEnumerator ProcUpDownFlyUnit(int nIndex, float f)
	{
		for(int i = 0 ; i < 30 ; i++)
		{
			_uUnit[nIndex].GetObjUnitModel().transform.position += new Vector3(0.0f, 0.05f, 0.0f) * f;
			_uUnit[nIndex].GetObjUnit().GetComponent<BoxCollider>().center += new Vector3(0.0f, 0.1f, 0.0f) * f;
			_uUnit[nIndex].GetObjShadow().transform.position -= new Vector3(0.0f, 0.05f, 0.0f) * f;
			
			yield return null;
		}
	}

     /// <summary>
     /// Runs per frame. Each friend above ground moves 46.5% of its height back toward y = 0 per
     /// call, with x and z kept. A height of 1 becomes 0.535, then about 0.286, so the rate depends
     /// on frame rate.
     /// </summary>
     public void MathTeamChangeDirection()
     {
          int i;
          for(i = 0 ; i < _nAllFriendCount ; i++)
          {
               if(_uUnit[i].GetObjPos().y > 0)
               {
                    _uUnit[i].GetObjUnit().transform.position = Vector3.Lerp(_uUnit[i].GetObjPos(), new Vector3(_uUnit[i].GetObjPos().x,0,_uUnit[i].GetObjPos().z), 0.465f);
               }
          }

          for( i = 0 ; i < 9 ; i++)
          {
               // When the board is hidden, the first pass breaks, so no card is eased.
               if(_objBattleTacticsBoard.activeInHierarchy == false) break;

                    // Cards not being held ease back to their slot's resting point (0, 0, -0.01)
                    // at a rate of _fTimeDeltaTime × 10.
                    if(Input.GetMouseButton(0) == false)
                    {
                         _objTacticsCard[i].localPosition = Vector3.Lerp(_objTacticsCard[i].localPosition, new Vector3(0, 0, -0.01f) , _fTimeDeltaTime * 10);
                    }
          }
     }

     /// <summary>
     /// Friends whose team number differs from the chosen tactics number are flagged dead and their
     /// objects destroyed. Team 3 units and units already without an object are kept out of this.
     /// The dead flag lets other loops skip these entries, which stay in _uUnit.
     /// </summary>
     public void NotSelectTeamUnitDestroy()
     {
          for(int i = 0 ; i < _nAllFriendCount ; i++)
          {
               if(_uUnit[i].GetObjUnit() == null) continue;
               if(_uUnit[i].GetTeamNumber() == 3) continue;

               if(_uUnit[i].GetTeamNumber() != _nTacticsNum)
               {
                    _uUnit[i].SetIsDead(true);
                    Destroy(_uUnit[i].GetObjUnit().GetComponent<ScEffectMgr>());
                    Destroy(_uUnit[i].GetObjUnit());
               }
          }
     }

     /// <summary>
     /// Drag-and-drop of tactics cards in three mouse phases. On press it picks a card on layer 12,
     /// while held it follows the pointer, and on release it drops onto a card or slot on layers 12
     /// or 13 and then recomputes every card's grid position. _tempStartCard and _isUserCard carry
     /// the picked card between frames.
     /// </summary>
     public void ProcTacticsChange()
     {
          Ray ray = new Ray();

          if(Input.GetMouseButtonDown(0))
          {
               ray = _MainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

               if(Physics.Raycast(ray, out _hitInfo, 100, 1<<12))
               {
                    // A collider name starting with "u" marks a card, and anything else on the
                    // layer is a slot.
                    if(_hitInfo.collider.name.Substring(0,1) == "u")
                    {
						// In tutorial mode, only steps 7 and 10 allow picking. Whatever card is
						// tapped, the child of the board root whose name contains "u6" or "u7" is
						// picked instead, and at step 10 a tap on "u6" itself is ignored.
						if(ScUserData.gUserData.nTutorial == 1)
						{
							string _strTemp = string.Empty;

							if(ScTutorial.gTutorial.GetTutorialStep() == 7)
								_strTemp = "u6";
							else if(ScTutorial.gTutorial.GetTutorialStep() == 10)
								_strTemp = "u7";
							else
								return;	

							if(ScTutorial.gTutorial.GetTutorialStep() == 10 && _hitInfo.collider.name == "u6") return;

							Transform[] arr = _hitInfo.collider.transform.root.gameObject.GetComponentsInChildren<Transform>();
	
							for(int i = 0 ; i < arr.Length ; i++)
							{
								if(arr[i].name.Contains(_strTemp))
								{
									_tempStartCard = arr[i].gameObject;
									break;
								}
							}
						}
						else
						{
							_tempStartCard = _hitInfo.collider.gameObject;
						}
                         _isUserCard = true;
                         
                         // The dragged card's collider is turned off so that ray casts during the
                         // drag and on release hit what lies beneath it.
                         _tempStartCard.GetComponent<MeshCollider>().enabled = false;
                    }
               }
          }

          if(Input.GetMouseButton(0) && _isUserCard == true)
          {
               ray = _MainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

               if(Physics.Raycast(ray, out _hitInfo, 100, 1<<12))
               {
                    // Follows the pointer on the ground plane, then sets local z to -0.02 so the
                    // dragged card sits in front of resting cards at -0.01.
                    _tempStartCard.transform.position = new Vector3(_hitInfo.point.x, 0, _hitInfo.point.z);
                    _tempStartCard.transform.localPosition = new Vector3(_tempStartCard.transform.localPosition.x, _tempStartCard.transform.localPosition.y, -0.02f);
               }
          }

          if(Input.GetMouseButtonUp(0) && _isUserCard == true)
          {
               _isUserCard = false;

               ray = _MainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

               _tempStartCard.transform.localPosition = new Vector3(_tempStartCard.transform.localPosition.x, _tempStartCard.transform.localPosition.y, -0.01f);

               // A drop needs a hit within 100 units on layer 12 or 13. A miss falls through to
               // the else branch, which re-enables the collider and snaps the card back into its
               // slot.
               if(Physics.Raycast(ray, out _hitInfo, 100, 1<<12 | 1<<13))
               {
                    _tempStartCard.GetComponent<MeshCollider>().enabled = true;

					// The tutorial accepts only a drop on a slot whose name has '8' or '9' as its
					// second character. It then re-casts the ray through the screen position of
					// the slot containing "49" (step 7) or "29" (step 10), so the card always
					// lands there. Returning early leaves the card where it was released, with its
					// collider on.
					if(ScUserData.gUserData.nTutorial == 1)
					{	
						bool _isTutorial = false;

						string _strTemp = string.Empty;

						if(ScTutorial.gTutorial.GetTutorialStep() == 7)
						{
							_strTemp = "49";
							_isTutorial = true;
						}
						else if(ScTutorial.gTutorial.GetTutorialStep() == 10)
						{
							_strTemp = "29";
							_isTutorial = true;
						}

						if(_isTutorial == false) return;
						if(_hitInfo.collider.name.Substring(0,1) == "u") return;
						if(_hitInfo.collider.name.Substring(1,1) != "8" && _hitInfo.collider.name.Substring(1,1) != "9") return;

						Transform[] arr = _hitInfo.collider.transform.root.gameObject.GetComponentsInChildren<Transform>();

						for(int i = 0 ; i < arr.Length ; i++)
						{
							if(arr[i].name.Contains(_strTemp))
							{
								ray = _MainCamera.GetComponent<Camera>().ScreenPointToRay(_MainCamera.GetComponent<Camera>().WorldToScreenPoint(arr[i].transform.position));
								Physics.Raycast(ray, out _hitInfo, 100, 1<<12 | 1<<13);
								break;
							}
						}

						ScTutorial.gTutorial.NextTutorialStep();
					}

                    // Dropping on another card swaps them. The dragged card takes the target's
                    // slot, and the target moves into the dragged card's old slot.
                    if(_hitInfo.collider.name.Substring(0,1) == "u")
                    {
                         Transform _tempStartPos = _tempStartCard.transform.parent;

                         _tempStartCard.transform.SetParent(_hitInfo.collider.transform.parent);
                         _tempStartCard.transform.localPosition = new Vector3(0, 0, -0.01f);
                         
                         _hitInfo.collider.transform.SetParent(_tempStartPos);
                         _hitInfo.collider.transform.localPosition= new Vector3(0, 0, -0.01f);

                         for(int i = 0 ; i < 9 ; i++)
                         {
                              // The slot name's digits give the grid cell. The second digit minus
                              // 1 is x and the first minus 1 is y, so slot "23" gives x = 2, y =
                              // 1. Slot names must therefore start with two digits, or int.Parse
                              // throws.
                              _vTacticsPosAll[_nTacticsNum, i].x = int.Parse(_objTacticsCard[i].parent.name.Substring(1,1)) - 1;
                              _vTacticsPosAll[_nTacticsNum, i].y = int.Parse(_objTacticsCard[i].parent.name.Substring(0,1)) - 1;
                         }

                         // Friend positions are recomputed for the next wave number using the
                         // updated layout.
                         FriendTacticsSetPos(_nTacticsNum, _nNowWaveNum+1);
                    }
                    else
                    {
                         // "Back" rejects the drop, and the card returns to its own slot's center.
                         if(_hitInfo.collider.name != "Back")
                         {
                              _tempStartCard.transform.SetParent(_hitInfo.collider.transform);
                              _tempStartCard.transform.localPosition = new Vector3(0, 0, -0.01f);

                              for(int i = 0 ; i < 9 ; i++)
                              {
                                   _vTacticsPosAll[_nTacticsNum, i].x = int.Parse(_objTacticsCard[i].parent.name.Substring(1,1)) - 1;
                                   _vTacticsPosAll[_nTacticsNum, i].y = int.Parse(_objTacticsCard[i].parent.name.Substring(0,1)) - 1;
                              }

                              FriendTacticsSetPos(_nTacticsNum, _nNowWaveNum+1);
                         }
                         else
                         {
                              _tempStartCard.transform.localPosition = new Vector3(0, 0, -0.01f);
                         }
                    }
               }
               else
               {
                    _tempStartCard.GetComponent<MeshCollider>().enabled = true;
                    _tempStartCard.transform.localPosition = new Vector3(0, 0, -0.01f);
               }
          }
     }

     /// <summary>
     /// Steps one unit's attack once per call using its attack state. Melee goes 1 Ready, 2 Play, 3
     /// Hit, 4 HitAction, 5 HitEnd and back to 1. Ranged goes 1, 2, 3 and 4, and leaves state 3
     /// only through ProcBullet. Any other attack type does nothing.
     /// </summary>
     public void ProcAttack(int thisIndex)
     {
		int atkType = _uUnit[thisIndex].GetAttackType();

		if(atkType == 0) //Melee
		{
          switch(_uUnit[thisIndex].GetAttackState())
          {
	          	case 1:                                                                                    // Ready
				     _uUnit[thisIndex].GetUnitAni().Stop();

				     _uUnit[thisIndex].SetAttackState(2);
				     break;

	          	case 2:                                                                                    // Play
	               _uUnit[thisIndex].GetUnitState().ProcAniState(_uUnit[thisIndex], 2);

	               _uUnit[thisIndex].GetUnitState().AttackRotation(_uUnit[thisIndex], _uUnit[_uUnit[thisIndex].GetTargetIndex()]);

	               // Play moves to Hit only once the unit's attack-animation counter drops below
	               // 1.
	               if(_uUnit[thisIndex].GetAttAniTermCnt() < 1)
	               {
	                    _uUnit[thisIndex].SetAttackState(3);
	               }

	               break;

	          	case 3:                                                                                    // Hit
	               // Because of the active check, the effect and sound fire once per swing, as
	               // soon as the clip time passes the effect time.
	               if(_uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].time > _uUnit[thisIndex].GetAttackEffTime() && _uUnit[thisIndex].GetObjAttEffect().activeInHierarchy == false)
	               {
	                    _uUnit[thisIndex].GetObjAttEffect().SetActive(true);
	                    ScSound.guSound.SoundPlay(_uUnit[thisIndex].GetNowAttSound(), 1);
	               }
	               
	               // The hit is reached at the hit time, or when the clip has already stopped, so
	               // a clip shorter than the hit time still deals damage. A hidden unit loses its
	               // Hide buff time here.
	               if(_uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].time > _uUnit[thisIndex].GetAttackHitTime() || !_uUnit[thisIndex].GetUnitAni().IsPlaying(_uUnit[thisIndex].GetStrAttack()))
	               {
	                    _uUnit[thisIndex].GetObjAttEffect().SetActive(false);
	                    _uUnit[thisIndex].SetAttackState(4);
					if(_uUnit[thisIndex].GetIsHide()) _uUnit[thisIndex].SetArrBuffTime((int)BuffList.Hide, 0);
	               }
	               break;

	     		case 4:                                                                                    // HitAction

	               // LongMultTarget fills _nSerchTargetIndex with units in fHitRange around the
	               // target. Up to GetAttackPossibleNum of them are struck, skipping empty 999
	               // entries, same-group units, units at 0 HP or below, and all of them if the
	               // attacker is target-blocked.
	               this.LongMultTarget(thisIndex, _uUnit[thisIndex].fHitRange, _uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos());

	               for(int i = 0 ; i < _uUnit[thisIndex].GetAttackPossibleNum() ; i++)
	               {
	                    if(i >= _nAllUnitCount) break;
	                    if(_nSerchTargetIndex[i] == 999) continue;
                         if(_uUnit[thisIndex].GetGroupNum() == _uUnit[_nSerchTargetIndex[i]].GetGroupNum()) continue;
		               if(_uUnit[thisIndex].GetIsTargetBlock()) continue;
		               if(_uUnit[_nSerchTargetIndex[i]].GetNowHp() <= 0.0f) continue;

	                        _uUnit[thisIndex].GetUnitState().MathOnceAttack(_uUnit[thisIndex], _uUnit[_nSerchTargetIndex[i]], _uUnit[thisIndex].GetAttackAngle());
	               }
	               
	               // Damage is applied in a single call, because the state moves on at once.
	               _uUnit[thisIndex].SetAttackState(5);
	               break;

	     		case 5:                                                                                    // HitEnd
	               _uUnit[thisIndex].GetUnitState().AttackRotation(_uUnit[thisIndex], _uUnit[_uUnit[thisIndex].GetTargetIndex()]);

	               if(!_uUnit[thisIndex].GetUnitAni().IsPlaying(_uUnit[thisIndex].GetStrAttack()))
	               {
	                    // After the clip ends, the unit goes back to state 2 with its target
	                    // search counter cleared, ready for the next swing.
	                    _uUnit[thisIndex].SetState(2);
	                    _uUnit[thisIndex].SetAttackState(1);
	                    _uUnit[thisIndex].SetFindTargetCnt(0);
	               }
	               break;
          }
		}
		else if(atkType == 1) //Ranged
		{
			// Bullets start 1.4 above the unit's hit position.
			Vector3 vFirePoint = _uUnit[thisIndex].GetUnitHitPos();
			vFirePoint.y += 1.4f;

          switch(_uUnit[thisIndex].GetAttackState())
          {
	          	case 1:                                                                                    // Ready
				     _uUnit[thisIndex].GetUnitAni().Stop();

				     _uUnit[thisIndex].SetAttackState(2);
				     break;

	          	case 2:                                                                                    // Play
				     // No new shot starts while the previous bullet object is still active.
				     if(_uUnit[thisIndex].GetObjBullet().activeInHierarchy) return;

	               _uUnit[thisIndex].GetUnitState().ProcAniState(_uUnit[thisIndex], 2);

	               _uUnit[thisIndex].GetUnitState().AttackRotation(_uUnit[thisIndex], _uUnit[_uUnit[thisIndex].GetTargetIndex()]);


	               // Past the effect time, the bullet is placed at the fire point, activated and
	               // aimed at the target's hit position. The state then moves to 3, where it waits
	               // for ProcBullet.
	               if(_uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].time > _uUnit[thisIndex].GetAttackEffTime()
				     	&& _uUnit[thisIndex].GetObjBullet().activeInHierarchy == false)
	               {
	                    ScSound.guSound.SoundPlay(_uUnit[thisIndex].GetNowAttSound(), 1);
					_uUnit[thisIndex].GetObjBullet().transform.position = vFirePoint;
	                    _uUnit[thisIndex].GetObjBullet().SetActive(true);
					_uUnit[thisIndex].SetBulletTargetPos(_uUnit[_uUnit[thisIndex].GetTargetIndex()].GetUnitHitPos());

	                    _uUnit[thisIndex].SetAttackState(3);
	               }
	               break;

	          	case 3:                                                                                    // Hit
	               break;

	          	case 4:                                                                                    // HitEnd
	               if(_uUnit[thisIndex].GetUnitAni().IsPlaying(_uUnit[thisIndex].GetStrAttack()))
				     	return;

				     _uUnit[thisIndex].SetAttackState(1);
	               break;
          }
		}
     }

     /// <summary>
     /// Resolves a ranged hit. The area center is the target's current position when
     /// GetBulletTarget is 0, and otherwise the unit state's vTemp2. It damages like melee
     /// HitAction, then returns the bullet to the fire point and moves the attack to HitEnd.
     /// </summary>
     public void ProcBullet(int thisIndex)
     {
          if(_uUnit[thisIndex].GetBulletTarget() == 0) _vBulletTargetPos = _uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos();
          else _vBulletTargetPos = _uUnit[thisIndex].GetUnitState().vTemp2;

          this.LongMultTarget(thisIndex, _uUnit[thisIndex].fHitRange, _vBulletTargetPos);

          for(int i = 0 ; i < _uUnit[thisIndex].GetAttackPossibleNum() ; i++)
          {
               // Entries at or beyond the combined friend and enemy count are skipped.
               if(i >= (_nAllFriendCount + _nAllEnemyCount)) continue;
               if(_nSerchTargetIndex[i] == 999) continue;
               if(_uUnit[thisIndex].GetGroupNum() == _uUnit[_nSerchTargetIndex[i]].GetGroupNum()) continue;
               if(_uUnit[thisIndex].GetIsTargetBlock()) continue;
               if(_uUnit[_nSerchTargetIndex[i]].GetNowHp() <= 0) continue;

               _uUnit[thisIndex].GetUnitState().MathOnceAttack(_uUnit[thisIndex], _uUnit[_nSerchTargetIndex[i]], _uUnit[thisIndex].GetAttackAngle());
          }

          _uUnit[thisIndex].GetObjBullet().transform.position = _uUnit[thisIndex].GetUnitHitPos() + new Vector3(0, 1.4f, 0);

          _uUnit[thisIndex].SetFindTargetCnt(0);
          _uUnit[thisIndex].SetAttackState(4);
     }

     /// <summary>
     /// Revives the unit at nIndex as a summon at vPos with full HP, alive, active, in state 1 and
     /// with its collider on. Its origin is set to vPos and its color effect is reset.
     /// </summary>
     public void MakeSummonUnit(int nIndex, Vector3 vPos)
     {
          if(_uUnit[nIndex].GetObjBombEffect() != null) _uUnit[nIndex].GetObjBombEffect().SetActive(true);

          _uUnit[nIndex].SetNowHp(_uUnit[nIndex].GetMaxHp());
          _uUnit[nIndex].GetObjUnit().transform.position = vPos;
          _uUnit[nIndex].SetOriginPos(vPos);
          _uUnit[nIndex].SetIsDead(false);
          _uUnit[nIndex].GetObjUnit().SetActive(true);
          _uUnit[nIndex].SetState(1);

          // The HP bar is placed from the screen point of the model's position, then shifted by
          // -640 in x and -271 in y (that is, -286 + 15) into the UI's local space.
          _uUnit[nIndex].GetObjHpUI().transform.localPosition = _MainCamera.GetComponent<Camera>().WorldToScreenPoint(_uUnit[nIndex].GetObjPos() + _uUnit[nIndex].GetObjUnitModel().transform.localPosition);
          _uUnit[nIndex].GetObjHpUI().transform.localPosition = new Vector3(_uUnit[nIndex].GetObjHpUI().transform.localPosition.x - 640, _uUnit[nIndex].GetObjHpUI().transform.localPosition.y - 286 + 15, 0);
          _uUnit[nIndex].GetObjHpUI().SetActive(true);

          _uUnit[nIndex].GetObjShadow().SetActive(true);
		_uUnit[nIndex].GetEffectMgr().ResetUnitColorEff();

          _uUnit[nIndex].GetObjUnit().GetComponent<BoxCollider>().enabled = true;
		if(_uUnit[nIndex].GetObjLeaderUI() != null)
		{
			// The leader marker, when present, uses the same screen point with offsets of -669 and
			// -299.
			_uUnit[nIndex].GetObjLeaderUI().transform.localPosition = _MainCamera.GetComponent<Camera>().WorldToScreenPoint(_uUnit[nIndex].GetObjPos() + _uUnit[nIndex].GetObjUnitModel().transform.localPosition);
			_uUnit[nIndex].GetObjLeaderUI().transform.localPosition = new Vector3(_uUnit[nIndex].GetObjLeaderUI().transform.localPosition.x - 669, _uUnit[nIndex].GetObjLeaderUI().transform.localPosition.y - 299, 0);
			_uUnit[nIndex].GetObjLeaderUI().SetActive(true);
		}
     }
}
