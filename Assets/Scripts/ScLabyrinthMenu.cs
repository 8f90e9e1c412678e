using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Labyrinth menu screen: a floor list built from the labyrinth data rows, a 3x3 tactics board for
/// one of two teams, and buttons for switching teams, managing teams, starting a battle and
/// repeating a cleared floor.
/// </summary>
public class ScLabyrinthMenu : MonoBehaviour {

	/// <summary>
	/// These values are both indices into _btn and the literal case labels in EventLabyrinthMenu,
	/// so changing one means changing the matching case too. Index 2 is never assigned.
	/// </summary>
	private const int btn_Tactics1 = 0;
	private const int btn_Tactics2 = 1;
	private const int btn_TacticsMgr = 3;
	private const int btn_BattleStart = 4;
	private const int btn_Repeat = 5;

	// Tactics Num
	int _nTacticsNum;
	// 라비린스에서 선택한 Floor
	int _nSelectFloor;

	// 버튼
	Button[] _btn;

	// Labyrinth 메뉴 UI
	GameObject _LabyrinthMenuUI;
	// 라비린스 Select UI
	GameObject _LabyrinthList;
	// 라비린스 Scroll
	GameObject _LabyrinthScroll;
	// 라비린스 Contents 
	GameObject _LabyrinthContents;
	// TacticsBoard
	GameObject _TacticsBoard;
	// 팀별 정보 이미지
	GameObject _objImgInfo;
	// 팀 선택 버튼 형광등
	GameObject[] _objBtnTacticsSelect;

	// TacticsBoard
	GameObject[] _objTacticsArr;

	// Floor Prefab
	GameObject _pfLabyrinthFloor;
	// Floor
	GameObject[] _objLabyrinthList;
	// Floor Boss Image
	GameObject[] _objImgBoss;
	// Floor Select Image
	GameObject[] _objImgSelect;
	// Floor Clear Image
	GameObject[] _objImgSuccess;
	// Floor Veil Image
	GameObject[] _objImgVeil;

	// LabyrinthList btn
	Button[] _btnList;
	// Tactics 편성 텍스쳐
	Image[] _img_TacticsArr_Outline;
	Image[] _img_TacticsArr_Face;

	// Floor 보상
	Image[] _imgReward;
	// Floor num
	Image[,] _imgFloorNum;
	Sprite[] _spFloorNum;

	// Floor 보상 수량
	Text[] _txAmount;

	// Info Text
	Text _tx_Info;



	// Labyrinth 활성화 여부 체크 (다른 메뉴 갔다가 돌아올 때 서버통신 하지 않게하기위함)
	bool _isSetLabyrinthMenu;
	// Labyrinth List 활성화 여부 체크 (라비린스 List 서버통신 한번만 하게 하기위함)
	bool _isSetLabyrinthList;

	/// <summary>
	/// Set in Start, so it is null until this component's Start has run. Start itself also needs
	/// ScGData.gData and ScMainMenu.gMainMenu to be ready.
	/// </summary>
	public static ScLabyrinthMenu gLabyrinthMenu;

	void Start () {

		gLabyrinthMenu = this;

		// 버튼 사이즈 10으로 잡음
		_btn = new Button[10];
		// 라비린스 넘버 넣어줄 텍스쳐
		_spFloorNum = new Sprite[10];
		// 팀별 버튼
		_objBtnTacticsSelect = new GameObject[2];

		// 전체 유닛수 + 라비린스별 유닛 수
		_objTacticsArr = new GameObject[11];
		// 전체 유닛수 + 라비린스별 유닛 수
		_img_TacticsArr_Outline = new Image[11];
		// 전체 유닛수 + 라비린스별 유닛 수
		_img_TacticsArr_Face = new Image[11];

		// 라비린스 층수별 
		_objLabyrinthList = new GameObject[ScGData.gData.nLabyrinthDataRow];
		// 라비린스 층수별 보스 Image
		_objImgBoss = new GameObject[ScGData.gData.nLabyrinthDataRow];
		// 라비린스 층수별 선택 Image
		_objImgSelect = new GameObject[ScGData.gData.nLabyrinthDataRow];
		// 라비린스 층수별 success Image
		_objImgSuccess = new GameObject[ScGData.gData.nLabyrinthDataRow];
		// 라비린스 층수별 Veil Image
		_objImgVeil = new GameObject[ScGData.gData.nLabyrinthDataRow];

		// 라비린스 층수별 보상 이미지
		_imgReward = new Image[ScGData.gData.nLabyrinthDataRow];
		// 라비린스 층수별 층 번호 이미지
		_imgFloorNum = new Image[ScGData.gData.nLabyrinthDataRow,3];

		// 라비린스 층수별 보상 수량
		_txAmount = new Text[ScGData.gData.nLabyrinthDataRow];

		// 라비린스 층수별 선택 버튼
		_btnList = new Button[ScGData.gData.nLabyrinthDataRow];


		// -- //

		// LabyrinthMenu UI
		_LabyrinthMenuUI = ScMainMenu.gMainMenu.LabyrinthMenu.transform.FindChild("LabyrinthMenu UI").gameObject;
		// LabyrintthList
		_LabyrinthList = _LabyrinthMenuUI.transform.FindChild("LabyrinthList").gameObject;
		// TacticsBoard
		_TacticsBoard = _LabyrinthMenuUI.transform.FindChild("TacticsBoard").gameObject;
		// 팀 정보 이미지
		_objImgInfo = _LabyrinthMenuUI.transform.FindChild("img_Info").gameObject;
		// 팀 버튼
		_objBtnTacticsSelect[(int)eLabyrinth_Tactics.one] = _LabyrinthMenuUI.transform.FindChild("btn_Tactics1_Select").gameObject;
		_objBtnTacticsSelect[(int)eLabyrinth_Tactics.two] = _LabyrinthMenuUI.transform.FindChild("btn_Tactics2_Select").gameObject;
		// LabyrinthList Scroll
		_LabyrinthScroll = _LabyrinthList.transform.FindChild("LabyrinthScroll").gameObject;
		// LabyrinthList Contents
		_LabyrinthContents = _LabyrinthScroll.transform.FindChild("Contents").gameObject;
		// Floor Prefab
		_pfLabyrinthFloor = Resources.Load("Prefebs/SnMenu/pfLabyrinthFloor") as GameObject;

		// -- //

		// Floor번호별 텍스쳐
		for (int img = 0; img < _spFloorNum.Length; img++)
		{
			// Loads Img_TEXT_Floor0 to Img_TEXT_Floor9. SetFloorNumImg indexes this array by a
			// single decimal digit.
			_spFloorNum[img] = Resources.Load("Images/LabyrinthMenuUI/Img_TEXT_Floor" + img, typeof(Sprite)) as Sprite;
		}
		
		// -- //

		_tx_Info = _objImgInfo.transform.FindChild("tx_Info").GetComponent<Text>();

		// 유닛수 + Tactics(Start,Exit)
		for (int u = 0; u < _objTacticsArr.Length; u++)
		{
			// Builds the board path from u. For example u=4 gives "img_Space40/u4" and u=10 gives
			// "img_Space11/u10". Every such path must exist under TacticsBoard, or .gameObject
			// throws here.
			int Area = u % 9;
			int Area2 = u / 9;

			string strTacticsArr = "img_Space" + Area.ToString() + Area2.ToString() + "/u" + u.ToString();

			_objTacticsArr[u] = _TacticsBoard.transform.FindChild(strTacticsArr).gameObject;
			_img_TacticsArr_Outline[u] = _objTacticsArr[u].transform.FindChild("img_Outline").GetComponent<Image>();
			_img_TacticsArr_Face[u] = _objTacticsArr[u].transform.FindChild("img_Face").GetComponent<Image>();

		}

		// 보드판 유닛10부터 Veil
		for (int n = 0; n < _objTacticsArr.Length; n++)
		{
			// Hides slots 9 and 10. Only slots 0 to 8 are used by the board methods below.
			if(9 < (n+1))
			{
				_objTacticsArr[n].SetActive(false);
			}
		}

		_btn[btn_Tactics1] = _LabyrinthMenuUI.transform.FindChild("btn_Tactics1").GetComponent<Button>();
		_btn[btn_Tactics2] = _LabyrinthMenuUI.transform.FindChild("btn_Tactics2").GetComponent<Button>();
		_btn[btn_TacticsMgr] = _LabyrinthMenuUI.transform.FindChild("btn_TacticsMgr").GetComponent<Button>();
		_btn[btn_BattleStart] = _LabyrinthMenuUI.transform.FindChild("btn_BattleStart").GetComponent<Button>();
		_btn[btn_Repeat] = _LabyrinthMenuUI.transform.FindChild("btn_Repeat").GetComponent<Button>();


		// 라비린스 총 층수만큼
		for(int b = 0; b < ScGData.gData.nLabyrinthDataRow; b++)
		{
			// Creates one floor entry per data row, so the floor arrays all hold nLabyrinthDataRow
			// entries.
			_objLabyrinthList[b] = (GameObject)GameObject.Instantiate(_pfLabyrinthFloor);									// 인스턴스

			// 라비린스 Contents 하위 오브젝트 추가
			_objLabyrinthList[b].transform.SetParent(_LabyrinthContents.transform);
			// SetParent keeps the world transform by default, so scale and position are reset to
			// local values afterwards.
			_objLabyrinthList[b].transform.localScale = Vector3.one;
			_objLabyrinthList[b].transform.localPosition = Vector3.zero;
			_objLabyrinthList[b].name = "Floor" + b;
			_objLabyrinthList[b].SetActive(true);
			
			_objImgBoss[b] = _objLabyrinthList[b].transform.FindChild("img_Boss").gameObject;								// 오브젝트 찾기
			_objImgSelect[b] = _objLabyrinthList[b].transform.FindChild("img_Select").gameObject;							// 오브젝트 찾기
			_objImgSuccess[b] = _objLabyrinthList[b].transform.FindChild("img_Clear").gameObject;							// 오브젝트 찾기
			_objImgVeil[b] = _objLabyrinthList[b].transform.FindChild("img_Veil").gameObject;								// 오브젝트 찾기
			
			// Labyrinth 보상 Sprite
			_imgReward[b] = _objLabyrinthList[b].transform.FindChild("img_Reward").GetComponent<Image>();					// 컴포넌트 찾기
			
			// Floor 숫자
			for(int c = 0; c < 3; c++)
			{
				_imgFloorNum[b,c] = _objLabyrinthList[b].transform.FindChild("img_FloorNum" + c).GetComponent<Image>();		// 컴포넌트 찾기
			}
			
			// 라비린스 보상 수량
			_txAmount[b] = _objLabyrinthList[b].transform.FindChild("tx_Amount").GetComponent<Text>();						// 컴포넌트 찾기
			
			// 선택 버튼
			_btnList[b] = _objLabyrinthList[b].transform.FindChild("btn_List").GetComponent<Button>();						// 컴포넌트 찾기
			// Copies b so that each listener captures its own floor index. The for-loop variable
			// is shared by all iterations, so capturing b would give every button the final value.
			int k = b;																										// k = 0 ~ 49
			_btnList[k].onClick.AddListener( 																				// 버튼 이벤트 리스너 추가
			                            delegate() { EventLabyrinthList(k); } 												// EventLabyrinthList(0) ~ EventLabyrinthList(49)
			                            );

		}


		// 팀1 버튼 이벤트 리스너 추가
		_btn[btn_Tactics1].onClick.AddListener( 
		                            delegate() { EventLabyrinthMenu( btn_Tactics1); }
		                            );

		// 팀2 버튼 이벤트 리스너 추가
		_btn[btn_Tactics2].onClick.AddListener( 
		                            delegate() { EventLabyrinthMenu( btn_Tactics2); } 
		                            );

		// 팀관리 버튼 이벤트 리스너 추가
		_btn[btn_TacticsMgr].onClick.AddListener( 
		                            delegate() { EventLabyrinthMenu( btn_TacticsMgr); } 
		                            );

		// 출정 버튼 이벤트 리스너 추가
		_btn[btn_BattleStart].onClick.AddListener( 
		                            delegate() { EventLabyrinthMenu( btn_BattleStart); } 
		                            );

		// 반복 버튼 이벤트 리스너 추가
		_btn[btn_Repeat].onClick.AddListener( 
		                            delegate() { EventLabyrinthMenu( btn_Repeat); } 
		                            );

	}

	// Labyrinth메뉴에서 사용
	public void SetLabyrinthMenu()
	{
		// 서버 중복 호출 방지
		if(_isSetLabyrinthList == true)
			return;

		// The flag is set before any work, so later calls return at once.
		// SetIsSetLabyrinthList(false) must be called first to rebuild the list.
		_isSetLabyrinthList = true;

		// 라비린스 팀 가져오기
		_nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[(int)eSaveData.SaveData_MenuTrans, (int)eLabyrinth_Tactics.value];
		// Tactics정보 셋팅(Image)
		SetTacticsArr();
		// Info 텍스트
		_tx_Info.text = ScLoadLanguage.gLoadLanguage.getString("tx_Labyrinth_info");
		// Labyrinth 리스트 셋팅
		SetLabyrinthList();

	}

	// Labyrinth List Image 셋팅
	public void SetLabyrinthList()
	{
		// -- //
		string strAmount;
		// 라비린스 층수만큼 인스턴스한 오브젝트 셋팅
		for(int n = 0; n < ScGData.gData.nLabyrinthDataRow; n++)
		{

			// 라비린스 위쪽 층수 정보 셋팅
			SetFloorNumImg(_objLabyrinthList[n],n);
			
			// 보스 셋팅
			if(ScGData.gData.nLabyrinthIsBoss[n] > 0)
				_objImgBoss[n].SetActive(true);
			
			// 라비린스 층수보다 nLabyrinth_num 값이 크면 = 클리어했다는 의미
			if(n < ScUserData.gUserData.nLabyrinth_num)
			{
				// Cleared floors (n below nLabyrinth_num) show the repeat reward. All other floors
				// show the first-clear reward.
				_objImgSuccess[n].SetActive(true);
				
				// 클리어한 라비린스 오브젝트는 반복 보상 (rewardArrNum = GData 테이블과 Image 매칭)
				_imgReward[n].sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ ScGData.gData.GetRewardArrNum(ScGData.gData.nLabyrinthRepeatRewardID[n]) ]];
				
				// Numeric rewards show the amount with group separators, e.g. 12500 becomes
				// "12,500", depending on culture. Other rewards show the reward name instead.
				if( ScGData.gData.nLabyrinthRepeatRewardID[n] < 12000 ) 															// 12000미만이면 골드,젬,지혜,전사
					strAmount = ScGData.gData.nLabyrinthRepeatRewardAmount[n].ToString("N0");
				else 																											// 나머지는 아이템
					strAmount = ScGData.gData.strRewardName[ScGData.gData.GetRewardArrNum(ScGData.gData.nLabyrinthRepeatRewardID[n])];
			}
			else
			{
				_imgReward[n].sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ ScGData.gData.GetRewardArrNum(ScGData.gData.nLabyrinthFirstRewardID[n]) ]];
				
				if( ScGData.gData.nLabyrinthFirstRewardID[n] < 12000 ) 															// 12000미만이면 골드,젬,지혜,전사
					strAmount = ScGData.gData.nLabyrinthFirstRewardAmount[n].ToString("N0");
				else 																											// 나머지는 아이템
					strAmount = ScGData.gData.strRewardName[ScGData.gData.GetRewardArrNum(ScGData.gData.nLabyrinthFirstRewardID[n])];
			}
			
			_txAmount[n].text = strAmount;
			
			
			// Veil True / False
			if(n <= ScUserData.gUserData.nLabyrinth_num)
			{
				_objImgVeil[n].SetActive(false);
				_btnList[n].interactable = true;
			}
			
			// Select True / False
			_objImgSelect[n].SetActive(false);
		}
		
		// nLabyrinth_num 값과 LabyrinthDataRow가 같으면 iNum = 49값(층수는 이전 유저와 같게 하기 위함)
		if(ScUserData.gUserData.nLabyrinth_num == ScGData.gData.nLabyrinthDataRow)
		{
			// When every floor is cleared, nLabyrinth_num equals the row count and is one past the
			// last index. For example, with 50 rows it selects index 49.
			_nSelectFloor = ScUserData.gUserData.nLabyrinth_num - 1;
		}
		// 아니면 = nLabyrinth_num 값과 같음.
		else
		{
			_nSelectFloor = ScUserData.gUserData.nLabyrinth_num;
		}
		
		_objImgSelect[_nSelectFloor].SetActive(true);
		
		// Contents 포지션 위치 설정
		// Contents Y 포지션 값에 마이너스값을 선택한 라비린스 오브젝트 Y Position 값을 넣으면 스크롤이 해당 아이템으로 이동
		_LabyrinthContents.transform.localPosition = new Vector2(_LabyrinthContents.transform.localPosition.x, _objLabyrinthList[ _nSelectFloor ].transform.localPosition.y * -1);
	}

	// Tactics 초기 셋팅
	public void SetTacticsArr()
	{

		// 유닛덱 UI 셋팅
		SetTacticsArrImg();

		// 유닛 프리팹 셋팅
		SetTacticsArrObj();

		// 팀 버튼 셋팅
		SetTacticsButtonUI ();
	}

	// 유닛덱 UI 셋팅
	public void SetTacticsArrImg()
	{

		// Slot names have the form "NNseq" followed by a unit seq, e.g. "03seq0000000000". The
		// empty check below reads the 10 characters after "seq", so the prefix must stay exactly 5
		// characters. nDeployImgNum uses a stride of 11 per team.
		int u = 0;


		// 유닛덱 리스트 초기화
		for (u = 0; u < 9; u++) 
		{
			// 유닛 번호 초기화
			_objTacticsArr[u].name = u.ToString("00") + "seq0000000000";
		}



		// 전체 유닛수를 검색하여 유닛덱 배치
		for (u = 0; u < ScUserData.gUserData.nNowAllUnitNum; u++) 
		{
			// 유닛덱 전체 배치도 확인
			for (int UnitArr = 0; UnitArr < 9; UnitArr++) 
			{
				// 유닛덱에 배치되어있는 유닛 확인 (유닛 UI 표시)
				if(ScUserData.gUserData.nTeamOrder[_nTacticsNum,u] == UnitArr)
				{
					// 유닛표시 이미지 셋팅
					ScUserData.gUserData.nDeployImgNum[(_nTacticsNum*11)+UnitArr] = ScUserData.gUserData.nImgNum[u];			// 저장한 유닛 일련번호대로 육각형 안에
					// The sprite key is "UnitFaceS" plus the unit's image number, and it must
					// exist in sp_UI.
					_img_TacticsArr_Face[UnitArr].sprite = ScGData.gData.sp_UI["UnitFaceS" + ScUserData.gUserData.nImgNum[u]];				// 프리팹 UnitImg 표시
					
					// 유닛덱 외곽선 표시
					_img_TacticsArr_Outline[UnitArr].sprite = ScUnitMenu.gUnitMenu.sp_OutLine_Tactics[UnitArr];

					// UI 알파 값을 1
					_img_TacticsArr_Face[UnitArr].color = Color.white;
					
					// 배치되어있는 유닛을 수정(seq0000000000 숫자변경)
					_objTacticsArr[UnitArr].name = UnitArr.ToString("00") + "seq" + ScUserData.gUserData.nUnitSeq[u];
				}
			}
		}
		
		// 빈 칸의 텍스쳐 알파값 조절
		for (u = 0; u < 9; u++) 
		{
			// 비어있으면
			if(_objTacticsArr[u].name.Substring(5,10) == "0000000000")
			{
				// 알파값 0
				_img_TacticsArr_Face[u].color = new Color(1,1,1,0);
				// The outline is hidden along with the face, so empty slots show nothing.
				_img_TacticsArr_Outline[u].color = new Color(1,1,1,0);
			}
			// 유닛이 있으면
			else
			{
				// 알파값 1
				_img_TacticsArr_Face[u].color = Color.white;
				_img_TacticsArr_Outline[u].color = Color.white;
			}
		}
		
	}

	// 유닛덱 프리팹 셋팅 (Start,Exit,Units)
	public void SetTacticsArrObj()
	{

		// LabyrinthMenu_UI 하위에 각각 배치된 오브젝트는 보드에 미리 셋팅
		
		int array = 0;
		string name = string.Empty;
		
		// 전쳬 스테이지 유닛+start,exit
		for (array = 0; array < 9; array++) 
		{
			// Joins X and Z into a board cell name, e.g. X=3 and Z=5 give "35", which is used as
			// "img_Space35".
			name = ScUserData.gUserData.nTacticsX[_nTacticsNum,array] + "" + ScUserData.gUserData.nTacticsZ[_nTacticsNum,array];

			if(name == "88") continue;								// 88은 Exit임으로 그냥 넘어감
			
			// The same 9 objects are re-parented on every team switch, so each one moves to the
			// cell saved for the current team.
			_objTacticsArr[array].transform.SetParent(_TacticsBoard.transform.FindChild("img_Space" + name).transform);			// 유닛덱 배열 하위에 Start, Exit, Units 프리팹을 배열 
			_objTacticsArr[array].transform.localPosition = new UnityEngine.Vector3(0,0,-1f);										// LocalPosition - 위치값
   
		}

	}

	// 유닛 1,2 버튼 셋팅
	public void SetTacticsButtonUI()
	{
		// -- //
		
		// 모두 false로 변경
		_objBtnTacticsSelect[(int)eLabyrinth_Tactics.one].SetActive(false);
		// Both highlights are turned off first so that exactly one stays on. _nTacticsNum indexes
		// this two-element array directly, so it must be eLabyrinth_Tactics.one or .two.
		_objBtnTacticsSelect[(int)eLabyrinth_Tactics.two].SetActive(false);
		
		// 선택한 팀의 버튼 active 시킴
		_objBtnTacticsSelect[_nTacticsNum].SetActive(true);
	}

	// 라비린스 숫자 이미지
	public void SetFloorNumImg(GameObject obj, int n)
	{
		// 라비린스 오브젝트와 정수형
		// 정수형 3자리
		int hundreds;
		int tens;
		int units;
		
		// 현재 라비린스 순서 초기값
		int iNum = 0;
		// Floor numbers are 1-based. n=0 shows "1" in slot 2 only; n=11 shows "1" and "2" in slots
		// 1 and 2; 100 and above uses all three slots.
		iNum = n+1;
		
		// 10보다 작음
		if( iNum < 10 )
		{
			// 현재 라비린스 순서 값
			iNum = n+1;
			
			// floorNum에 001,002같은 층 번호 이미지 교체
			_imgFloorNum[n,2].sprite = _spFloorNum[iNum];
			_imgFloorNum[n,2].gameObject.SetActive(true);
		}
		// 100보다 작음
		else if (iNum < 100)
		{
			// 한자리 수 = 10을 나눈 값의 소수점 값
			tens = int.Parse(iNum.ToString().Substring(0,1)); 
			// 각 자리수에 맞는 텍스쳐 변경
			_imgFloorNum[n,1].sprite = _spFloorNum[tens];
			
			// 한자리 수 = 10을 나눈 나머지(10의 자리 값)
			units = int.Parse(iNum.ToString().Substring(1,1)); 
			// 각 자리수에 맞는 텍스쳐 변경
			_imgFloorNum[n,2].sprite = _spFloorNum[units];
			
			// 이미지 Enable
			_imgFloorNum[n,1].gameObject.SetActive(true);
			_imgFloorNum[n,2].gameObject.SetActive(true);
		}
		// 나머지
		else
		{	
			// 백의 자리 값
			hundreds = int.Parse(iNum.ToString().Substring(0,1));
			// 각 자리수에 맞는 텍스쳐 변경
			_imgFloorNum[n,0].sprite = _spFloorNum[hundreds];
			
			// 십의 자리 값
			tens = int.Parse(iNum.ToString().Substring(1,1)); 
			// 각 자리수에 맞는 텍스쳐 변경
			_imgFloorNum[n,1].sprite = _spFloorNum[tens];
			
			// 일의 자리 값
			units = int.Parse(iNum.ToString().Substring(2,1)); 
			// 각 자리수에 맞는 텍스쳐 변경
			_imgFloorNum[n,2].sprite = _spFloorNum[units];
			
			// 이미지 Enable
			_imgFloorNum[n,0].gameObject.SetActive(true);
			_imgFloorNum[n,1].gameObject.SetActive(true);
			_imgFloorNum[n,2].gameObject.SetActive(true);
		}


	}

	// 버튼 이벤트
	public void EventLabyrinthMenu(int n)
	{	// 버튼 사운드 재생
		ScSound.guSound.PlayButtonSound();

		// Case 4 sets the team and floor before starting the scene load. The later assignments in
		// the same call still run before the async load finishes. Case 5 rejects the floor equal
		// to nLabyrinth_num, which is the next uncleared floor.
		switch(n)
		{
			// Tactics1
		case 0:
			// 팀 1 변수에 설정
			_nTacticsNum = (int)eLabyrinth_Tactics.one;
			SetTacticsArr();
			// This only changes the in-memory save value that SetLabyrinthMenu reads back. It is
			// written out only when case 4 calls SetWrite.
			ScClientSaveData.gSaveData.nClientSaveData[(int)eSaveData.SaveData_MenuTrans, (int)eLabyrinth_Tactics.value] = (int)eLabyrinth_Tactics.one;
			break;
			
			// Tactics2
		case 1:
			// 팀 2 변수에 설정
			_nTacticsNum = (int)eLabyrinth_Tactics.two;
			SetTacticsArr();
			ScClientSaveData.gSaveData.nClientSaveData[(int)eSaveData.SaveData_MenuTrans, (int)eLabyrinth_Tactics.value] = (int)eLabyrinth_Tactics.two;
			break;
			
			// Tactics Manager
		case 3:

			// 라비린스 메뉴 활성화 상태 저장
			_isSetLabyrinthMenu = true;

			// 팀 번호 전역 변수에 설정
			ScUnitMenu.gUnitMenu.nTacticsNum = _nTacticsNum;

			// 유닛메뉴로 이동
			ScGData.gData.MenuDepth.Add ((int)MainMenu_State.Unit);
			// 메인메뉴에서 MenuDepth에 추가된 메뉴 오픈
			ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ ScGData.gData.MenuDepth.Count-1 ] );
			// 탑메뉴에서 MenuDepth에 추가된 메뉴 오픈
			ScTopMenu.gTopMenu.SetTopMenu( ScGData.gData.MenuDepth[ ScGData.gData.MenuDepth.Count-1 ] );

			break;
			
			// 출정
		case 4:
			
			// 출전
			if(CheckBattleStart() == false) break;
			
			// Labyrinth에서 선택한 팀
			ScBattleSelect.gBattleSelect.nTacticsNum = _nTacticsNum;
			// 라비린스에서 선택한 라비린스 번호
			ScUserData.gUserData.nClickMapNum = _nSelectFloor;
			
			// 어느 씬으로 이동할지 세팅
			ScGData.gData.strChangeScenesName = "SnBattle";
			// (로딩 Text Clear, 로딩이미지 변경 및 텍스트 Language.CSV에서 가져오기 위함) 사용하지 않는 Scene을 비운 다음 SnBattle을 로드함
			AsyncOperation async = Application.LoadLevelAsync ("SnEmptyLoading");
			// 코루틴으로 로딩형식으로 로드 호출
			ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5f,"SnBattle",async));
			// 라비린스 전투
			ScGData.gData.nBattleType = 5;
			// 전투 팀 세이브
			ScClientSaveData.gSaveData.SetWrite();
			break;
			
			// 반복
		case 5:
			// 깃발 검사

			// 반복
			if(CheckBattleStart() == false){}
			// 현재 진행 중인 라비린스 층수와 리스트에서 선택한 층수가 같을 경우
			else if(_nSelectFloor == ScUserData.gUserData.nLabyrinth_num)
			{
				// 에러메세지
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CannotRepeatFloor"),0);
			}
			// 해당 라비린스 층 반복할건지 Confirm팝업
			else{
				// 라비린스 반복 Confirm팝업
				ScPopUpMenu.gPopUpMenu.SetConfirmPopUp((int)ConfirmPopUp_Menu.Labyrinth_Repeat, ScUserData.gUserData.nGoldFlags);
			}

			break;

		}
	}

	// 라비린스 선택 이벤트
	public void EventLabyrinthList(int n)
	{	// 버튼 사운드 재생
		// n comes from the listener set up in Start, so it is always between 0 and
		// nLabyrinthDataRow - 1.
		ScSound.guSound.PlayButtonSound();
		// 선택된 라비린스 Set모두 false로 초기화
		for(int i = 0; i < ScGData.gData.nLabyrinthDataRow; i++)
		{
			_objImgSelect[i].SetActive(false);
		}
		// 현재 라비린스 번호 n으로 변경
		_nSelectFloor = n;
		// 해당 번호 라비린스를 선택 set true
		_objImgSelect[n].SetActive(true);
	}

	// 라비린스 출전 시 기병부대 / 소모품 확인용
	public bool CheckBattleStart()
	{
		// 라비린스 깃발 사용(1개)
		if(ScUserData.gUserData.nGoldFlags < 1)
		{
			// Checks run in order (flags, units, items), and only the first failure shows a popup.
			// No flag is deducted here.
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughFlag"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughFlag"), 0);
			return false;
		}

		// 캐릭 최대 수량
		if(ScUserData.gUserData.nNowAllUnitNum == ScGData.gData.nMaxUnit[ScUserData.gUserData.nUnitMax])
		{
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughCharInven"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughCharInven"), 0);
			return false;
		}
		
		// 아이템 최대 수량
		if(ScUserData.gUserData.nNowAllItemNum == ScGData.gData.nMaxItem[ScUserData.gUserData.nItemMax])
		{
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughItemInven"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughItemInven"), 0);
			return false;
		}

		return true;
	}


	public bool GetIsSetLabyrinthMenu()
	{
		return _isSetLabyrinthMenu;
	}

	public bool GetIsSetLabyrinthList()
	{
		return _isSetLabyrinthList;
	}

	public int GetLabyrinthTacticsNum()
	{
		return _nTacticsNum;
	}
	
	public int GetLabyrinthSelectFloor()
	{
		return _nSelectFloor;
	}


	/// <summary>
	/// Case 3 sets this to true before opening the unit menu. Other scripts read it through
	/// GetIsSetLabyrinthMenu.
	/// </summary>
	public void SetIsSetLabyrinthMenu(bool b)
	{
		_isSetLabyrinthMenu = b;
	}
	
	/// <summary>
	/// Passing false lets the next SetLabyrinthMenu call reload the team and rebuild the list.
	/// </summary>
	public void SetIsSetLabyrinthList(bool b)
	{
		_isSetLabyrinthList = b;
	}

}
