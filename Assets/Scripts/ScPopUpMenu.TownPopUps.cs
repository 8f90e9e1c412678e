/*
 * Drives the town scene's popups: each Set...PopUp method fills one panel's text, sprites and
 * layout and then opens it through SetPopUpUI, which plays the open effect, sets isPopUpOn and
 * decides whether the dark background shows. ProcTownPopUp is a step machine kept in
 * _nTownPopUpStep that shows notice, attendance, event banner and daily pack in turn, and each
 * call advances it at most one step, so it must be called repeatedly until isTownPopUpEnd is set.
 * Closing is paired with ExtraButtonAction, which runs the one-shot follow-up chosen by
 * nExtraAction. SetAttendancePopUpData and SetArenaRewardPopUpData build the row arrays that
 * SetAttendancePopUp and the arena tabs later read, so they must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 팝업 처리
/// </summary>
public partial class ScPopUpMenu : MonoBehaviour
{
    /// <summary>
    /// 팝업을 띄워준다
    /// </summary>
    public void SetPopUpUI(GameObject obj)
    {
        // The effect coroutine is started on the still-inactive object and the object is activated
        // right after; callers such as ProcTownPopUp rely on the panel being active as soon as
        // this returns.
        StartCoroutine(ScAnimation.gAnimation.AniPopUpEffect(obj));
        // isPopUpOn stays set here; it is cleared only through SetButtonBlock(false) in the code
        // shown.
        obj.SetActive(true);
        isPopUpOn = true;

        //배경을 어둡게 할지 정한다.
        if (nExtraAction == 2)
        {
            // A value of 2 means "open without the dark background"; it is turned into 3 so that
            // the later ExtraButtonAction call on close hides the direction arrow.
            BlackBG.SetActive(false);
            nExtraAction = 3;
        }
        else BlackBG.SetActive(true);
    }

    /// <summary>
    /// 버튼을 막아준다.
    /// </summary>
    public void SetButtonBlock(bool b)
    {
        //팝업이 켜져있어도 버튼을 막도록 한다.
        isPopUpOn = true;
        // Whatever b is, isPopUpOn is first forced to true; after the next line b true leaves it
        // true and b false leaves it false.
        ButtonBlock.SetActive(b);
        if (!b) isPopUpOn = false;
    }

    /// <summary>
    /// 팝업메뉴 닫기 시 부가액션
    /// </summary>
    public void ExtraButtonAction()
    {
        // nExtraAction is a one-shot code set before a popup opens: 1 reopens the previous menu, 3
        // hides the arrow and may advance the tutorial, any other value only gets reset.
        if (nExtraAction == 0) return;
        switch (nExtraAction)
        {
            case 1: //뒤로가기
                // The last entry of MenuDepth is the menu to return to, so the list must not be
                // empty when code 1 is used.
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            case 3: //방향표 끄기
                ScDirection.gDirection.Direction.SetActive(false);
                // Tutorial advancing is only tried while nTutorial is below 3, the same threshold
                // ProcTownPopUp and CheckReviewPopUp use to treat the tutorial as unfinished.
                if (ScUserData.gUserData.nTutorial < 3)
                {
                    //튜토리얼 - 장비뽑기 UI 닫으면 다음 튜토리얼로
                    if (ScTutorial.gTutorial.GetTutorialStep() == 49)
                    {
                        // Only steps 49 and 76 advance on close; any other step leaves the
                        // tutorial where it is.
                        ScTutorial.gTutorial.NextTutorialStep();
                    }
                    else if (ScTutorial.gTutorial.GetTutorialStep() == 76)
                    {
                        ScTutorial.gTutorial.NextTutorialStep();
                    }
                }
                break;
        }
        // Reset after every handled action so the same follow-up does not run again on the next
        // close.
        nExtraAction = 0;
    }

    /// <summary>
    /// Example trace with no attendance reward and the tutorial unfinished: step 0 opens the
    /// notice, step 1 waits until it is closed, step 2 jumps to 4 because nAttendanceReward is 0,
    /// step 4 jumps to 8 because nTutorial is below 3, and step 8 ends the sequence.
    /// </summary>
    public void ProcTownPopUp()
    {
        //로딩창 있을 시 false
        if (ScGameLoading.gGameLoading.objLoadingUI.activeInHierarchy) return;
        //모두 본 경우 false
        if (isTownPopUpEnd) return;

        switch (_nTownPopUpStep)
        {
            //----------Notice----------
            case 0:
                // SetNoticePopUp activates NoticePopUp synchronously, so the check in step 1 does
                // not pass until the player closes it.
                SetNoticePopUp();
                _nTownPopUpStep++;
                break;
            case 1:
                if (!NoticePopUp.activeInHierarchy) _nTownPopUpStep++;
                break;
            //----------Attendance----------
            case 2:
                // nAttendanceReward 0 skips the attendance popup and its wait step; any other
                // value shows it.
                if (ScGData.gData.nAttendanceReward == 0)
                {
                    _nTownPopUpStep = 4;
                }
                else
                {
                    // StartCoroutine runs SetAttendancePopUp up to its first yield at once, which
                    // is after SetPopUpUI, so AttendancePopUp is already active when step 3 checks
                    // it.
                    StartCoroutine(SetAttendancePopUp());
                    _nTownPopUpStep++;
                }
                break;
            case 3:
                if (!AttendancePopUp.activeInHierarchy) _nTownPopUpStep++;
                break;
            //----------NEW----------
            case 4:
                //튜토리얼 중이라면 넘어간다
                if (ScUserData.gUserData.nTutorial < 3)
                {
                    // During the tutorial both the event banner and the daily pack steps are
                    // skipped by jumping straight to the end step.
                    _nTownPopUpStep = 8;
                }
                //이미 오늘 본 경우 넘어간다.
                else if (System.DateTime.Today.Day == ScClientSaveData.gSaveData.nClientSaveData[2, 12])
                {
                    // Slot [2,12] is compared with today's day of month; equality skips the banner
                    // and goes to the daily pack step.
                    _nTownPopUpStep = 6;
                }
                else
                {
                    StartCoroutine(SetEventBannerPopUp());
                    _nTownPopUpStep++;
                }
                break;
            case 5:
                // The banner coroutine waits for an asset load before opening the popup, so
                // without this flag the still-inactive popup would look closed and the step would
                // pass at once.
                if (!isSetEventBanner) return;
                if (!EventBanner_PopUp.activeInHierarchy) _nTownPopUpStep++;
                break;
            //----------DAILY----------
            case 6:
                //일일팩
                if ((Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) || System.DateTime.Today.Day == ScClientSaveData.gSaveData.nClientSaveData[2, 22] || ScUserData.gUserData.nPayingUser > 0)
                {
                    // The daily pack page is skipped off Android and iOS, when slot [2,22] already
                    // holds today's day of month, or when nPayingUser is above 0.
                    _nTownPopUpStep = 8;
                }
                else
                {
                    ScWebView.gScWebview.StartWebView(transform.FindChild("PopUpMenu UI"), ScGData.gData.strFirstPayEventURL, false, string.Empty, string.Empty);
                    // Storing today's day of month and writing the save data right away is what
                    // makes the condition above skip this page for the rest of the day.
                    ScClientSaveData.gSaveData.nClientSaveData[2, 22] = System.DateTime.Today.Day;
                    ScClientSaveData.gSaveData.SetWrite();
                    _nTownPopUpStep++;
                }
                break;
            case 7:
                // The step waits until the web view reports null, which is treated as the page
                // having been closed.
                if (ScWebView.gScWebview.GetWebview() == null)
                    _nTownPopUpStep++;
                break;
            case 8:
                isTownPopUpEnd = true;
                // -1 matches no case, and isTownPopUpEnd also makes later calls return early, so
                // the sequence does not restart on its own.
                _nTownPopUpStep = -1;
                break;
        }
    }

    //Review PopUp//
    /// <summary>
    /// 리뷰팝업 코루틴
    /// </summary>
    public IEnumerator SetReviewPopUp()
    {
        //조건 미달시 건너 띈다
        if (CheckReviewPopUp()==false) yield break;
        //로딩창 있을 시 대기
        while (ScGameLoading.gGameLoading.objLoadingUI.activeInHierarchy) yield return null;        
        //8스테이지마다 리뷰팝업이 한번씩 출력된다(ex. 스테이지8을 깼을 때 1번, 스테이지 16을 깼을 때 1번...)
        SetConfirmPopUp(30, ScUserData.gUserData.nStageNum / 8);
    }
    /// <summary>
    /// 리뷰팝업 출력조건 체크 - 리뷰유저(0이 아니면 리뷰유저), 스테이지1~24, 리뷰팝업 출력 구간(8의배수), 리뷰팝업 출력횟수
    /// </summary>
    public bool CheckReviewPopUp()
    {
        // All conditions must hold: tutorial finished, nReviewNum below 1, stage between 1 and 24
        // and a multiple of 8, and slot [2,21] lower than stage/8. Example: at stage 16, 16/8 = 2,
        // so the popup is allowed only while slot [2,21] is 0 or 1; stage 0 is excluded explicitly
        // because 0 % 8 is also 0.
        if
            (
            ScUserData.gUserData.nTutorial >= 3
            && ScUserData.gUserData.nReviewNum < 1
            && ScUserData.gUserData.nStageNum <= 24
            && ScUserData.gUserData.nStageNum != 0
            && ScUserData.gUserData.nStageNum % 8 == 0
            && ScClientSaveData.gSaveData.nClientSaveData[2, 21] < ScUserData.gUserData.nStageNum / 8
            )
        {
            // Only stages 8, 16 and 24 can pass, giving the values 1, 2 and 3 passed on to
            // SetConfirmPopUp.
            return true;
        }
        return false;
    }


    //CoolingOff PopUp//
    /// <summary>
    /// 프로그램 종료시 팝업을 띄워준다.
    /// </summary>
    public void SetCoolingOffPopUp()
    {
        // The text is set first because preferredHeight is computed from the current string.
        txCoolingOff.text = ScLoadLanguage.gLoadLanguage.getString("tx_CoolingOffDetail");
        float fHeight = txCoolingOff.preferredHeight;
        // The grid cell height and the text rect are both set to the text's preferred height so
        // the scrolling content is exactly as tall as the localized detail text.
        CoolingOffContent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(CoolingOffContent.GetComponent<GridLayoutGroup>().cellSize.x, fHeight);
        txCoolingOff.GetComponent<RectTransform>().sizeDelta = new Vector2(txCoolingOff.GetComponent<RectTransform>().sizeDelta.x, fHeight);
        SetPopUpUI(CoolingOff_PopUp);
    }
    //EventBanner PopUp//
    /// <summary>
    /// 배너를 설정해주는 코루틴
    /// </summary>
    public IEnumerator SetEventBannerPopUp()
    {
        // Cleared at the start so ProcTownPopUp step 5 keeps waiting until the banners are
        // assigned and the popup is opened.
        isSetEventBanner = false;

        // BannerLoad runs as its own coroutine; this one polls every frame until pfBanner[0] is
        // filled, and would keep waiting if it never is.
        StartCoroutine(ScLoadAsset.gAsset.BannerLoad(0));
        while (ScLoadAsset.gAsset.pfBanner[0] == null) yield return null;

        // Three banner slots are handled, matched by index to the children img0, img1 and img2 of
        // the loaded banner prefab.
        for (var i = 0; i < 3; i++)
        {
            // A slot whose URL is the string "0" is skipped, so its _strEvent entry and its image
            // keep whatever they held before.
            if (ScGData.gData.strEventBannerURL[i] != "0")
            {
                _strEvent[i] = ScGData.gData.strEventBannerURL[i];
                _imgEventBanner[i].sprite = ScLoadAsset.gAsset.pfBanner[0].transform.FindChild("img" + i).GetComponent<Image>().sprite;
            }
        }

        // Set before SetPopUpUI; SetPopUpUI activates the popup in the same frame, so step 5 never
        // sees the flag set with the popup still inactive.
        isSetEventBanner = true;
        SetPopUpUI(EventBanner_PopUp);
    }

    //Notice PopUp//
    /// <summary>
    /// 공지팝업 세팅
    /// </summary>
    public void SetNoticePopUp()
    {
        // Same sizing pattern as the cooling-off popup: text first, then cell and rect heights
        // from preferredHeight.
        txNotice.text = ScGData.gData.strNotice;
        
        // preferredHeight must be read after the text assignment above, otherwise the layout would
        // size for the previous notice.
        float fHeight = txNotice.preferredHeight;
        NoticeContent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(NoticeContent.GetComponent<GridLayoutGroup>().cellSize.x, fHeight);
        txNotice.GetComponent<RectTransform>().sizeDelta = new Vector2(txNotice.GetComponent<RectTransform>().sizeDelta.x, fHeight);
        SetPopUpUI(NoticePopUp);
    }

    //Language PopUp//
    /// <summary>
    /// 언어변경 팝업 세팅
    /// </summary>
    public void SetLanguagePopUp()
    {
        // Buttons 0 to 3 are labelled in a fixed order, and that order is the one the saved index
        // below selects from.
        btnLanguage[0].gameObject.transform.FindChild("tx_Name").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("Korean");
        btnLanguage[1].gameObject.transform.FindChild("tx_Name").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("English");
        btnLanguage[2].gameObject.transform.FindChild("tx_Name").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("Chinese");
        btnLanguage[3].gameObject.transform.FindChild("tx_Name").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("Japanese");
        // Slot [2,13] holds the current language's button index and must be 0 to 3; only the
        // selected mark is switched on here.
        btnLanguage[ScClientSaveData.gSaveData.nClientSaveData[2,13]].gameObject.transform.FindChild("img_Select").gameObject.SetActive(true);

        SetPopUpUI(Language_PopUp);
    }

    //Advertisement PopUp//
    /// <summary>
    /// 팝업을 출력한다
    /// </summary>
    public void SetAdvertisementPopUp()
    {
        // No extra setup; the panel opens with the shared open effect and dark background.
        SetPopUpUI(AdvertisementPopUp);
    }

    //Attendance
    /// <summary>
    /// 출석보상 팝업 세팅 
    /// </summary>
    public IEnumerator SetAttendancePopUp()
    {
        // ii is shared by the marking loop and the frame-wait loop below.
        int ii = 0;
        // nAttendanceNum counts attended days, so day index nAttendanceNum - 1 is the newest one.
        var nTemp = ScUserData.gUserData.nAttendanceNum;

        // With a pending reward (value 1) the newest day is left unmarked so it can be stamped
        // with an animation, and btn[41] stays disabled until that finishes.
        if (ScGData.gData.nAttendanceReward == 1)
        {
            // Example: nAttendanceNum 5 with a pending reward gives nTemp 4, so marks 0 to 3 show
            // at once and day index 4 is animated later.
            nTemp--;
            btn[41].interactable = false;
        }
        // The loop stops when ii reaches nTemp; if nTemp is 28 or more, all 28 marks are turned
        // on.
        for (ii = 0; ii < 28; ii++)
        {
            if (ii == nTemp)
                break;

            _AttendanceMark[ii].SetActive(true);
        }

        // Reward and message texts stay hidden until the stamp animation is done and they are
        // filled in.
        AttendancePopUp.transform.FindChild("tx_Reward").GetComponent<Text>().gameObject.SetActive(false);
        AttendancePopUp.transform.FindChild("tx_Attendance_Message").GetComponent<Text>().gameObject.SetActive(false);

        SetPopUpUI(AttendancePopUp);

        // Waits 15 frames after opening so the stamp starts after the popup's own open effect has
        // had time to play.
        for (ii = 0; ii < 15; ii++)
        {
            yield return null;
        }

        if (ScGData.gData.nAttendanceReward == 1)
        {
            // Cleared before animating so the reward is shown once; a later call sees 0 and only
            // shows the static marks.
            ScGData.gData.nAttendanceReward = 0;

            // The stamp object is moved onto the newest day's row, which SetAttendancePopUpData
            // must already have created.
            _objAttendanceMark.transform.position = _AttendanceList[ScUserData.gUserData.nAttendanceNum - 1].transform.position;
            // Alpha is set to 0 keeping the colour, so the fade below can bring it from invisible
            // to fully visible over 10 frames.
            _objAttendanceMark.GetComponent<Image>().color = new Color(_objAttendanceMark.GetComponent<Image>().color.r, _objAttendanceMark.GetComponent<Image>().color.g, _objAttendanceMark.GetComponent<Image>().color.b, 0);
            _objAttendanceMark.SetActive(true);
            StartCoroutine(ScAnimation.gAnimation.AniAlphaAllImageFrame(_objAttendanceMark, 1f, 10));
            StartCoroutine(ScAnimation.gAnimation.ChageSprite(_objAttendanceMark.gameObject, 10, spAttendanceMark));
            // The fade and sprite change run in parallel, while this scale animation is awaited,
            // so the sound and texts follow only after the stamp finishes scaling.
            yield return StartCoroutine(ScAnimation.gAnimation.AniObjScaleAcceleration(_objAttendanceMark, 10f, 1f, -0.2f));
            ScSound.guSound.SoundPlay(7, 3);
            AttendancePopUp.transform.FindChild("tx_Reward").GetComponent<Text>().gameObject.SetActive(true);
            AttendancePopUp.transform.FindChild("tx_Attendance_Message").GetComponent<Text>().gameObject.SetActive(true);
            // Rewards with id below 12000 show their name plus the row text, which
            // SetAttendancePopUpData filled as "x" and the amount; higher ids show only the row
            // text, which there already holds the reward name.
            if (ScGData.gData.nAttendanceRewardID[ScUserData.gUserData.nAttendanceNum - 1] < 12000)
            {
                AttendancePopUp.transform.FindChild("tx_Reward").GetComponent<Text>().text =
                ScGData.gData.strRewardName[ScGData.gData.GetRewardArrNum(ScGData.gData.nAttendanceRewardID[ScUserData.gUserData.nAttendanceNum - 1])] + " " +
                    _txAttendanceContent[ScUserData.gUserData.nAttendanceNum - 1].text;
            }
            else
            {
                AttendancePopUp.transform.FindChild("tx_Reward").GetComponent<Text>().text = _txAttendanceContent[ScUserData.gUserData.nAttendanceNum - 1].text;
            }
            // Re-enabled only after the whole stamp sequence, so the button cannot be used
            // mid-animation.
            btn[41].interactable = true;
        }
    }

    //ETC
    //Option PopUp//
    /// <summary>
    /// 설정 팝업 세팅
    /// </summary>
    public void SetOptionPopUp()
    {
        // btn[20] is hidden when nNowScene is 2 and shown in every other scene.
        if (ScUserData.gUserData.nNowScene == 2)
            btn[20].gameObject.SetActive(false);
        else
            btn[20].gameObject.SetActive(true);

        // Tab 0 is applied first because SetOptionTab also hides Credit and Language_PopUp, so the
        // popup always opens on the settings tab.
        SetOptionTab(0);
        SetOptionPopUpUI();
        SetOptionInfoGroup();
        SetPopUpUI(OptionPopUp);
    }

    /// <summary>
    /// 정보탭 세팅
    /// </summary>
    public void SetOptionInfoGroup()
    {
        // The version line is built from two localized strings plus a fixed number suffix in the
        // code.
        OptionInfoGroup.transform.FindChild("GameVersion/tx_Ver").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("tx_GameVersion") + " : " + ScLoadLanguage.gLoadLanguage.getString("tx_GameVersionEng") + "." + "1.0.3";
    }
    /// <summary>
    /// 설정팝업 UI 탭 변경
    /// </summary>
    public void SetOptionTab(int n)
    {
        // Every panel is hidden and both tab sprites are reset before one tab is enabled; an n
        // other than 0 or 1 leaves all panels hidden and both tabs unselected.
        Credit.SetActive(false);
        Language_PopUp.SetActive(false);
        OptionSettingGroup.SetActive(false);
        OptionInfoGroup.SetActive(false);
        // Sprite names ending in 0 are the unselected look and names ending in 1 the selected
        // look.
        _imgOptionSetting.sprite = ScGData.gData.sp_UI["Btn_Option0"];
        _imgOptionInfo.sprite = ScGData.gData.sp_UI["Btn_Info0"];

        switch (n)
        {
            case 0:
                OptionSettingGroup.SetActive(true);
                _imgOptionSetting.sprite = ScGData.gData.sp_UI["Btn_Option1"];
                break;
            case 1:
                OptionInfoGroup.SetActive(true);
                _imgOptionInfo.sprite = ScGData.gData.sp_UI["Btn_Info1"];
                break;
        }
    }
    /// <summary>
    /// 설정팝업 UI 설정
    /// </summary>
    public void SetOptionPopUpUI()
    {
        // Each two-element array holds index 0 unselected and index 1 selected, matching the 0/1
        // suffix of the sprite names.
        var spOptionOn = new Sprite[2];
        var spOptionOff = new Sprite[2];
        var spHigh = new Sprite[2];
        var spMiddle = new Sprite[2];
        var spLow = new Sprite[2];
        spOptionOn[0] = ScGData.gData.sp_UI["Btn_On0"];
        spOptionOn[1] = ScGData.gData.sp_UI["Btn_On1"];
        spOptionOff[0] = ScGData.gData.sp_UI["Btn_Off0"];
        spOptionOff[1] = ScGData.gData.sp_UI["Btn_Off1"];
        spHigh[0] = ScGData.gData.sp_UI["Btn_High0"];
        spHigh[1] = ScGData.gData.sp_UI["Btn_High1"];
        spMiddle[0] = ScGData.gData.sp_UI["Btn_Middle0"];
        spMiddle[1] = ScGData.gData.sp_UI["Btn_Middle1"];
        spLow[0] = ScGData.gData.sp_UI["Btn_Low0"];
        spLow[1] = ScGData.gData.sp_UI["Btn_Low1"];
        
        // Every button is reset to unselected first, so exactly one of each pair is highlighted
        // after the checks below.
        _imgOptionPerformanceHigh.sprite = spHigh[0];
        _imgOptionPerformanceMiddle.sprite = spMiddle[0];
        _imgOptionPerformanceLow.sprite = spLow[0];
        _imgOptionBgmOn.sprite = spOptionOn[0];
        _imgOptionBgmOff.sprite = spOptionOff[0];
        _imgOptionEffOn.sprite = spOptionOn[0];
        _imgOptionEffOff.sprite = spOptionOff[0];
        _imgOptionVibrationOn.sprite = spOptionOn[0];
        _imgOptionVibrationOff.sprite = spOptionOff[0];
        _imgOptionPreventSleepOn.sprite = spOptionOn[0];
        _imgOptionPreventSleepOff.sprite = spOptionOff[0];
        _imgOptionPushAlarmOn.sprite = spOptionOn[0];
        _imgOptionPushAlarmOff.sprite = spOptionOff[0];


        // Slot [1,0] value 2 selects High, 1 selects Middle, and any other value falls through to
        // Low.
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 0] == 2)
            _imgOptionPerformanceHigh.sprite = spHigh[1];
        else if (ScClientSaveData.gSaveData.nClientSaveData[1, 0] == 1)
            _imgOptionPerformanceMiddle.sprite = spMiddle[1];
        else
            _imgOptionPerformanceLow.sprite = spLow[1];

        //BGM 설정
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 2] == 1)
            _imgOptionBgmOn.sprite = spOptionOn[1];
        else
            _imgOptionBgmOff.sprite = spOptionOff[1];
        //효과음 설정
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 3] == 1)
            _imgOptionEffOn.sprite = spOptionOn[1];
        else
            _imgOptionEffOff.sprite = spOptionOff[1];
        //진동 설정
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 4] == 1)
            _imgOptionVibrationOn.sprite = spOptionOn[1];
        else
            _imgOptionVibrationOff.sprite = spOptionOff[1];
        //화면 꺼짐 방지 설정
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 5] == 1)
            _imgOptionPreventSleepOn.sprite = spOptionOn[1];
        else
            _imgOptionPreventSleepOff.sprite = spOptionOff[1];
        //푸시알림 설정
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 6] == 1)
            _imgOptionPushAlarmOn.sprite = spOptionOn[1];
        else
            _imgOptionPushAlarmOff.sprite = spOptionOff[1];
    }
    
    //PopUp - DefMap//
    /// <summary>
    /// 수성방어맵 팝업 세팅
    /// </summary>
    public void SetDefMapPopUp()
    {
        // spTemp and strColor are declared outside the loop, so a buff type other than 1, 3 or 33
        // reuses the previous button's icon and colour, or the type 1 defaults on the first
        // button.
        Sprite spTemp = _spDefMapBuff[0];
        string strColor = "088de1";
        // The selection marker sits 1 unit left of and 4 units above the current map's button.
        _imgDefMapSelect.transform.localPosition = new Vector2(_imgDefMapButton[ScUserData.gUserData.nDefMap].transform.localPosition.x - 1, _imgDefMapButton[ScUserData.gUserData.nDefMap].transform.localPosition.y + 4);
        // Remembers the map selected when the popup opens.
        _nDefMapNow = ScUserData.gUserData.nDefMap;
        for (var i = 0; i < _imgDefMapButton.Length; i++)
        {            
            // Types 1, 3 and 33 each pick their own icon and hex colour for the percentage text.
            switch (ScGData.gData.nDefMapBuffType[i])
            {
                case 1: spTemp = _spDefMapBuff[0]; strColor = "088de1"; break;
                case 3: spTemp = _spDefMapBuff[1]; strColor = "ff2f19"; break;
                case 33: spTemp = _spDefMapBuff[2]; strColor = "40d85c"; break;
            }
            // Builds rich text, for example type 3 with rate 10 gives
            // "<color=#ff2f19>+10%</color>".
            _imgDefMapButton[i].transform.FindChild("tx_Buff").GetComponent<Text>().text = string.Format("<color=#" + strColor + ">{0}</color>", "+" + ScGData.gData.nDefMapBuffRate[i] + "%");
            // The text rect is resized to its preferred width and height so it matches the length
            // of the number.
            _imgDefMapButton[i].transform.FindChild("tx_Buff").GetComponent<RectTransform>().sizeDelta = new Vector2(_imgDefMapButton[i].transform.FindChild("tx_Buff").GetComponent<Text>().preferredWidth, _imgDefMapButton[i].transform.FindChild("tx_Buff").GetComponent<Text>().preferredHeight);
            _imgDefMapButton[i].transform.FindChild("tx_Buff/img_BuffType").GetComponent<Image>().sprite = spTemp;
        }
        SetPopUpUI(DefMapPopUp);
    }

    //PopUp - Arena reward//
    /// <summary>
    /// 아레나 Reward 팝업 세팅
    /// </summary>
    public void SetArenaRewardPopUp()
    {
        // The popup always opens on the attack list, with _nRewardListNow reset to 0 to match.
        _RewardAtt.SetActive(true);
        _RewardDef.SetActive(false);
        _RewardStreak.SetActive(false);
        _nRewardListNow = 0;

        SetPopUpUI(ArenaRewardPopUp);
    }
    /// <summary>
    /// 아레나 보상 데이터 세팅
    /// </summary>
    public void SetArenaRewardPopUpData()
    {
        // Arrays are created fresh on every call; the attack and defence lists have 10 rows and
        // the streak list 5.
        _RewardAttList = new GameObject[10];
        _RewardDefList = new GameObject[10];
        _RewardStreakList = new GameObject[5];

        for (int ii = 0; ii < 10; ii++)
        {
            _RewardAttList[ii] = _RewardAtt.transform.FindChild("List/Group/Reward" + ii).gameObject;
            // Only column 0 of the reward id and amount tables is read; the id is turned into an
            // array index, then into an image number that forms the sprite key "Reward" plus that
            // number.
            _RewardAttList[ii].transform.FindChild("img_Reward").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(ScGData.gData.nArenaRewardAttID[ii,0])]];
            // "N0" formats the amount with group separators and no decimals, for example 12000
            // becomes "12,000" in an invariant-like culture.
            _RewardAttList[ii].transform.FindChild("tx_Reward").GetComponent<Text>().text = ScGData.gData.nArenaRewardAttNum[ii, 0].ToString("N0");
            _RewardDefList[ii] = _RewardDef.transform.FindChild("List/Group/Reward" + ii).gameObject;
            _RewardDefList[ii].transform.FindChild("img_Reward").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(ScGData.gData.nArenaRewardDefID[ii, 0])]];
            _RewardDefList[ii].transform.FindChild("tx_Reward").GetComponent<Text>().text = ScGData.gData.nArenaRewardDefNum[ii, 0].ToString("N0");
            // Streak rewards share the loop but only the first 5 rows exist.
            if (ii < 5)
            {
                _RewardStreakList[ii] = _RewardStreak.transform.FindChild("List/Group/Reward" + ii).gameObject;
                _RewardStreakList[ii].transform.FindChild("img_Reward").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(ScGData.gData.nArenaRewardStreakID[ii, 0])]];
                _RewardStreakList[ii].transform.FindChild("tx_Reward").GetComponent<Text>().text = ScGData.gData.nArenaRewardStreakNum[ii, 0].ToString("N0");
            }
        }
    }
    //PopUp - Attendance
    /// <summary>
    /// 출첵 팝업 데이터 세팅
    /// </summary>
    public void SetAttendancePopUpData()
    {
        // All five arrays are rebuilt with 28 entries, one per day, and SetAttendancePopUp indexes
        // them by day, so this must run before it.
        _AttendanceList = new GameObject[28];
        _AttendanceMark = new GameObject[28];
        _imgAttendanceReward = new Image[28];
        _txAttendanceDay = new Text[28];
        _txAttendanceContent = new Text[28];
        string strValue;
        for (var ii = 0; ii < 28; ii++)
        {
            // Each row is a new prefab copy under Attendance/List; calling this again adds another
            // 28 rows beside the existing ones.
            _AttendanceList[ii] = Instantiate(_pfAttendance);
            _AttendanceList[ii].transform.SetParent(AttendancePopUp.transform.FindChild("Attendance/List"));
            // Scale and position are reset after SetParent, so the rows get a unit scale and zero
            // local position under the list.
            _AttendanceList[ii].transform.localScale = Vector3.one;
            _AttendanceList[ii].transform.localPosition = Vector3.zero;
            // Row ii is named "Day" plus ii but labelled ii + 1, so "Day0" shows "1".
            _AttendanceList[ii].name = "Day" + ii;
            _AttendanceList[ii].SetActive(true);
            _AttendanceMark[ii] = _AttendanceList[ii].transform.FindChild("img_AttendanceMark").gameObject;
            _imgAttendanceReward[ii] = _AttendanceList[ii].transform.FindChild("img_Reward").GetComponent<Image>();
            _txAttendanceDay[ii] = _AttendanceList[ii].transform.FindChild("tx_Day").GetComponent<Text>();
            _txAttendanceContent[ii] = _AttendanceList[ii].transform.FindChild("tx_Content").GetComponent<Text>();
            _imgAttendanceReward[ii].sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(ScGData.gData.nAttendanceRewardID[ii])]];
            _txAttendanceDay[ii].text = (ii + 1).ToString();

            // Ids below 12000 show an amount such as "x1,000"; other ids show the reward name
            // instead.
            if (ScGData.gData.nAttendanceRewardID[ii] < 12000)
                strValue = "x" + ScGData.gData.nAttendanceRewardAmount[ii].ToString("N0");
            else
                strValue = ScGData.gData.strRewardName[ScGData.gData.GetRewardArrNum(ScGData.gData.nAttendanceRewardID[ii])];

            _txAttendanceContent[ii].text = strValue;
        }
    }

    //POPUP_AGREEMENT//
    /// <summary>
    /// 보안서약 팝업 세팅
    /// </summary>
    public void SetAgreementPopUp(string str0, string str1)
    {
        // Exactly two texts are expected, in txAgreement[0] and txAgreement[1].
        txAgreement[0].text = str0;
        txAgreement[1].text = str1;

        // The content height accumulates, so after the loop it equals the sum of both texts'
        // preferred heights, while each text rect gets only its own height.
        float fHeight = 0;
        for (var i = 0; i < 2; i++)
        {
            fHeight += txAgreement[i].preferredHeight;
            // Written on each pass; only the value after the second pass remains.
            AgreementContent.GetComponent<RectTransform>().sizeDelta = new Vector2(AgreementContent.GetComponent<RectTransform>().sizeDelta.x, fHeight);
            // Unlike the other Set methods, this one does not call SetPopUpUI, so the caller opens
            // the popup.
            txAgreement[i].GetComponent<RectTransform>().sizeDelta = new Vector2(txAgreement[i].GetComponent<RectTransform>().sizeDelta.x, txAgreement[i].preferredHeight);
        }
    }

    /// <summary>
    /// 유니버셜 팝업, 메시지창 세팅(보상, 장비정보, 코치마크는 추가로진행)
    /// </summary>
    public void SetMessagePopUp(string sTitle, string Contents, int nType = POPUP_NONE)
    {
        // Old listeners are removed first so repeated calls do not stack callbacks on the shared
        // button; the lambda captures this call's nType.
        btn[0].onClick.RemoveAllListeners();
        btn[0].onClick.AddListener(() => EventPopupMenu(nType));
        _txBaseTitle.text = sTitle;
        _txBaseMessage.text = Contents;

        // Only btn[0] is shown; the confirm, reward, item info, tutorial and empty sections are
        // hidden so this acts as a plain message box.
        btn[0].gameObject.SetActive(true);
        _ConfirmButton.SetActive(false);
        _RewardItem.SetActive(false);
        _ItemInfo.SetActive(false);
        _TutorialButton.SetActive(false);
        _EmptyButton.SetActive(false);

        SetPopUpUI(BasePopUp);
    }

    //Unit Gacha PopUp//
    /// <summary>
    /// 유닛뽑기 결과 UI 세팅
    /// </summary>
    public void setUnitResultPopUp(int nUnitArrNum, int nPowerUp, int nMenu, string strResult)
    {
        // The ribbon and grade stars are shown while the result text and multi-draw result are
        // hidden; the result text is turned on again only for the menus handled below.
        UnitGachaPopUp.SetActive(true);
        objNameRibbon.SetActive(true);
        objGradeStar.SetActive(true);
        objResultText.SetActive(false);
        objMultiGachaResult.SetActive(false);
        // The star group's x is zeroed, then set to -36 times the grade once the stars exist.
        objGradeStar.transform.localPosition = new Vector3(0, objGradeStar.transform.localPosition.y, 0);
        StartCoroutine(ScAnimation.gAnimation.AniObjXScaleFrame(objNameRibbon, 0, 1, 6));

        // A power-up above 0 is appended, for example a unit named A with nPowerUp 2 shows "A +2";
        // both name texts get the same string.
        if (nPowerUp > 0)
        {
            objNameRibbon.transform.FindChild("tx_Name1").GetComponent<Text>().text = ScGData.gData.strUnitName[nUnitArrNum] + " +" + nPowerUp.ToString();
            objNameRibbon.transform.FindChild("tx_Name2").GetComponent<Text>().text = ScGData.gData.strUnitName[nUnitArrNum] + " +" + nPowerUp.ToString();
        }
        else
        {
            objNameRibbon.transform.FindChild("tx_Name1").GetComponent<Text>().text = ScGData.gData.strUnitName[nUnitArrNum];
            objNameRibbon.transform.FindChild("tx_Name2").GetComponent<Text>().text = ScGData.gData.strUnitName[nUnitArrNum];
        }
        ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScGData.gData.nGrade[nUnitArrNum], objGradeStar);
        // Example: grade 3 puts the stars at x = -108.
        objGradeStar.transform.localPosition = new Vector3(-36 * ScGData.gData.nGrade[nUnitArrNum], objGradeStar.transform.localPosition.y, 0);

        //타입 체크
        switch (nMenu)
        {
            // Menus 5, 6 and 8 share the result text animation; any other menu shows no result
            // text.
            case 5://유닛승급
            case 6://유닛진급
            case 8://펫 진화
                StartCoroutine(SetResultText(nMenu, strResult));
                break;
        }
    }

    /// <summary>
    /// Plays the success or failure result text for menus 5, 6 and 8; any strResult other than "ok"
    /// is treated as failure.
    /// </summary>
    public IEnumerator SetResultText(int nMenu, string strResult)
    {
        int ii = 0;
        // nValue is integer division, 10 / 4 = 2, so the four success pieces start at frames 2, 4,
        // 6 and 8 of an 11-frame loop from ii 0 to 10.
        const int mFrame = 10;
        const int nValue = mFrame / 4;
        const float fScale0 = 0.7f;
        const float fScale1 = 1.1f;
        var obj = new GameObject[4] {null, null, null, null};

        // Both result groups are hidden before SetResultTextSprite sets the sprites and the
        // matching group is shown.
        objResultTextSuccecss.SetActive(false);
        objResultTextFailure.SetActive(false);
        SetResultTextSprite(strResult, nMenu);
        objResultText.SetActive(true);

        if (strResult == "ok")//성공일 때 보여짐
        {
            for (var i = 0; i < 4; i++)
            {
                // All four pieces start hidden; only pieces 0 and 1 get a sprite, native size and
                // a menu-specific position from vUnitResultPos.
                obj[i] = objResultTextSuccecss.transform.FindChild("img_tx" + i).gameObject;
                obj[i].SetActive(false);
                if (i < 2)
                {
                    obj[i].GetComponent<Image>().sprite = spUnitResultText[i, 1];
                    obj[i].GetComponent<Image>().SetNativeSize();
                    switch (nMenu)
                    {
                        case 5://유닛 승급
                            obj[i].transform.localPosition = vUnitResultPos[0, i];
                            break;
                        case 6://유닛 진급
                            obj[i].transform.localPosition = vUnitResultPos[1, i];
                            break;
                        case 8://펫 진화
                            obj[i].transform.localPosition = vUnitResultPos[2, i];
                            break;
                    }
                }
            }
            objResultTextSuccecss.SetActive(true);
            // One piece is started per matching frame, giving a staggered pop-in; each animation
            // is started, not awaited.
            while (ii <= mFrame)
            {
                if (ii == nValue)
                    StartCoroutine(ScAnimation.gAnimation.AniChangeSpriteScale(obj[0], spUnitResultText[0, 0], spUnitResultText[0, 1], 5f, 1f, fScale0, 1));
                if (ii == nValue * 2)
                    StartCoroutine(ScAnimation.gAnimation.AniChangeSpriteScale(obj[1], spUnitResultText[1, 0], spUnitResultText[1, 1], 5f, 1f, fScale0, 1));
                if (ii == nValue * 3)
                    StartCoroutine(ScAnimation.gAnimation.AniChangeSpriteScale(obj[2], spUnitResultText[2, 0], spUnitResultText[2, 1], 5f, 1f, fScale0, 1));
                if (ii == nValue * 4)
                    StartCoroutine(ScAnimation.gAnimation.AniChangeSpriteScale(obj[3], spUnitResultText[3, 0], spUnitResultText[3, 1], 5f, 1f, fScale0, 1));
                ii++;

                yield return null;
            }
        }
        else //실패일 때 보여짐
        {
            // All four failure pieces start hidden and then animate at the same time.
            for (var i = 0; i < 4; i++)
            {
                obj[i] = objResultTextFailure.transform.FindChild("img_tx" + i).gameObject;
                obj[i].SetActive(false);
            }

            objResultTextFailure.SetActive(true);
            for(var i = 0; i<4; i++)
            {
                // Each piece runs the sprite-scale animation with scale 1.1 and, in parallel, an
                // alpha fade from 0 to 1 over mFrame frames.
                StartCoroutine(ScAnimation.gAnimation.AniChangeSpriteScale(obj[i], spUnitResultText[i, 0], spUnitResultText[i, 1], 0.5f, 1f, fScale1, 0));
                StartCoroutine(ScAnimation.gAnimation.AniImageAlphaFrame(obj[i].GetComponent<Image>(), 0, 1, mFrame));
            }
        }
    }
}
