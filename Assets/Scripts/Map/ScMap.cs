/*
 * Holds a battle map's instance and the arrays that describe its waves, enemies, friends and event
 * groups, reached through the static guMap set in Awake. Start allocates ten-slot event arrays,
 * while SetMap sizes the enemy and friend arrays from ScUnitMain's counts, instantiates the map
 * prefab and sets the parse flag. The getters return the arrays themselves, so callers that write
 * into them change this map's shared state.
 */
using UnityEngine;

public class ScMap : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it points at the last ScMap to wake.
    /// </summary>
    public static ScMap guMap;

    GameObject _objMap;

    GameObject[,] _objEvt;

    /// <summary>
    /// 0 until SetMap finishes, then 1; GetisMapParse exposes it so other scripts can wait for the
    /// map.
    /// </summary>
    int _nisMapParse;
    int _nEvtAllGroupCnt;

    int[] _nFriendImgNum;
    int[] _nEnemyId;

    int[] _nEnemyLv ;
    int[] _nWaveNum;

    int[] _nEvtGroup;
    int[] _nEvtType;

    int[] _nEvtGroupDataMaxNum;
    int[] _nIsEvtState;
    int[,] _nEvtObjKind;

    Vector3[] _vWavePos;

    Vector3[] _vEnemyPos;

    Quaternion[] _qEnemyRot;
    
    void Awake() {
        guMap = this;
        _nisMapParse = 0;
    }

    void Start() {
        _objMap = null;
        // Event storage is fixed at ten groups of ten objects; a setter given an index outside 0
        // to 9 throws IndexOutOfRangeException.
        _objEvt = new GameObject[10, 10];
        _nEvtAllGroupCnt = 0;
        _nEvtGroup = new int[10];
        _nEvtType = new int[10];
        _nEvtObjKind = new int[10, 10];
        _nEvtGroupDataMaxNum = new int[10];
        _nIsEvtState = new int[10];

        for(int i = 0; i < 10; i++) {
            _nEvtGroup[i] = 0;
            _nEvtType[i] = 0;
            _nIsEvtState[i] = 0;
            _nEvtGroupDataMaxNum[i] = 0;
        }
    }

    public void SetMap() {
        // Four wave positions at fixed x values along the same z line.
        _vWavePos = new Vector3[4];
        _vWavePos[0] = new Vector3(30, 0, 13.8f);
        _vWavePos[1] = new Vector3(58, 0, 13.8f);
        _vWavePos[2] = new Vector3(75, 0, 13.8f);
        _vWavePos[3] = new Vector3(40, 0, 13.8f);

        // Per-unit arrays are sized from ScUnitMain's counts at call time and stay null until
        // SetMap runs, so SetFriendImgNum and the enemy getters depend on it.
        _nFriendImgNum = new int[ScUnitMain.guUnitMain.GetFriendCount()];

        _vEnemyPos = new Vector3[ScUnitMain.guUnitMain.GetEnemyCount()];
        _qEnemyRot = new Quaternion[ScUnitMain.guUnitMain.GetEnemyCount()];
        _nEnemyId = new int[ScUnitMain.guUnitMain.GetEnemyCount()];
        _nEnemyLv = new int[ScUnitMain.guUnitMain.GetEnemyCount()];
        _nWaveNum = new int[ScUnitMain.guUnitMain.GetEnemyCount()];

        _objMap = Instantiate(ScLoadAsset.gAsset.pfMap) as GameObject;

        _nisMapParse = 1;
    }

    public GameObject GetMap() {
        return _objMap;
    }

    public GameObject[,] GetEvtObj() {
        return _objEvt;
    }

    public Quaternion[] GetEnemyRot() {
        return _qEnemyRot;
    }

    public Vector3[] GetEnemyPos() {
        return _vEnemyPos;
    }

    public Vector3[] GetWavePos() {
        return _vWavePos;
    }

    public int GetisMapParse() {
        return _nisMapParse;
    }

    public int GetEvtAllGroupCnt() {
        return _nEvtAllGroupCnt;
    }

    public int[] GetEnemyId() {
        return _nEnemyId;
    }

    public int[] GetEnemyLv() {
        return _nEnemyLv;
    }

    public int[] GetEnemyWaveNum() {
        return _nWaveNum;
    }

    public int[] GetFriendImgNum() {
        return _nFriendImgNum;
    }

    public int[] GetEvtGroupDataMaxNum() {
        return _nEvtGroupDataMaxNum;
    }

    public int[] GetIsEvtState() {
        return _nIsEvtState;
    }

    public int[] GetEvtType() {
        return _nEvtType;
    }

    public int[,] GetEvtObjKind() {
        return _nEvtObjKind;
    }

    public void SetFriendImgNum(int data, int Index) {
        _nFriendImgNum[Index] = data;
    }

    public void SetEvtAllGroupCnt(int cnt) {
        _nEvtAllGroupCnt = cnt;
    }

    public void SetEvtType(int arrnum, int data) {
        _nEvtType[arrnum] = data;
    }

    public void SetEvtGroupDataMaxNum(int arrnum, int data) {
        _nEvtGroupDataMaxNum[arrnum] = data;
    }

    public void SetIsEvtState(int arrnum, int data) {
        _nIsEvtState[arrnum] = data;
    }
}
