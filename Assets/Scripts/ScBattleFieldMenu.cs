/*
 * Runs a battle-field selection screen. Start looks up the UI under the main menu's
 * "BattleFieldMenu UI" child, creates one list entry from a prefab for each battle-field data row,
 * and attaches the click listeners. Start must run before anything else, because it creates the
 * arrays and references that every other method uses. SetBattleFieldMenu is the entry point that
 * runs once. It reads the tactics slot and the stage from client save data, then draws the tactics
 * board, the stage list, the stage details and the highlight. After that, _nTacticsNum and
 * _nSelectedStage are the shared state: list clicks change the stage, and the four buttons switch
 * slot, open the tactics manager or start a battle.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScBattleFieldMenu : MonoBehaviour
{
    /// <summary>
    /// These indices do two jobs: they index _btn and they are the cases in EventBattleFieldMenu.
    /// The listeners in Start pass the literal values 0 to 3, so those literals must stay in step
    /// with these constants.
    /// </summary>
    private const int btn_Tactics1 = 0;
    private const int btn_Tactics2 = 1;
    private const int btn_TacticsMgr = 2;
    private const int btn_BattleStart = 3;

    /// <summary>
    /// Holds the tactics slot, 0 or 1. It picks a marker in _objBtnTacticsSelect, the first index
    /// of the nTeamOrder and nTacticsX/Z tables, and a block of 11 entries in nDeployImgNum.
    /// </summary>
    private int _nTacticsNum;

    
    private Button[] _btn;          // 0 , 1 , 2 , 3 = btn_Tactics1 , btn_Tactics2 , btn_TacticsMgr , btn_BattleStart 

    private GameObject _BattleFieldMenuUI;

    private GameObject _BattleFieldList;
    private GameObject _BattleFieldListScroll;
    private GameObject _BattleFieldListContents;

    private GameObject _TacticsBoard;

    private GameObject _objImgInfo;    
    private GameObject[] _objBtnTacticsSelect;      // 0 , 1 = btn_Tactics1_Select , btn_Tactics2_Select
    private GameObject[] _objTacticsArr;
    private GameObject _pfBattleFieldList;
    private GameObject[] _objBattleFieldList;
    private Button[] _btnList;
    
    private Image[] _img_TacticsArr_Outline;
    private Image[] _img_TacticsArr_Face;
    private Image _img_BattleField_Leader;
    private Image[] _img_BattleField_EnemyLeader;

    private Text[] _txBattleFieldName;
    

    private GameObject[] _objImgSelectBG;

    private Text _tx_Info;
    private Text _tx_BattleFieldInfo;
    private Text _tx_BattleFieldReward;
    private Text _tx_BattleFieldLeaderName;
    private Text[] _tx_BattleFieldBossName;
    

    /// <summary>
    /// Indexes the per-stage list arrays and the stage tables in ScGData without a bounds check. It
    /// must stay below nBattleFieldDataRow.
    /// </summary>
    private int _nSelectedStage;


    /// <summary>
    /// Set to true only when the tactics manager is opened. Other scripts read and reset it through
    /// the accessors at the end of the class.
    /// </summary>
    private bool _isSetBattleFieldMenu = false;
    /// <summary>
    /// Makes SetBattleFieldMenu do its work only once, until something calls
    /// SetIsSetBattleFieldList(false).
    /// </summary>
    private bool _isSetBattleFieldList = false;

    /// <summary>
    /// Set in Start. Other scripts reach this menu through this static field.
    /// </summary>
    public static ScBattleFieldMenu gBattleFieldMenu;

    void Start ()
    {
        gBattleFieldMenu = this;

        _btn = new Button[ 10 ];
        _objBtnTacticsSelect = new GameObject[ 2 ];
        _objTacticsArr = new GameObject[ 11 ];
        _img_TacticsArr_Outline = new Image[ 11 ];
        _img_TacticsArr_Face = new Image[ 11 ];

        // These arrays are sized from the row count at Start. Every loop over stages later uses
        // the same count.
        _objBattleFieldList = new GameObject[ ScGData.gData.nBattleFieldDataRow ];
        _txBattleFieldName = new Text[ ScGData.gData.nBattleFieldDataRow ];
        _objImgSelectBG = new GameObject[ ScGData.gData.nBattleFieldDataRow ];
        _btnList = new Button[ ScGData.gData.nBattleFieldDataRow ];

        _img_BattleField_EnemyLeader = new Image[ 3 ];
        _tx_BattleFieldBossName = new Text[ 3 ];


        _BattleFieldMenuUI = ScMainMenu.gMainMenu.BattleFieldMenu.transform.FindChild("BattleFieldMenu UI").gameObject;

        _BattleFieldList = _BattleFieldMenuUI.transform.FindChild("BattleFieldList").gameObject;
        _BattleFieldListScroll = _BattleFieldList.transform.FindChild("BattleFieldScroll").gameObject;
        _BattleFieldListContents = _BattleFieldListScroll.transform.FindChild("Contents").gameObject;

        _TacticsBoard = _BattleFieldMenuUI.transform.FindChild("TacticsBoard").gameObject;
        
        // UI
        _objImgInfo = _BattleFieldMenuUI.transform.FindChild("img_Info").gameObject;

        _objBtnTacticsSelect[ 0 ] = _BattleFieldMenuUI.transform.FindChild("btn_Tactics1_Select").gameObject;
        _objBtnTacticsSelect[ 1 ] = _BattleFieldMenuUI.transform.FindChild("btn_Tactics2_Select").gameObject;

        _tx_BattleFieldInfo = _BattleFieldMenuUI.transform.FindChild( "BattleFieldInfo/TextInfo/img_BG0/tx_BattleFieldInfo" ).GetComponent< Text >();
        _tx_BattleFieldReward = _BattleFieldMenuUI.transform.FindChild( "RewardInfo/img_BG0/tx_Reward" ).GetComponent< Text >();

        _tx_BattleFieldLeaderName = _BattleFieldMenuUI.transform.FindChild("BattleFieldInfo/ImageInfo1/img_BG0/tx_Name").GetComponent< Text >();
        for ( int i = 0; i < _tx_BattleFieldBossName.Length; i++ )
        {
            // Finds the labels tx_BossName0 to tx_BossName2, one for each enemy leader.
            _tx_BattleFieldBossName[ i ] = _BattleFieldMenuUI.transform.FindChild("BattleFieldInfo/ImageInfo2/img_BG0/tx_BossName" + i ).GetComponent< Text >();
        }

        _img_BattleField_Leader = _BattleFieldMenuUI.transform.FindChild( "BattleFieldInfo/ImageInfo1/img_BG0/Unit_0/img_0/img_Face" ).GetComponent< Image >();
        for ( int i = 0; i < _img_BattleField_EnemyLeader.Length; i++ )
        {
            // The enemy leader faces sit under Unit_0 to Unit_2, so they line up with the boss
            // name labels.
            _img_BattleField_EnemyLeader[ i ] = _BattleFieldMenuUI.transform.FindChild( "BattleFieldInfo/ImageInfo2/img_BG0/Unit_" + i + "/img_0/img_Face" ).GetComponent< Image >();
        }

        // PreFab
        _pfBattleFieldList = Resources.Load( "Prefebs/SnMenu/pfBattleFieldList" ) as GameObject;

        // Text
        _tx_Info = _objImgInfo.transform.FindChild( "tx_Info" ).GetComponent< Text >();

        // Img_Space
        for ( int i = 0; i < 11; i++ )
        {
            // Builds the cell name from X = i % 9 and Z = i / 9. For example, i = 4 gives
            // "img_Space40/u4" and i = 10 gives "img_Space11/u10".
            int nSeqX = i % 9;
            int nSeqZ = i / 9;

            string strBuf = "img_Space" + nSeqX.ToString() + nSeqZ.ToString() + "/u" + i.ToString();

            _objTacticsArr[ i ] = _TacticsBoard.transform.FindChild( strBuf ).gameObject;

            _img_TacticsArr_Outline[ i ] = _objTacticsArr[ i ].transform.FindChild("img_Outline").GetComponent < Image >();
            _img_TacticsArr_Face[ i ] = _objTacticsArr[ i ].transform.FindChild("img_Face").GetComponent < Image >();
        }


        for ( int i = 0; i < 11; i++ )
        {
            // The test is true only for i = 9 and i = 10. Those two slots are hidden, so the board
            // shows nine slots, and later loops only handle indices 0 to 8.
            if ( 9 < i + 1 )
            {
                _objTacticsArr[ i ].SetActive( false );
            }
        }


        // Button
        _btn[ btn_Tactics1 ] = _BattleFieldMenuUI.transform.FindChild( "btn_Tactics1" ).GetComponent< Button >();
        _btn[ btn_Tactics2 ] = _BattleFieldMenuUI.transform.FindChild( "btn_Tactics2" ).GetComponent< Button >();
        _btn[ btn_TacticsMgr ] = _BattleFieldMenuUI.transform.FindChild( "btn_TacticsMgr" ).GetComponent< Button >();
        _btn[ btn_BattleStart ] = _BattleFieldMenuUI.transform.FindChild( "btn_BattleStart" ).GetComponent< Button >();

        for ( int i = 0; i < ScGData.gData.nBattleFieldDataRow; i++ )
        {
            // Each row gets its own prefab copy under the scroll contents. Scale and position are
            // reset after SetParent because SetParent keeps the world transform by default.
            _objBattleFieldList[ i ] = Object.Instantiate( _pfBattleFieldList ) as GameObject;
            _objBattleFieldList[ i ].transform.SetParent( _BattleFieldListContents.transform );
            _objBattleFieldList[ i ].transform.localScale = Vector3.one;
            _objBattleFieldList[ i ].transform.localPosition = Vector3.zero;
            _objBattleFieldList[ i ].name = "Floor" + i;
            _objBattleFieldList[ i ].SetActive( true );

            _txBattleFieldName[ i ] = _objBattleFieldList[ i ].transform.FindChild( "tx_BattleFieldName" ).GetComponent< Text >();
            _objImgSelectBG[ i ] = _objBattleFieldList[ i ].transform.FindChild( "imgSelectBG" ).gameObject;
            _btnList[ i ] = _objBattleFieldList[ i ].transform.FindChild( "btn_List" ).GetComponent< Button >();

            // Copies i into k so each lambda captures its own index. All closures share the single
            // loop variable i, so without the copy every listener would see its final value.
            int k = i;
            _btnList[ k ].onClick.AddListener( () => { EventBattleFieldList( k ); } );
        }

        // The literal arguments 0 to 3 equal btn_Tactics1, btn_Tactics2, btn_TacticsMgr and
        // btn_BattleStart.
        _btn[ 0 ].onClick.AddListener( () => { EventBattleFieldMenu( 0 ); } );
        _btn[ 1 ].onClick.AddListener( () => { EventBattleFieldMenu( 1 ); } );
        _btn[ 2 ].onClick.AddListener( () => { EventBattleFieldMenu( 2 ); } );
        _btn[ 3 ].onClick.AddListener( () => { EventBattleFieldMenu( 3 ); } );


    }

    public void SetBattleFieldMenu()
    {
        if ( _isSetBattleFieldList )
        {
            return;
        }

        _isSetBattleFieldList = true;

        // Save data row 2 holds the tactics slot in column 19 and the stage in column 20.
        // EventBattleFieldMenu writes both back.
        _nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[ 2, 19 ];
        _nSelectedStage = ScClientSaveData.gSaveData.nClientSaveData[ 2, 20 ];

        // Runs before the list is filled, so the board is drawn for the restored slot.
        SetTacticsArr();

        _tx_Info.text = ScLoadLanguage.gLoadLanguage.getString( "tx_BattleField_Info" );

        //////////////////////////////////////////////////////////////

        SetBattleFieldList();
        SetBattleFieldInfo();
        SetSelectedStageUI();
    }
    
    public void SetBattleFieldList()
    {
        for ( int i = 0; i < ScGData.gData.nBattleFieldDataRow; i++ )
        {
            _txBattleFieldName[ i ].text = ScGData.gData.strBattleFieldName[ i ];
        }

        // If the selected entry lies lower than half the viewport height, the contents are moved
        // up by the difference. For example, an entry at y = -500 in a viewport 400 high gives 500
        // > 200, so the contents move up by 300 and the entry sits at mid-height.
        if ( _objBattleFieldList[ _nSelectedStage ].transform.localPosition.y * -1.0f > _BattleFieldListScroll.GetComponent< RectTransform >().sizeDelta.y / 2.0f )
        {
            _BattleFieldListContents.transform.localPosition += new Vector3( 0.0f, ( _objBattleFieldList[ _nSelectedStage ].transform.localPosition.y * -1.0f - _BattleFieldListScroll.GetComponent< RectTransform >().sizeDelta.y / 2.0f ) );
        }
    }

    public void SetBattleFieldInfo()
    {
        _tx_BattleFieldInfo.text = ScGData.gData.strBattleFieldInfo[ _nSelectedStage ];

        // Column 0 of nBattleFieldHeroID is the player-side leader, and columns 3 to 5 are the
        // enemy leaders. GetUnitArrNum gives the index into the unit tables, and GetImgNum gives
        // the number for the "UnitFaceS" sprite key.
        int nHerosArrNum = ScGData.gData.GetUnitArrNum( ScGData.gData.nBattleFieldHeroID[ _nSelectedStage, 0 ] );
        int nHerosImgNum = ScGData.gData.GetImgNum( ScGData.gData.nBattleFieldHeroID[ _nSelectedStage, 0 ] );

        _tx_BattleFieldLeaderName.text = ScGData.gData.strUnitTitle[ nHerosArrNum ] + " " + ScGData.gData.strUnitName[ nHerosArrNum ];
        _img_BattleField_Leader.sprite = ScGData.gData.sp_UI[ "UnitFaceS" + nHerosImgNum ];
        ScUnitListMenu.gUnitListMenu.SetUnitListGrade( ScGData.gData.nGrade[ nHerosArrNum ], _img_BattleField_Leader.transform.FindChild( "img_OutLine/img_Star" ).gameObject );


        for ( int i = 0; i < _img_BattleField_EnemyLeader.Length; i++ )
        {
            int nArrNum = ScGData.gData.GetUnitArrNum( ScGData.gData.nBattleFieldHeroID[ _nSelectedStage, i + 3 ] );
            int nImgNum = ScGData.gData.GetImgNum( ScGData.gData.nBattleFieldHeroID[ _nSelectedStage, i + 3 ] );

            _tx_BattleFieldBossName[ i ].text = ScGData.gData.strUnitName[ nArrNum ];
            _img_BattleField_EnemyLeader[ i ].sprite = ScGData.gData.sp_UI[ "UnitFaceS" + nImgNum ];
            ScUnitListMenu.gUnitListMenu.SetUnitListGrade( ScGData.gData.nGrade[ nArrNum ], _img_BattleField_EnemyLeader[ i ].transform.FindChild( "img_OutLine/img_Star" ).gameObject );
        }

        // Reward columns 0 and 1 hold the lowest and highest grade, zero-based, and are shown plus
        // one. For example, [2,2] shows "3" followed by the grade and item labels.
        if ( ScGData.gData.nBattleFieldReward[ _nSelectedStage ,0 ] == ScGData.gData.nBattleFieldReward[ _nSelectedStage ,1 ] )
        {
            _tx_BattleFieldReward.text = ScGData.gData.nBattleFieldReward[_nSelectedStage, 1] + 1 + ScLoadLanguage.gLoadLanguage.getString("tx_Grade") + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Item");
        }
        else
        {
            // The parentheses around the second sum are needed. Without them, string concatenation
            // would append the digit 1, so [1,3] would print "2 ~ 31" instead of "2 ~ 4". The
            // first sum needs none because int + int is evaluated before the string appears.
            _tx_BattleFieldReward.text = ScGData.gData.nBattleFieldReward[_nSelectedStage, 0] + 1 + " ~ " + (ScGData.gData.nBattleFieldReward[_nSelectedStage, 1] + 1) + ScLoadLanguage.gLoadLanguage.getString("tx_Grade") + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Item");
        }
    }

    public void SetSelectedStageUI()
    {
        // Every entry is first reset to grey with no outline and no background, so only the
        // selected stage ends up highlighted.
        for ( int i = 0; i < ScGData.gData.nBattleFieldDataRow; i++ )
        {
            _txBattleFieldName[ i ].GetComponent< Outline >().enabled = false;
            _txBattleFieldName[ i ].color = Color.grey;
            _objImgSelectBG[ i ].SetActive( false );
        }
            
        _txBattleFieldName[ _nSelectedStage ].GetComponent< Outline >().enabled = true;
        _txBattleFieldName[ _nSelectedStage ].color = Color.white;
        _objImgSelectBG[ _nSelectedStage ].SetActive( true );
    }

    /// <summary>
    /// Sets the images first, then places the slots, then updates the slot markers.
    /// </summary>
    public void SetTacticsArr()
    {
        SetTacticsArrImg();
        SetTacticsArrObj();

        SetTacticsButtonUI();
    }

    public void SetTacticsArrImg()
    {
        int i = 0;

        for ( ; i < 9; i++ )
        {
            // Marks all nine slots as empty. The name is a two-digit slot number, then "seq", then
            // ten zeros that a unit's sequence later replaces.
            _objTacticsArr[ i ].name = i.ToString( "00" ) + "seq0000000000";     
        }

        for ( i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++ )
        {
            for ( int j = 0; j < 9; j++ )
            {
                // Each owned unit goes into the slot whose index equals its team order for this
                // tactics slot. An order outside 0 to 8 matches no slot, so that unit is not
                // shown.
                if ( ScUserData.gUserData.nTeamOrder[ _nTacticsNum, i ] == j )
                {
                    // nDeployImgNum is a flat table with 11 entries per tactics slot. For example,
                    // tactics 1, slot 4 writes index 15.
                    ScUserData.gUserData.nDeployImgNum[ _nTacticsNum * 11 + j ] = ScUserData.gUserData.nImgNum[ i ];
                    _img_TacticsArr_Face[ j ].sprite = ScGData.gData.sp_UI[ "UnitFaceS" + ScUserData.gUserData.nImgNum[ i ] ];
                    _img_TacticsArr_Outline[ j ].sprite = ScUnitMenu.gUnitMenu.sp_OutLine_Tactics[j];
                    _img_TacticsArr_Face[ j ].color = Color.white;
                    _objTacticsArr[ j ].name = j.ToString( "00" ) + "seq" + ScUserData.gUserData.nUnitSeq[ i ];
                }
            }
        }

        for ( i = 0; i < 9; i++ )
        {
            // Characters 5 to 14 are the part after "NNseq". If they are still the ten zeros, no
            // unit was placed, and both images are made fully transparent.
            if ( _objTacticsArr[ i ].name.Substring( 5, 10 ) == "0000000000" )
            {
                _img_TacticsArr_Face[ i ].color = new Color( 1f, 1f, 1f, 0f );
                _img_TacticsArr_Outline[ i ].color = new Color( 1f, 1f, 1f, 0f );
            }
            else
            {
                _img_TacticsArr_Face[ i ].color = Color.white;
                _img_TacticsArr_Outline[ i ].color = Color.white;
            }
        }
    }

    public void SetTacticsArrObj()
    {
        int i = 0;
        string strTemp = string.Empty;
        
        for ( i = 0; i < 9; i++ )
        {
            // Joins the saved X and Z into a cell name, so X = 3, Z = 1 gives "img_Space31". The
            // pair "88" leaves the slot under its current parent.
            strTemp = ScUserData.gUserData.nTacticsX[_nTacticsNum,i].ToString() + ScUserData.gUserData.nTacticsZ[_nTacticsNum,i].ToString();

            if( strTemp == "88" )
            {
                continue;
            }

            _objTacticsArr[i].transform.SetParent( _TacticsBoard.transform.FindChild("img_Space" + strTemp ).transform );
            // A local Z of -1 places the slot just in front of its board cell.
            _objTacticsArr[i].transform.localPosition = new Vector3( 0.0f, 0.0f, -1.0f );
        }
    }

    public void SetTacticsButtonUI()
    {
        _objBtnTacticsSelect[ 0 ].SetActive( false );
        _objBtnTacticsSelect[ 1 ].SetActive( false );

        // Both markers are turned off first, so only the marker for the current slot stays on.
        // _nTacticsNum must be 0 or 1 here.
        _objBtnTacticsSelect[ _nTacticsNum ].SetActive( true );
    }

    public void EventBattleFieldMenu( int n )
    {
        ScSound.guSound.PlayButtonSound();

        switch ( n )
        {
            case btn_Tactics1:
                _nTacticsNum = 0;
                SetTacticsArr();
                // Saves the chosen slot right away. The save file itself is only written when a
                // battle starts.
                ScClientSaveData.gSaveData.nClientSaveData[ 2, 19 ] = 0;
                break;
            case btn_Tactics2:
                _nTacticsNum = 1;
                SetTacticsArr();
                ScClientSaveData.gSaveData.nClientSaveData[ 2, 19 ] = 1;
                break;
            case btn_TacticsMgr:
                _isSetBattleFieldMenu = true;
                ScUnitMenu.gUnitMenu.nTacticsNum = _nTacticsNum;
                // Pushes menu depth 1 onto MenuDepth, then opens the menu and top bar for whatever
                // is now on top of that list.
                ScGData.gData.MenuDepth.Add(1);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            case btn_BattleStart:
                if ( !CheckBattleStart() )
                {
                    // Returning here skips the save and the scene load when a check fails.
                    // CheckBattleStart has already shown the popup.
                    return;
                }

                ScClientSaveData.gSaveData.nClientSaveData[ 2, 20 ] = _nSelectedStage;

                ScBattleSelect.gBattleSelect.nTacticsNum = _nTacticsNum;

                ScUserData.gUserData.nClickMapNum = _nSelectedStage;
                ScGData.gData.nBattleType = 7;
                ScGData.gData.strChangeScenesName = "SnBattle";

                // Starts the loading coroutine on the loading object, giving it "SnBattle" and an
                // async load of "SnEmptyLoading". The battle settings above must be set before
                // this call.
                ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, "SnBattle", Application.LoadLevelAsync("SnEmptyLoading")));




                // Writes the save after the load has started, so the stage saved above and the
                // tactics slot chosen earlier are both stored.
                ScClientSaveData.gSaveData.SetWrite();
                break;
        }
    }

    public void EventBattleFieldList( int n )
    {
        ScSound.guSound.PlayButtonSound();

        // A list click only changes the in-memory stage. It reaches save data only when a battle
        // starts, and the list is not scrolled again.
        _nSelectedStage = n;

        SetBattleFieldInfo();
        SetSelectedStageUI();
    }

    /// <summary>
    /// Runs three checks in order. The first one that fails shows its popup and returns false.
    /// </summary>
    public bool CheckBattleStart()
    {
        if (ScUserData.gUserData.nGreenFlags < 1)
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughFlag"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughFlag"), 0);
            return false;
        }

        // A unit count equal to the cap for the current nUnitMax level blocks the start.
        if (ScUserData.gUserData.nNowAllUnitNum == ScGData.gData.nMaxUnit[ScUserData.gUserData.nUnitMax])
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughCharInven"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughCharInven"), 0);
            return false;
        }

        // There must be room for three more items. For example, with a cap of 50, 48 items gives
        // 51 > 50 and fails, while 47 passes.
        if (ScUserData.gUserData.nNowAllItemNum + 3 > ScGData.gData.nMaxItem[ScUserData.gUserData.nItemMax])
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughItemInven"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughItemInven"), 0);
            return false;
        }

        return true;
    }

    // get, set =========================================================
    public bool GetIsSetBattleFieldMenu()
    {
        return _isSetBattleFieldMenu;
    }
    public bool GetIsSetBattleFieldList()
    {
        return _isSetBattleFieldList;
    }
    public int GetBattleFieldTacticsNum()
    {
        return _nTacticsNum;
    }
    public int GetBattleFieldSelectStage()
    {
        return _nSelectedStage;
    }

    public void SetIsSetBattleFieldMenu( bool b )
    {
        _isSetBattleFieldMenu = b;
    }
    /// <summary>
    /// Passing false lets the next SetBattleFieldMenu call read save data again and redraw the
    /// whole screen.
    /// </summary>
    public void SetIsSetBattleFieldList( bool b )
    {
        _isSetBattleFieldList = b;
    }
}
