/*
 * Plays the full-screen result presentation for unit gacha draws, unit power-up, unit fusion and
 * item gacha, using one shared set of UI objects under the scene's "Direction" object. Awake finds
 * and caches those objects, then hides them. Each Play method switches on the pieces its
 * presentation needs and hides the rest. The unit flows are coroutines: they mark the pop-up as
 * open, wait for the server reply or the model asset, spawn the character through SetObjCharModel,
 * and end by opening a result pop-up on ScPopUpMenu. One model at a time lives in objCharModel,
 * and each unit flow destroys the previous one before building another.
 */
using UnityEngine;
using System.Collections;

public class ScDirection : MonoBehaviour {
#region Variables
	/// <summary>
	/// Set in Awake to the last instance awoken, so other scripts reach this component through it;
	/// it stays null until an Awake has run.
	/// </summary>
	public static ScDirection gDirection;
	public enum eMenu		// ScPopUpMenu.setUnitResultPopUp 의 nMenu
	{
		Evolution = 8,
	}
	//----------Directions-----------
	public GameObject Direction;
	public GameObject DirectionUI;
	public GameObject UnitCard;
	public GameObject objUnitCard01;
	public GameObject objUnitCard02;
	public GameObject objBlackBG;
	public GameObject objUnitGachaEff;
	public GameObject objUnitPos;
	/// <summary>
	/// The spawned character model; replaced by each unit result flow, but only hidden, not
	/// destroyed, by the item result.
	/// </summary>
	public GameObject objCharModel;
	public GameObject[] objUnitListCard;
	public GameObject objUnitResultEff;
	public GameObject objItemResultEff;
	//----------------------------------
#endregion


#region Unity Default Methods
	//--------------------------Unity Default Methods----------------------------
	void Awake () {
		gDirection = this;
		
		// GameObject.Find returns only active objects, so the Direction root must be active in the
		// scene when this runs; any child name not found makes the following .gameObject access
		// throw.
		Direction = GameObject.Find ("Direction");
		DirectionUI = Direction.transform.FindChild ("Gacha UI").gameObject;
		UnitCard = DirectionUI.transform.FindChild ("GachaCard").gameObject;
		objUnitCard01 = UnitCard.transform.FindChild ("Card01").gameObject;
		objUnitCard02 = UnitCard.transform.FindChild ("Card02").gameObject;
		objBlackBG = DirectionUI.transform.FindChild ("img_BG").gameObject;
		objUnitGachaEff = DirectionUI.transform.FindChild ("PfEffUI01").gameObject;
		objUnitResultEff = DirectionUI.transform.FindChild ("UnitResultEff").gameObject;
		objItemResultEff = DirectionUI.transform.FindChild ("ItemResultEff").gameObject;
		objUnitPos = DirectionUI.transform.FindChild ("UnitPos").gameObject;
		
		// Everything starts hidden; the Play methods turn on only what each result needs.
		Direction.SetActive (false);
		DirectionUI.SetActive (false);
		UnitCard.SetActive (false);
		objBlackBG.SetActive (false);
		objUnitGachaEff.SetActive (false);
		objUnitResultEff.SetActive (false);
		objItemResultEff.SetActive (false);
	}
	//---------------------------------------------------------------------------
#endregion


#region UnitGachaPopUpSet//-----------------------------------------------------
	//----------------------------------	
	//======單抽抽卡演出==============
	//Gacha - Result
	public IEnumerator PlayShopUnitGachaResult(int nShopItemID, int nNum){ 
		// Set before the first yield, so the pop-up state holds for the whole wait and animation.
		ScPopUpMenu.gPopUpMenu.isPopUpOn = true;
		ScPopUpMenu.gPopUpMenu.isBack = false;
		// Polls once per frame until the network manager reports the reply; there is no timeout.
		while ( !ScNetMgr.guNetMgr.GetIsServerComplete() ){
			yield return null;
		}
		ScSound.guSound.SoundPlay(9,3);
		int ii = 0;
		int nTemp = 0;
		int nTemp2 = 0;
		//----Destroy Previous Model OBJ-----
		if ( objCharModel != null ){
			Destroy ( objCharModel.gameObject );
		}
		//-----------------------------------
		//-----------Init Position-----------
		UnitCard.transform.localEulerAngles = Vector3.zero;
		//-----------------------------------
		//========Switch On Visible==========
		Direction.SetActive ( true );
		objBlackBG.SetActive ( true );
		objUnitGachaEff.SetActive ( true );
		DirectionUI.SetActive ( true );
		UnitCard.SetActive ( true );
		objUnitResultEff.SetActive ( false );
		objItemResultEff.SetActive ( false );
		//-----------------------------------
		
		//=======卡背顯示決定=======
		if ( nShopItemID < 20000 ){
			nTemp = int.Parse ( nShopItemID.ToString().Substring(3,1) );
			nTemp2 = 2;
		}
		else {
			nTemp = int.Parse ( nShopItemID.ToString().Substring(4,1) );
			nTemp2 = 1;
		}
		
		if ( nTemp > nTemp2 ){
			objUnitCard01.SetActive (false);
			objUnitCard02.SetActive (true);
		}
		else {
			objUnitCard01.SetActive (true);
			objUnitCard02.SetActive (false);
		}
		//-----------------------------------
		//=== 效果 從左往右送進來 ===
		StartCoroutine ( ScAnimation.gAnimation.AniGachaCardEffect(UnitCard) );

		//-----Wait 32Fs-----
		ii = 0;
		// The pause is counted in frames, so its length in seconds depends on frame rate; the card
		// turn below starts only after these 32 frames.
		while ( ii<32 ){
			yield return null;
			ii ++;
		}
		//-------------------

		StartCoroutine ( ScAnimation.gAnimation.AniObjRotationYFrame ( UnitCard, 0f, 90f, 15) );

		//-----Wait 18Fs-----
		ii = 0;
		while ( ii<18 ){
			yield return null;
			ii ++;
		}
		//-------------------
		//--------單抽/多抽------------
		if ( nNum == 1 ){
			//-------單抽亂數決定--------
			StartCoroutine ( SetUnitSingleGacha() );
		}
		else {
			//-------多抽亂數決定--------
			StartCoroutine ( SetUnitMultiGacha() );
		}
		//-----------------------------
	}

	//=====單抽角色Result PopUp設定=====
	public IEnumerator SetUnitSingleGacha(){
		// Repeats the server wait, so the method also works when started on its own.
		while ( !ScNetMgr.guNetMgr.GetIsServerComplete() ){
			yield return null;
		}
		//----------角色ID-----------
		int nUnitID = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr()[5].ToString() );
		//---------------------------
		//---------Get陣列序號---------
		int nUnitArrNum = ScGData.gData.GetUnitArrNum ( nUnitID );
		//-----------------------------
		//-----------Get模型編號---------
		int nUnitModelNum = ScGData.gData.nModelNum [ nUnitArrNum ];
		//-------------------------------
		//----------讀Asset--------
		StartCoroutine ( ScLoadAsset.gAsset.CharacterLoad (nUnitModelNum) );
		// Polls until CharacterLoad has filled the prefab slot; if it never does, this coroutine
		// never ends and no pop-up appears.
		while ( ScLoadAsset.gAsset.pfChar[ nUnitModelNum ] == null ){
			yield return null;
		}
		//-----------------------

		//---------------出現角色------------
		SetObjCharModel ( nUnitModelNum );
		//------------------------------------
		
		//========角色介紹PopUp設定========
		ScPopUpMenu.gPopUpMenu.setUnitResultPopUp ( nUnitArrNum, 0, 2, "ok" );
		//===============================
	}

	//=====多抽角色Result PopUp設定=====
	public IEnumerator SetUnitMultiGacha(){
		while ( !ScNetMgr.guNetMgr.GetIsServerComplete() ){
			yield return null;
		}
		//---------------------抽幾個角色？決定array row數目----------------------
		int nTempRow = (ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 6) / 2;
		//---------------建立tempArray-------------
		int[] nID = new int[nTempRow];
		
		//-------------------丟值-------------------
		for ( int a=0; a < nTempRow; a++ ){
			nID[a] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr()[5 + a*2].ToString() );
		}
		//---------------------------------------
		
		//------------Call PopUp---------------
		ScPopUpMenu.gPopUpMenu.SetMultiGachaPopUp ( nTempRow, nID );
		//-------------------------------------
	}
#endregion//--------------------------------------------------------------------



#region Unit Power Up PopUp Set//------------------------------------------------
	//-------------------
	//======Power Up Result!
	public IEnumerator PlayUnitPowerUpResult(string strResult, int nBaseUnitNum){ 
		ScPopUpMenu.gPopUpMenu.isPopUpOn = true;
		ScPopUpMenu.gPopUpMenu.isBack = false;
		//----Destroy Previous Model OBJ-----
		if ( objCharModel != null ){
			Destroy ( objCharModel.gameObject );
		}
		//-----------------------------------
		//---------------------------
		//------取得角色編號----------
		int nUnitID = ScUserData.gUserData.nID [ ScGData.gData.nCharaDetailNum ];
		//----------取得陣列序號----------
		int nUnitArrNum = ScGData.gData.GetUnitArrNum ( nUnitID );
		//----------取得模型編號----------
		int nUnitModelNum = ScGData.gData.nModelNum [ nUnitArrNum ];
		//-----------------------------
		//-----------Init Position-----------
		UnitCard.transform.localEulerAngles = Vector3.zero;
		//-----------------------------------
		//========Switch On Visible==========
		Direction.SetActive ( true );
		DirectionUI.SetActive ( true );
		objBlackBG.SetActive ( true );
		objUnitGachaEff.SetActive ( false );
		objItemResultEff.SetActive ( false );
		// Only the exact string "ok" gets the success effect and sound; any other value gets the
		// other sound and no effect, and strResult goes to the pop-up unchanged.
		if ( strResult == "ok" ){
			objUnitResultEff.SetActive ( true );
			ScSound.guSound.SoundPlay(10,3);
		}
		else {
			objUnitResultEff.SetActive ( false );
			ScSound.guSound.SoundPlay(11,3);
		}
		// This flow has no card animation, so the card stays hidden and the model appears
		// directly.
		UnitCard.SetActive ( false );
		//-----------------------------------
		//----------讀Asset--------
		StartCoroutine ( ScLoadAsset.gAsset.CharacterLoad (nUnitModelNum) );
		while ( ScLoadAsset.gAsset.pfChar[ nUnitModelNum ] == null ){
			yield return null;
		}
		//-----------------------

		//---------------出現角色------------
		SetObjCharModel ( nUnitModelNum );
		//------------------------------------

		//========角色介紹PopUp設定========
		ScPopUpMenu.gPopUpMenu.setUnitResultPopUp ( nUnitArrNum, ScUserData.gUserData.nPowerUpNum [ nBaseUnitNum ], 5, strResult );
		//===============================
	}
#endregion//--------------------------------------------------------------------

#region Unit Fusion PopUp Set//---------------------------------------------
	//======角色融合演出===========
	public IEnumerator PlayUnitFusionResult(int nMenu){ 
		// Follows the power-up flow, but it always plays the success effect and sound, and the
		// pop-up mode comes from nMenu, such as eMenu.Evolution (8).
		ScPopUpMenu.gPopUpMenu.isPopUpOn = true;
		ScPopUpMenu.gPopUpMenu.isBack = false;
		int ii = 0;
		//----Destroy Previous Model OBJ-----
		if ( objCharModel != null ){
			Destroy ( objCharModel.gameObject );
		}
		//-----------------------------------
		//-----------------------
		//------取得角色編號----------
		int nUnitID = ScUserData.gUserData.nID [ ScGData.gData.nCharaDetailNum ];
		//----------取得陣列序號----------
		int nUnitArrNum = ScGData.gData.GetUnitArrNum ( nUnitID );
		//----------取得模型編號----------
		int nUnitModelNum = ScGData.gData.nModelNum [ nUnitArrNum ];
		//-----------------------------
		//-----------Init Position-----------
		UnitCard.transform.localEulerAngles = Vector3.zero;
		//-----------------------------------
		//========Switch On Visible==========
		Direction.SetActive ( true );
		DirectionUI.SetActive ( true );
		objBlackBG.SetActive ( true );
		objUnitResultEff.SetActive ( true );
		objUnitGachaEff.SetActive ( false );
		objItemResultEff.SetActive ( false );
		UnitCard.SetActive ( false );
		//-----------------------------------
		ScSound.guSound.SoundPlay(10,3);
		//----------讀Asset--------
		StartCoroutine ( ScLoadAsset.gAsset.CharacterLoad (nUnitModelNum) );
		while ( ScLoadAsset.gAsset.pfChar[ nUnitModelNum ] == null ){
			yield return null;
		}
		//-----------------------

		//---------------出現角色------------
		SetObjCharModel ( nUnitModelNum );
		//------------------------------------

		//========角色介紹PopUp設定========
		ScPopUpMenu.gPopUpMenu.setUnitResultPopUp ( nUnitArrNum, 0, nMenu, "ok" );
		//===============================
	}
#endregion//--------------------------------------------------------------------

#region Item Gacha PopUp Set//--------------------------------------------------
	//======道具抽抽卡演出==============
	//-------------------
	//======Item Gacha Result!
	public void PlayItemGachaResult(){ 
		// Not a coroutine: it only swaps visibility, with no server wait or model load.
		ScPopUpMenu.gPopUpMenu.nExtraAction = 2;
		UnitCard.SetActive ( false );
		objUnitGachaEff.SetActive ( false );
		objUnitResultEff.SetActive ( false );
		// The model is hidden, not destroyed, so the next unit flow still finds it in objCharModel
		// and destroys it.
		if ( objCharModel != null ){
			objCharModel.SetActive ( false );
		}
		objItemResultEff.SetActive ( true );
		objBlackBG.SetActive ( true );
		DirectionUI.SetActive ( true );
		Direction.SetActive ( true );
	}
#endregion//--------------------------------------------------------------------

#region Play Unit Results Effects//---------------------------------------------
	public void SetObjCharModel(int n){
		// Needs pfChar[n] to be loaded already; each unit flow here waits for it before calling.
		objCharModel = Object.Instantiate ( ScLoadAsset.gAsset.pfChar[n] ) as GameObject;
		// Parented under DirectionUI so it is hidden along with the UI, then placed at objUnitPos
		// in world space.
		objCharModel.transform.SetParent ( DirectionUI.transform );
		objCharModel.transform.position = objUnitPos.transform.position;
		objCharModel.transform.localEulerAngles = new Vector3 ( 0f, 180f, 0 );
		//--確認ScaleRotation是否有資料，沒的話用預設DirectionPosition。
		if ( ScGData.gData.vDetailUnisScale[n] != new Vector3 (0,0,0) ){
			objCharModel.transform.localScale *= ScGData.gData.vDetailUnisScale[n].x * 0.8f;
		}
		else {
			objCharModel.transform.localScale *= 2;
		}
		
		// A stored rotation is applied as world angles and replaces the 180-degree turn above;
		// with no entry, the model copies objUnitPos's world rotation.
		if ( ScGData.gData.vDetailUnisRotation[n] != new Vector3 (0,0,0) ){
			objCharModel.transform.eulerAngles = ScGData.gData.vDetailUnisRotation[n];
		}
		else {
			objCharModel.transform.eulerAngles = objUnitPos.transform.eulerAngles;
		}
	}
#endregion//--------------------------------------------------------------------
}
