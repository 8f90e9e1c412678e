/*
 * Drives the title scene from the logo fade to a finished login or account creation, using two
 * integer state machines polled every frame. Update steps through nLoadingState: the logo and
 * title animations, the optional asset-download bar and prologue, a tap to continue, the terms
 * popup, waiting on the login screen, clearing touched input fields, and running ProcLogin.
 * ProcLogin steps through nLoginState to send a login, guest-login or join request through
 * ScNetMgr and poll for its reply. Button clicks route through EventLoginMenuButton, which only
 * sets these two states and toggles windows. On success the main menu is loaded and the account
 * identity is written to client save data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Facebook.Unity;
using ProjectTDLL;


public class ScLoading : MonoBehaviour {
    /// <summary>
    /// Indices into btn and the values passed to EventLoginMenuButton; Awake wires each array slot
    /// to the constant with the same number, so the two must stay in step.
    /// </summary>
    public const int btn_login   = 0;
    public const int btn_guest   = 1;
    public const int btn_join    = 2;
    public const int btn_Back    = 3;
    public const int btn_JoinOK  = 4;

    public const int btn_Dorrizo  = 5;
    public const int btn_Google = 6;
    public const int btn_NickNameOK = 7;

    /// <summary>
    /// Reallocated in Awake with 8 slots, one per button constant 0 to 7.
    /// </summary>
    public UnityEngine.UI.Button[] btn;
    
    /// <summary>
    /// Besides 0 and 1, Update handles 2 to 6, and -1 means idle until a coroutine or button sets
    /// the next state.
    /// </summary>
    public int  nLoadingState; // 0.페이드인 , 1.페이드 아웃
	public enum eLoadingState
	{
		/// <summary>
		/// Same value as case 4 of Update, where the screen waits for a button press.
		/// </summary>
		Login = 4,				// 약관 동의 후 로그인 대기
	}
    /// <summary>
    /// 1 send login, 2 wait login, 3 guest login, 10 send join, 11 wait join, -1 done, 0 reset
    /// after a failure.
    /// </summary>
    public int  nLoginState;   // 로긴 상태
    /// <summary>
    /// Chooses which popup ProcLogin shows when a request fails, and whether a failed login opens
    /// the nickname window.
    /// </summary>
    public int  nLoginType;    // 로전 타입 [0.일반 , 1.게임서비스]
    /// <summary>
    /// Target that AniLoadingBar eases the bar toward; it is only reset here, so other code has to
    /// raise it near 1 for the bar coroutine to finish.
    /// </summary>
    public float fLoadingValue;

    public GameObject CanvasMgr;

    public GameObject LoginMenu;
    public GameObject LoadingMenu;
    public GameObject LoadingGroup1;
    public GameObject objtxDownLoading;

    public GameObject objtxTouch;
    public GameObject LoginWindow;
    public GameObject JoinWindow;

    public GameObject NickNameWindow; // 닉네임

    public GameObject objDorriZoLogo;
    public Image    imgDorriZoLogo;

    public Image    imgLoadingBar;
    public Text     txPrologue;

    public Text     txLoginID;
    public Text     txLoginPass;
    public Text     txJoinID;
    public Text     txJoinPass1;
    public Text     txJoinPass2;

    public Text     txNickName;  // 닉네임

    public Text     txVersion;

    public string tempID;
    public string strEmail;     // 닉네임

    public string strTest;     // TEST용
    /// <summary>
    /// Sent in every request; ProcLogin replaces an empty value with "0" before a login.
    /// </summary>
    public string strResistrationID;
    private Camera _camera;
    private Vector2 _vtemp;
    private Ray2D _ray;
    private RaycastHit2D _hit;
    private GameObject _objTemp;

    public static ScLoading guLoading;

    void Awake() {
        // Static handle other scripts use to reach this instance; the last ScLoading to wake wins.
        guLoading    = this;
        fLoadingValue = 0.0f; // 0으로 초기화

        nLoadingState = 0;
        nLoginState   = 0;

        // Lets case 4 of Update run its auto sign-in check only once.
        _isTitle = true;

        strTest = "test";
        strResistrationID = "0";

        btn = new UnityEngine.UI.Button[8];

        //더미 검색.
        GameObject objDummy = GameObject.Find("Dummy");
        GameObject objDummyBattle = GameObject.Find("DummyBattle");
        // With a Dummy or DummyBattle object in the scene, nLoginState starts at 3, the value
        // ProcLogin treats as a guest login.
        if ((objDummy != null) || (objDummyBattle != null)) {
            nLoginState = 3; // 더미가 있으면 로긴 안하고 넘어가기.
        }

        CanvasMgr   = GameObject.Find("Canvas Mgr");

        // Every lookup below uses a fixed hierarchy path; a renamed or moved child makes FindChild
        // return null and the following member access fails.
        LoginMenu   = CanvasMgr.transform.FindChild("LoginMenu").gameObject;
        LoadingMenu = CanvasMgr.transform.FindChild("LoadingMenu").gameObject;
        LoadingGroup1  = LoadingMenu.transform.FindChild("LoadingUI/Group_1").gameObject;
        imgDorriZoLogo = LoadingMenu.transform.FindChild("LoadingUI/img_DorriZoLogo").GetComponent<Image>();
        imgLoadingBar  = LoadingGroup1.transform.FindChild("img_LoadingBar").GetComponent<Image>();
        objtxDownLoading = LoadingGroup1.transform.FindChild("tx_DownLoading").gameObject;
        objtxTouch = LoadingGroup1.transform.FindChild("tx_Touch").gameObject;
        txPrologue = LoadingGroup1.transform.FindChild("tx_Prologue").GetComponent<Text>();
    
        LoginWindow = LoginMenu.transform.FindChild("LoginUI/LoginWindow").gameObject;
        JoinWindow = LoginMenu.transform.FindChild("LoginUI/JoinWindow").gameObject;
        NickNameWindow = LoginMenu.transform.FindChild("LoginUI/NickNameWindow").gameObject;
        txLoginID    = LoginWindow.transform.FindChild("field_ID/tx_Input").GetComponent<Text>();
        txLoginPass  = LoginWindow.transform.FindChild("field_Pass/tx_Input").GetComponent<Text>();
        
        txJoinID     = JoinWindow.transform.FindChild("field_ID/tx_Input").GetComponent<Text>();
        txJoinPass1  = JoinWindow.transform.FindChild("field_Pass1/tx_Input").GetComponent<Text>();
        txJoinPass2  = JoinWindow.transform.FindChild("field_Pass2/tx_Input").GetComponent<Text>();
        txNickName   = NickNameWindow.transform.FindChild("field_ID/tx_Input").GetComponent<Text>();
        
        txVersion    = LoginMenu.transform.FindChild("LoginUI/tx_Ver").GetComponent<Text>();
        txVersion.text = "Ver." + "1.0.3";

        _camera = transform.FindChild("LoginMenu/LoginMenu Camera").GetComponent<Camera>();

        // Slot numbers here match the btn_ constants, so each lambda below passes the constant for
        // the button in its own slot.
        btn[0] = LoginWindow.transform.FindChild("btn_login").GetComponent<Button>();
        btn[1] = LoginWindow.transform.FindChild("btn_guest").GetComponent<Button>();
        btn[2] = LoginWindow.transform.FindChild("btn_join").GetComponent<Button>();
        btn[3] = JoinWindow.transform.FindChild("btn_Back").GetComponent<Button>();
        btn[4] = JoinWindow.transform.FindChild("btn_OK").GetComponent<Button>();
      
        btn[5] = LoginMenu.transform.FindChild("LoginUI/btn_Dorrizo").GetComponent<Button>();
        btn[6] = LoginMenu.transform.FindChild("LoginUI/btn_Google").GetComponent<Button>();
        btn[7] = NickNameWindow.transform.FindChild("btn_OK").GetComponent<Button>();

        btn[0].onClick.AddListener(() => { EventLoginMenuButton(btn_login);});        // 로긴
        btn[1].onClick.AddListener(() => { EventLoginMenuButton(btn_guest);});        // 게스트
        btn[2].onClick.AddListener(() => { EventLoginMenuButton(btn_join);});         // 가입
        btn[3].onClick.AddListener(() => { EventLoginMenuButton(btn_Back);});         // 뒤로가기
        btn[4].onClick.AddListener(() => { EventLoginMenuButton(btn_JoinOK);});       // 가입확인
      
        btn[5].onClick.AddListener(() => { EventLoginMenuButton(btn_Dorrizo);});      // 로그인
        btn[6].onClick.AddListener(() => { EventLoginMenuButton(btn_Google);});      // 구글 로그인
        btn[7].onClick.AddListener(() => { EventLoginMenuButton(btn_NickNameOK); });      // 닉네임 확인

        // The login window starts visible and the join window hidden; btn_join and btn_Back swap
        // them later.
        JoinWindow.SetActive(false);
    }

    void Update() {
        // Each case either sets -1 and waits for a coroutine to set the next state, or advances by
        // itself.
        switch(nLoadingState) {
            case 0: // 시작
                // Case 0 runs once: the logo coroutine later sets state 1, and -1 stops these
                // coroutines from being started again on the next frame.
                StartCoroutine(AniDorriZoLogo());

                AniTitleScreen();

                nLoadingState = -1;                              // 대기
                break;
            case 1: // 로딩 끝

                // When assets must be loaded, the bar and prologue coroutines run and
                // AniLoadingBar later sets state 2; otherwise the loading menu closes and 1 + 2
                // jumps straight to 3, skipping the tap wait.
                if (ScLoadAsset.gAsset.isStartLoadAsset){
					ScGData.gData.CheckInternet();

                    StartCoroutine(AniLoadingBar()); // 로딩바 애니
                    StartCoroutine(AniPrologue());   // 프롤로그 애니

                    nLoadingState  = -1;              // 대기
                } else {
                    LoadingMenu.SetActive(false);
                    nLoadingState += 2;

                    // 로그인 ID 처리
                    if(ScClientSaveData.gSaveData.strLastLoginID != string.Empty){
                        // Prefills the login ID with the last saved one and clears the placeholder
                        // text so it does not overlap.
                        LoginWindow.transform.FindChild("field_ID").GetComponent<InputField>().text = ScClientSaveData.gSaveData.strLastLoginID;
                        LoginWindow.transform.FindChild("field_ID/tx_Dummy").GetComponent<Text>().text = string.Empty;
                    }
                }
                break;
            case 2: // 터치 대기
                // Any left mouse release or tap ends the wait and moves on to the terms check.
                if (Input.GetMouseButtonUp(0)) {
                    nLoadingState ++;
                    LoadingMenu.SetActive(false);
                }
                break;
            case 3:
                // Started on every entry to case 3, which happens once per pass because both
                // branches leave 3.
                StartCoroutine(ScGameLoading.gGameLoading.SetLoadingUI());  
                // Slot 14 of the AGREEMENT row below 1 means the terms were not yet accepted: the
                // popup opens and the machine idles at -1 until other code sets nLoadingState
                // again.
                if (ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.AGREEMENT, 14] < 1){ // 약관
                    ScPopUpMenu.gPopUpMenu.SetPopUpUI(ScPopUpMenu.gPopUpMenu.Agreement_PopUp);
                    nLoadingState = -1;
                } else {
                    nLoadingState ++;
                }

                break;
            case 4:

                 // Slot 15 is set to 1 after a successful login or join, so on later launches the
                 // game-service sign-in starts by itself and is treated as login type 1.
                 if (_isTitle)
                {
                    if (ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.AGREEMENT, 15] > 0)
                    {
                        ScGameServiceManager.gGameServiceManager.Signin();
                        btn[6].gameObject.SetActive(false);
                        nLoginType = 1;
                    }

                    _isTitle = false;
                }


                break;
            case 5:
                // Case 5 casts a 2D ray under the pointer every frame, but only a mouse release
                // acts on what it hits.
                _vtemp = _camera.ScreenToWorldPoint(Input.mousePosition);
                _ray = new Ray2D(_vtemp, Vector3.zero);
                _hit = UnityEngine.Physics2D.Raycast(_ray.origin, _ray.direction);
              
                if (Input.GetMouseButtonUp(0))
                {
                    if (_hit.collider != null)
                    {
                  
                        _objTemp = GameObject.Find(_hit.collider.gameObject.name).gameObject;

                        // The seventh character of the hit object's name picks the field:
                        // "field_Pass" has 'P' at index 6 and keeps its text, while "field_ID" has
                        // 'I' and is cleared, along with its placeholder.
                        if (_objTemp.name.Substring(6, 1) != "P")
                        {
                            _objTemp.GetComponent<InputField>().text = string.Empty;
                            _objTemp.transform.FindChild("tx_Dummy").GetComponent<Text>().text = string.Empty;
                        }
                        
                    }
                }
                break;
            case 6:
                // Case 6 keeps calling ProcLogin every frame until a button or a login failure
                // changes nLoadingState.
                ProcLogin();
                break;
        }
    }

    private bool _isTitle;
    /// <summary>
    /// Starts endless background effects: three image layers moved with values -4.8, -3.6 and -2.4
    /// and a shared -1440, three effect images with alpha animations, and random horizontal drift
    /// on two of them.
    /// </summary>
    public void AniTitleScreen(){
        //    타이틀에서 움직이는 배경 애니
        StartCoroutine(ScAnimation.gAnimation.AniObjectMove(LoginMenu.transform.FindChild("LoginUI/LoginBG/img_BG1").gameObject, -4.8f, -1440f));
        StartCoroutine(ScAnimation.gAnimation.AniObjectMove(LoginMenu.transform.FindChild("LoginUI/LoginBG/img_BG2").gameObject, -3.6f, -1440f));
        StartCoroutine(ScAnimation.gAnimation.AniObjectMove(LoginMenu.transform.FindChild("LoginUI/LoginBG/img_BG3").gameObject, -2.4f, -1440f));

        StartCoroutine(ScAnimation.gAnimation.AniTextureAlpha(LoginMenu.transform.FindChild("LoginUI/LoginBG/img_Effect1").gameObject,  0.2f, 0.4f, 0.05f, 0.5f));
        StartCoroutine(ScAnimation.gAnimation.AniTextureAlpha(LoginMenu.transform.FindChild("LoginUI/LoginBG/img_Effect2").gameObject,  0.0f, 0.4f, 0.2f, 0.7f));
        StartCoroutine(ScAnimation.gAnimation.AniTextureAlpha(LoginMenu.transform.FindChild("LoginUI/LoginBG/img_Effect3").gameObject,  0.0f, 0.35f, 0.2f, 0.6f));

        StartCoroutine(ScAnimation.gAnimation.AniRandomMoveX(LoginMenu.transform.FindChild("LoginUI/LoginBG/img_Effect2").gameObject, 300f));
        StartCoroutine(ScAnimation.gAnimation.AniRandomMoveX(LoginMenu.transform.FindChild("LoginUI/LoginBG/img_Effect3").gameObject, 300f));
        
    }

    // 로고 애니.
    public IEnumerator AniDorriZoLogo() {
        // The one second delay runs before the loading menu appears.
        yield return new WaitForSeconds(1f);

        LoadingMenu.SetActive(true);

        // Polls once per frame until the game data download has finished.
        while(!ScGData.gData.isGDataLoad){ // gdata 파일 다운로드 끝나기 까지 대기
            yield return null;
        }

        // Subtracts 0.05 from each colour channel every 0.05 s until the logo is opaque black;
        // from white (1,1,1,1) that is 20 steps, about one second.
        while (imgDorriZoLogo.color != new Color(0f, 0f, 0f, 1f)) {
            yield return new WaitForSeconds(0.05f);
            imgDorriZoLogo.color += new Color(-0.05f, -0.05f, -0.05f, 0f);
        }
   
        LoginMenu.SetActive(true);
        // Hands control back to Update, which now picks between the download path and the login
        // screen.
        nLoadingState = 1;
    }

    // 로딩바 애니.
    public IEnumerator AniLoadingBar() {
        LoadingGroup1.SetActive(true);

        // The loop only ends once the fill passes 0.999, so it keeps running until fLoadingValue
        // has been raised close to 1.
        while(imgLoadingBar.fillAmount < 0.999f) {
            // Each frame moves the fill a fraction deltaTime * 10 of the remaining gap to
            // fLoadingValue; at 60 fps that is about 0.167, so from 0 toward 1 the first frame
            // reaches about 0.167 and the next about 0.31. Lerp clamps that fraction at 1 on long
            // frames.
            imgLoadingBar.fillAmount = Vector3.Lerp(new Vector3(imgLoadingBar.fillAmount,0f,0f), new Vector3(fLoadingValue,0f,0f), Time.deltaTime * 10f).x;
            yield return null;
        }

        objtxDownLoading.SetActive(false);
        objtxTouch.SetActive(true);

        // The touch prompt blinks while case 2 of Update waits for a tap.
        StartCoroutine(ScAnimation.gAnimation.AniTextAlpha(objtxTouch.GetComponent<Text>(), 0.1f, 1.0f, 1.5f, 0.2f));

        nLoadingState = 2;
    }

    // 프롤로그 애니
    public IEnumerator AniPrologue() {
        // Nothing is shown until the asset download has begun.
        while(!ScLoadAsset.gAsset.isStartDownloadAsset){
            yield return null;
        }

        // Starts fully transparent so the first fade-in starts from nothing.
        txPrologue.color = new Color( txPrologue.color.r, txPrologue.color.g, txPrologue.color.b, 0.0f);
        txPrologue.gameObject.SetActive(true);
        
        txPrologue.text = ScLoadLanguage.gLoadLanguage.getString("tx_Prologue0");
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, 1.0f, 20));

        // Each later line waits for the bar to pass a threshold (0.2, 0.6, 0.8, then 0.999) before
        // the current line fades out and the next fades in, so the text follows the download.
        while(imgLoadingBar.fillAmount < 0.2f){
            yield return null;
        }
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, -1.0f, 20));

        txPrologue.text = ScLoadLanguage.gLoadLanguage.getString("tx_Prologue1");
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, 1.0f, 20 ));

        while(imgLoadingBar.fillAmount < 0.6f){
            yield return null;
        }
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, -1.0f, 20 ));

        txPrologue.text = ScLoadLanguage.gLoadLanguage.getString("tx_Prologue2");
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, 1.0f, 20 ));
        
        while(imgLoadingBar.fillAmount < 0.8f){
            yield return null;
        }
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, -1.0f, 20 ));

        txPrologue.text = ScLoadLanguage.gLoadLanguage.getString("tx_Prologue3");
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, 1.0f, 20 ));
        
        while(imgLoadingBar.fillAmount < 0.999f){
            yield return null;
        }
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, -1.0f, 20 ));

        txPrologue.text = ScLoadLanguage.gLoadLanguage.getString("tx_Prologue4");
        // The fifth line fades in and is left on screen; no further fade-out follows it.
        yield return StartCoroutine(ScAnimation.gAnimation.AniAlphaAllTextFrame(txPrologue.gameObject, 1.0f, 20 ));   
    }

    // 로긴 프로세스.
    public void ProcLogin() {
        switch (nLoginState) {
            case 1: // send login
                // Waits while ScNetMgr is still busy with an earlier request so one call does not
                // overwrite another.
                if (!ScNetMgr.guNetMgr.GetIsNowConnecting()) {
                	if ( strResistrationID == string.Empty )
					{
						strResistrationID = "0";
					}
                    
                    // Fields are joined with '='; with version 5, ID "abcd", registration "0" and
                    // password "pw" the payload is "5=0=0=0=0=abcd=0=pw=".
                    ScNetMgr.guNetMgr.SetNetCallData(   ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.BASIC, (int)ScGData.eClientDataBasic.VERSION] +  //버젼 번호
                                                        "=0=0=0=0=" + 
                                                        txLoginID.text + "=" + 
                                                        strResistrationID + // 등록 ID
                                                        "=" + txLoginPass.text + // 비밀번호
                                                        "=", false, (int)ScNetMgr.SERVER_PROTOCOL.LOGIN);

                    // NetSendData is started on ScNetMgr by name, so that object hosts the
                    // request.
                    ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                    nLoginState ++;
                }
                break;
            case 2: // wait login
                // Polls each frame; nothing happens until the server call has finished.
                if (ScNetMgr.guNetMgr.GetIsServerComplete()) {
                    // Field 0 of the reply is the status; on "ok", fields 1 and 2 hold the user
                    // sequence and user ID.
                    if (string.Compare(ScNetMgr.guNetMgr.GetNetResultDataStr()[0], "ok") == 0) {
                        ScSound.guSound.Audio[0].Stop();
                        ScGData.gData.strChangeScenesName = "SnMainMenu";

                        // An empty scene loads first, and ScGameLoading, which hosts the loading
                        // coroutine, then moves on to the main menu.
                        AsyncOperation async = Application.LoadLevelAsync("SnEmptyLoading");

                        ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(2.0f, "SnMainMenu", async));

                        // The third alarm value sets the attendance reward flag; any value other
                        // than "0" or "1" leaves the flag as it was.
                        if (ScNetMgr.guNetMgr.GetNetResultAlarm()[2] == "0")
                        {
                            ScGData.gData.nAttendanceReward = 0;
                        }
                        else if (ScNetMgr.guNetMgr.GetNetResultAlarm()[2] == "1")
                        {
                            ScGData.gData.nAttendanceReward = 1;
                        }

                        // With an empty login ID the identity and save data are left untouched,
                        // though the scene still changes.
                        if (txLoginID.text.Length != 0)// 텍스트가 있을 경우
                        {
                            ScGData.gData.strUserSeq = ScNetMgr.guNetMgr.GetNetResultDataStr()[1];
                            ScGData.gData.strUserID = ScNetMgr.guNetMgr.GetNetResultDataStr()[2];

                            // When a different account logs in than the one saved last,
                            // InitDataTxtFile is called before the new ID is stored; a first login
                            // with no saved ID skips it.
                            if (txLoginID.text != ScClientSaveData.gSaveData.strLastLoginID && ScClientSaveData.gSaveData.strLastLoginID != string.Empty)
                            {
                                ScClientSaveData.gSaveData.InitDataTxtFile();
                            }

                            ScClientSaveData.gSaveData.strLastLoginID = txLoginID.text;

                            // Marks slot 15 so the next launch signs in automatically (see case 4
                            // of Update); SetWrite then saves it along with the last ID.
                            if (ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.AGREEMENT, 15] < 1)
                            {
                                ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.AGREEMENT, 15] = 1;
                            }
                            ScClientSaveData.gSaveData.SetWrite();
                           
                        }

                        ScGData.gData.nTemp = 999999;                 // 일차
                        // -1 matches no case, so ProcLogin does nothing more while case 6 keeps
                        // calling it until the scene changes.
                        nLoginState = -1; //done
                    } else {
                        if (nLoginType == 0) { // 일반 로그인
                            // A failed normal login goes back to the input screen (case 5) with
                            // nLoginState reset so the button can start over.
                            nLoadingState = 5;
                            nLoginState = 0;
                            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_LoginFail"),
                                                                   ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotExistID"),
                                                                   ScPopUpMenu.POPUP_NONE); // ID가 없다.
                        } else if (nLoginType == 1) { // 구글 로그인 - 등록없는 유저.
                            
                            // Init 넘겨서 NickName 정하기.
                            LoginMenu.transform.FindChild("LoginUI/img_BG_Title").gameObject.SetActive(false);
                            // A game-service player with no account gets the nickname window; the
                            // player ID goes into the join ID field, which is what txJoinID sends
                            // in case 10. nLoginState stays at 2, but case 5 does not call
                            // ProcLogin until the nickname OK button sets 10.
                            JoinWindow.transform.FindChild("field_ID").GetComponent<InputField>().text = UM_GameServiceManager.Instance.Player.PlayerId;

                            NickNameWindow.SetActive(true);

                            nLoadingState = 5;
                        }
                    }
                }
                break;
            case 3: // guest login
                // Guest login sends the last saved ID with the nickname, email and registration
                // ID, then reuses the case 2 reply handling.
                if (!ScNetMgr.guNetMgr.GetIsNowConnecting()) { // Lobby 변경
                    ScNetMgr.guNetMgr.SetNetCallData(
                        ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.BASIC, (int)ScGData.eClientDataBasic.VERSION] + // 버젼 번호
                        "=0=0=0=0=" + 
                        ScClientSaveData.gSaveData.strLastLoginID +
                        "=" + txNickName.text +                         // 닉네임
                        "=" + strEmail +                                // 이메일
                        "=" + strResistrationID +                       // 등록 ID
                        "=", false, (int)ScNetMgr.SERVER_PROTOCOL.LOGIN
                    );
                    ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                    nLoginState = 2;
                }
                break;
            case 10: // send join
                if (!ScNetMgr.guNetMgr.GetIsNowConnecting()) {
                    // The join payload carries ID, nickname, email, registration ID and password,
                    // in that order.
                    ScNetMgr.guNetMgr.SetNetCallData(
                        ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.BASIC, (int)ScGData.eClientDataBasic.VERSION] + // 버젼 번호
                        "=0=0=0=0=" + 
                        txJoinID.text + // ID 값 필요
                        "=" + txNickName.text + // 닉네임
                        "=" + strEmail + // 이메일
                        "=" + strResistrationID + // 등록 ID
                        "=" + txJoinPass1.text + // 비밀번호
                        "=", false, (int)ScNetMgr.SERVER_PROTOCOL.INSERT_USER
                    );

                    ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                    // Moves to 11, which polls for the join reply.
                    nLoginState ++;
                }
                break;
            case 11: // wait join
                if (ScNetMgr.guNetMgr.GetIsServerComplete()) {
                    if (string.Compare(ScNetMgr.guNetMgr.GetNetResultDataStr()[0], "ok") == 0) {
                        ScSound.guSound.Audio[0].Stop();
                        ScGData.gData.strChangeScenesName = "SnMainMenu";

                        AsyncOperation async = Application.LoadLevelAsync("SnEmptyLoading");

                        ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(2.0f, "SnMainMenu", async));

                        
                        if (ScNetMgr.guNetMgr.GetNetResultAlarm()[2] == "0")
                        {
                            ScGData.gData.nAttendanceReward = 0;
                        }
                        else if (ScNetMgr.guNetMgr.GetNetResultAlarm()[2] == "1")
                        {
                            ScGData.gData.nAttendanceReward = 1;
                        }

                        ScGData.gData.strUserSeq = ScNetMgr.guNetMgr.GetNetResultDataStr()[1];
                        ScGData.gData.strUserID = ScNetMgr.guNetMgr.GetNetResultDataStr()[2];

                        // Unlike login, a successful join calls InitDataTxtFile whenever any
                        // earlier ID was saved, even if it matches.
                        if (ScClientSaveData.gSaveData.strLastLoginID != string.Empty) {
                            ScClientSaveData.gSaveData.InitDataTxtFile();
                        }

                        ScClientSaveData.gSaveData.strLastLoginID = txJoinID.text; // ID 값 필요
                        if (ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.AGREEMENT, 15] < 1)
                        {
                            ScClientSaveData.gSaveData.nClientSaveData[(int)ScGData.eClientData.AGREEMENT, 15] = 1;
                        }
                        ScClientSaveData.gSaveData.SetWrite();
                        
                        ScGData.gData.nTemp = 999999;                 // 일차
                        nLoginState        = -1;//done
                    } else if (ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorAlreadyName") {
                        if (nLoginType == 1) { // 이미 ID가 존재
                            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_JoinFail"),
                                                                   ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NickNameAlreadyUse"),
                                                                   ScPopUpMenu.POPUP_NONE); // Message 창 하나 띄우기.
                        }

                        nLoadingState = 5;
                        nLoginState = 0;
                    } else {
                        // Any other failure picks its message by login type; a type outside 0 and
                        // 1 gets no popup but still returns to state 5.
                        if (nLoginType == 0) {
                            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_JoinFail"), 
                                                                   ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_JoinFail"), 
                                                                   ScPopUpMenu.POPUP_NONE); // Message 창 하나 띄우기.
                        } else if (nLoginType == 1) {
                            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_JoinFail"),
                                                                   ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NickNameFail"),
                                                                   ScPopUpMenu.POPUP_NONE); // Message 창 하나 띄우기.
                        }

                        nLoadingState = 5;
                        nLoginState = 0;
                    }
                }
                break;
        }
    }

    public void EventLoginMenuButton(int Num) { // 로긴화면 버튼 클릭 이벤트
        // The click sound plays for every button before the switch runs.
        ScSound.guSound.PlayButtonSound();
        switch(Num) {
            case btn_login: // 로긴 버튼
                // Leaving the input screen for state 6 makes Update call ProcLogin from the next
                // frame.
                nLoadingState = 6;
                nLoginState = 1;
                break;
            case btn_guest: // 바로가기 버튼
                // Shows the saved ID in the login field before the guest request in case 3, which
                // sends the saved ID directly.
                LoginWindow.transform.FindChild("field_ID").GetComponent<InputField>().text = ScClientSaveData.gSaveData.strLastLoginID;
                nLoadingState = 6;
                nLoginState = 3;
                break;
            case btn_join: // 가입창 버튼
                LoginWindow.SetActive(false);
                JoinWindow.SetActive(true);
                break;
            case btn_Back: // 뒤로가기 버튼
                LoginWindow.SetActive(true);
                JoinWindow.SetActive(false);
                break;
            case btn_JoinOK: // Join 확인버튼
                // IDs must be 4 to 22 ASCII letters or digits; on failure only a popup appears and
                // the state stays the same.
                if (!CheckAllowWord(txJoinID.text, 0)) { // Join ID 유효성 체크
                    ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), 
                                                           ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_JoinIDError"), 
                                                           ScPopUpMenu.POPUP_NONE); // Message 창 하나 띄우기.
                }else{
                    nLoadingState = 6;
                    nLoginState = 10;
                }
                break;
            case btn_Dorrizo:
                // Opens the normal login form: both sign-in buttons and the title image are
                // hidden, the nickname field and email are set to strTest, and state 5 enables
                // click-to-clear on the inputs.
                LoginWindow.SetActive(true);
                nLoadingState = 5;

                NickNameWindow.transform.FindChild("field_ID").GetComponent<InputField>().text = strTest;
                strEmail = strTest;
                LoginMenu.transform.FindChild("LoginUI/img_BG_Title").gameObject.SetActive(false);
                btn[5].gameObject.SetActive(false); // 로그인 버튼 사라지게.
                btn[6].gameObject.SetActive(false); // googlelogo 사라지게
                nLoginType = 0;
                break;
            case btn_Google:
                // Leaves nLoadingState unchanged; only the buttons and login type change here.
                ScGameServiceManager.gGameServiceManager.Signin();
                btn[5].gameObject.SetActive(false); // 로그인 버튼 사라지게.
                btn[6].gameObject.SetActive(false); // googlelogo 사라지게
                nLoginType = 1;
                break;
            case btn_NickNameOK: // NickName 확인버튼
                // Three checks run in order (letters and digits only, banned words, byte length);
                // the first failure shows its own message, clears the field and stops before the
                // join starts.
                if (!CheckAllowWord(txNickName.text, 1)) { // NickName 유효성 체크
                    ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), 
                                                                        ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NickNameError"), 
                                                                        ScPopUpMenu.POPUP_NONE); // Message 창 하나 띄우기.
                    NickNameWindow.transform.FindChild("field_ID").GetComponent<InputField>().text = string.Empty; // error시 공백으로 변경
                    break;
                }else if (!CheckBanWord(txNickName.text)) { // 금지 단어 체크(유효성 체크)
                    ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), 
                                                                        ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_Ban"), 
                                                                        ScPopUpMenu.POPUP_NONE); // Message 창 하나 띄우기.
                    NickNameWindow.transform.FindChild("field_ID").GetComponent<InputField>().text = string.Empty; // error시 공백으로 변경
                    break;
                }else if (!CheckSizeWord(txNickName.text)) { // NickName 유효성 체크
                    ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), 
                                                                        ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NickNameSizeError"), 
                                                                        ScPopUpMenu.POPUP_NONE); // Message 창 하나 띄우기.
                    NickNameWindow.transform.FindChild("field_ID").GetComponent<InputField>().text = string.Empty; // error시 공백으로 변경
                    break;
                }
                // Every check passed, so a join request is sent, with the ID already placed in the
                // join field.
                nLoadingState = 6;
                nLoginState = 10;
                break;
        }
    }

    public bool CheckAllowWord(string str, int nType) // NickName 유효성 체크
    {
        string Pattern = string.Empty;

        // Type 0 limits IDs to 4 to 22 ASCII letters or digits; types 1 and 2 allow any length of
        // one or more, so nickname length is left to CheckSizeWord.
        switch(nType){
            case 0:
                Pattern = @"^[0-9a-zA-Z]{4,22}$"; // ID 유효성
                break;
            case 1:
                Pattern = @"^[0-9a-zA-Z]+$"; // Nick 유효성
                break;
            case 2:
                Pattern = @"^[0-9a-zA-Z]+$"; 
                break;
        }

        // Anchors ^ and $ make the whole string match, so "abc_1" fails because of the underscore.
        Regex reg = new Regex(Pattern);

        return reg.IsMatch(str);
    }

    public bool CheckBanWord(string text) // Ban단어 체크
    {
        // Any banned entry found as a substring rejects the text, so a ban list entry "ab" also
        // blocks "xaby"; the match is case-sensitive.
        for(int i = 0, nSize = ScGData.gData.strArrBanWord.Length; i < nSize; i ++)
        {
            if (text.Contains(ScGData.gData.strArrBanWord[i]))
            {
                return false;
            }
        }
        return true;
    }

    public bool CheckSizeWord(string text) // 글자수 체크
    {
        // Counts bytes under Encoding.Default rather than characters, so a character that encodes
        // to several bytes uses several of the allowed 4 to 12.
        byte[] KR = Encoding.Default.GetBytes(text);
        // For single-byte text, "abc" (3) fails, "abcd" (4) passes and 13 characters fail.
        if (KR.Length < 4 || KR.Length > 12)
        {
            return false;
        }
        return true;
    }
}
