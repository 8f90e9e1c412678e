/*
 * Drives the battle camera. During play it either eases toward a fixed overview or frames the
 * player's living units. After a battle, two result routines run in sequence. ResultCameraEff1
 * pans to the last unit and then stages the first unit for display. ResultCameraEff2 then flies to
 * the pose Eff1 stored in the shared result fields. Each routine is called repeatedly and returns
 * true when done. Several movement helpers step toward targets by a fixed or per-frame fraction,
 * so they only converge over many calls.
 */
using UnityEngine;

public class ScCamera : MonoBehaviour {
    float Speed;
    float _fZoomSpeed0;
    float _fTimeDeltaTime;


    public static ScCamera guTouchCamera;
    
    int _nLastCount;
    int _nLastUnitIdnex;
    int ResultEffState;
    int _nFocusUnit;
    bool _isSkillZoom;
    float _fAddX;
    float _fCameraMoveMaxGapX = 20f;
    float _fCameraMoveMinGapX = 10f;
    float _fCameraMinZoom = 12f;
    float _fCameraMaxZoom = 30f;
    float _fCameraMaxX;
    float _fCameraMinX;
    float _fCameraGapX;
    Vector2 _vNowPos;
    Vector2 _vPrePos;
    Vector3 _vMovePos;
    Vector3 _vResultPos;
    Vector3 _vTargetPos;
    Quaternion _vResultRot;
    Camera _MainCamera;
    float _fFieldOfView;

    void Start() {

        guTouchCamera = this;
        _nFocusUnit = -1;
        _isSkillZoom = false;
        _nLastUnitIdnex = 0;
        // Fixed step of about 1/30 second, used by MathCameraMove so its speed does not depend on
        // the real frame rate.
        _fTimeDeltaTime = 0.0333f;
        _MainCamera = transform.GetComponent<Camera>();
    }

    public void SetCamera() {

        Speed = 0.008325f;
        _fZoomSpeed0 = 0.15f;
        _fCameraMaxX = 0f;
        _fCameraMinX = 0f;
        _fCameraGapX = 0f;
        _vNowPos = Vector2.zero;
        _vPrePos = Vector2.zero;
        _vMovePos = Vector3.zero;
    }

    public void MathAutoCameraZoomInOut() {

        int i = 0;
        int j = 0;
        int nAliveUnitCnt = 0;

        if ( !ScUnitMain.guUnitMain.isHeroView ) {

            // Vector3.Lerp on the x component alone works as a scalar lerp here: each call moves
            // the field of view 20% of the way to 24.
            _MainCamera.fieldOfView = Vector3.Lerp( new Vector3( _MainCamera.fieldOfView, 0f, 0f ), new Vector3( 24f, 0f, 0f ), 0.2f ).x;
            transform.position = Vector3.Lerp( transform.position, new Vector3( 51f, 50f, -16.2f ), 0.15f );
            transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.Euler( new Vector3( 52.6f, 43.696f, 0f ) ), 0.15f );
        } else {

            // The first pass only counts living non-enemy units to size the buffers. The second
            // pass must apply the same filters, or j would run past the arrays.
            for ( i = 0; i < ScUnitMain.guUnitMain.GetAllUnitCount(); i++ ) {

                if ( ScUnitMain.guUnitMain.GetUnit()[i].GetIsDead() )
                    continue;
                if ( ScUnitMain.guUnitMain.GetUnit()[i].GetTeamNumber() == (int)ETEAM.ENEMY ) {

                    continue;
                }
                nAliveUnitCnt++;
            }
            if ( nAliveUnitCnt == 0 )
                return;
            float[] fXbuf = new float[nAliveUnitCnt];
            float[] fZbuf = new float[nAliveUnitCnt];

            float fXmin = 0f, fXmax = 0f, fMinZ = 0f, fMaxZ = 0f;
            Vector3 minV = Vector3.zero, maxV = Vector3.zero;

            for ( i = 0; i < ScUnitMain.guUnitMain.GetAllUnitCount(); i++ ) {

                if ( ScUnitMain.guUnitMain.GetUnit()[i].GetIsDead() )
                    continue;
                if ( ScUnitMain.guUnitMain.GetUnit()[i].GetTeamNumber() == (int)ETEAM.ENEMY ) {

                    continue;
                }
                fXbuf[j] = ScUnitMain.guUnitMain.GetUnit()[i].GetObjPos().x;
                fZbuf[j] = ScUnitMain.guUnitMain.GetUnit()[i].GetObjPos().z;
                j++;
            }
            // X and z are sorted separately, so min and max are the corners of a bounding box, not
            // positions of actual units.
            ScUnitMain.guUnitMain.SerchSort( ref fXbuf, nAliveUnitCnt );
            ScUnitMain.guUnitMain.SerchSort( ref fZbuf, nAliveUnitCnt ); ;
            fXmin = fXbuf[0];
            fMinZ = fZbuf[0];
            fXmax = fXbuf[nAliveUnitCnt - 1];
            fMaxZ = fZbuf[nAliveUnitCnt - 1];

            minV = new Vector3( fXmin, 0f, fMinZ );
            maxV = new Vector3( fXmax, 0f, fMaxZ );
            // Field of view eases toward the box diagonal and is then clamped. For example, units
            // at (10,0) and (20,10) give a diagonal of about 14.1, which clamps up to 15.
            _MainCamera.fieldOfView = Vector3.Lerp( new Vector3( _MainCamera.fieldOfView, 0f, 0f ), new Vector3( Vector3.Distance( minV, maxV ), 0f, 0f ), 0.05f ).x;
            _MainCamera.fieldOfView = Mathf.Clamp( _MainCamera.fieldOfView, 15f, 20f );

            // Camera targets the box centre minus fixed offsets: a centre of (15,5) gives x =
            // -10.22425 and z = -22.22425, at height 30 and pitch 40.
            float x = minV.x + ( maxV.x - minV.x ) * 0.5f - 25.22425f;
            float z = minV.z + ( maxV.z - minV.z ) * 0.5f - 27.22425f;
            transform.position = Vector3.Lerp( transform.position, new Vector3( x, 30, z ), 0.15f );
            transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.Euler( new Vector3( 40, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z ) ), 0.15f );
        }
    }
    /// <summary>
    /// 스킬사용을 위한 카메라 줌인아웃 부분입니다.
    /// </summary>
    public void SetSkillZoomEffect( bool b, int n ) {

        if ( b ) {

            // Focus unit changes only when zoom turns on; turning it off leaves the last focused
            // index in place.
            _nFocusUnit = n;
        }
        _isSkillZoom = b;
        ScUnitMain.guUnitMain.GetSkillFocusEff().SetActive( b );
    }

    public bool ResultCameraEff1( int nLastIndex ) {

        // Frame counter across calls: once it passes 80, the effect is finished and returns true
        // straight away.
        if ( this._nLastCount > 80 )
            return true;
        _nLastCount++;
        if ( this._nLastCount == 1 ) {

            ScUnitMain.guUnitMain.SetIsResult( true );
            // Only the target's x is used; y and z stay the camera's own, so the camera pans
            // sideways while looking at the unit.
            this._vResultPos = ScUnitMain.guUnitMain.GetUnit()[nLastIndex].GetObjPos();
            this._vResultPos.y = transform.position.y;
            this._vResultPos.z = transform.position.z;
            transform.LookAt( ScUnitMain.guUnitMain.GetUnit()[nLastIndex].GetObjPos() );
            _nLastUnitIdnex = ScUnitMain.guUnitMain.SearchFirstUnit();
            // Slows the game to 0.6 during the pan; the final branch restores 1.
            Time.timeScale = 0.6f;
        }
        // Each call closes 5% of the gap and zooms toward 6 until within 0.04 or the counter
        // reaches 80.
        if ( Vector3.Distance( this._vResultPos, transform.position ) > 0.04f && this._nLastCount < 80 ) {

            transform.position = Vector3.Lerp( transform.position, this._vResultPos, 0.05f );
            transform.LookAt( ScUnitMain.guUnitMain.GetUnit()[nLastIndex].GetObjPos() );
            transform.GetComponent<Camera>().fieldOfView = Vector3.Lerp( new Vector3( transform.GetComponent<Camera>().fieldOfView, 0f, 0f ), new Vector3( 6f, 0f, 0f ), 0.05f ).x;
            return false;
        } else {

            Time.timeScale = 1f;
            ResultEffState = 1;
            _MainCamera.nearClipPlane = 1f;
            // Stages the first unit found at a fixed spot, 1.2 times larger and turned to face the
            // camera. It also stores the position and rotation that ResultCameraEff2 flies to
            // next.
            ScUnitMain.guUnitMain.GetUnit()[_nLastUnitIdnex].SetObjPos( new Vector3( 60f, 0f, -20f ) );
            ScUnitMain.guUnitMain.GetUnit()[_nLastUnitIdnex].GetObjUnit().transform.localScale *= 1.2f;
            ScUnitMain.guUnitMain.GetUnit()[_nLastUnitIdnex].GetObjUnit().transform.eulerAngles = new Vector3( 0, 180, 0 );
            this._vResultPos = new Vector3( 60f, 2f, -32f );
            this._vResultRot.eulerAngles = new Vector3( 0f, 0f, 0f );
            this._vTargetPos = ScUnitMain.guUnitMain.GetUnit()[_nLastUnitIdnex].GetObjPos();
            this._vTargetPos.y = 1.5f;
            this._nLastCount++;
        }
        return true;
    }

    public bool ResultCameraEff2( int nLastIndex ) {

        float fSpeed = 4.5f;

        // Lerp factor and stop threshold share one per-frame step. At 60 fps that is about 0.075,
        // so it stops once the remaining distance is within one step. It depends on
        // ResultCameraEff1 having set the target pose first.
        if ( Vector3.Distance( this._vResultPos, transform.position ) > Time.deltaTime * fSpeed ) {

            transform.position = Vector3.Lerp( transform.position, _vResultPos, Time.deltaTime * fSpeed );
            transform.rotation = Quaternion.Lerp( transform.rotation, this._vResultRot, Time.deltaTime * fSpeed );
            transform.GetComponent<Camera>().fieldOfView = Vector3.Lerp( new Vector3( transform.GetComponent<Camera>().fieldOfView, 0f, 0f ), new Vector3( 24f, 0f, 0f ), Time.deltaTime * fSpeed ).x;
            return false;
        }
        return true;
    }

    public void MathCameraMove( Vector3 pos1, Vector3 pos2 ) {

        float fdistance = Vector3.Distance( pos1, pos2 );
        Vector3 dir3 = ( pos1 - pos2 ).normalized;

        // The step is 0.0333 × 16 ≈ 0.53 units toward pos1. If the distance is smaller than one
        // step, nothing moves and the wave-start flag stays set.
        if ( fdistance >= _fTimeDeltaTime * 16f && fdistance > 0f ) {

            transform.position += new Vector3( dir3.x * ( _fTimeDeltaTime * 16f ), dir3.y * ( _fTimeDeltaTime * 16f ), dir3.z * ( _fTimeDeltaTime * 16f ) );
            _MainCamera.fieldOfView = Vector3.Lerp( new Vector3( _MainCamera.fieldOfView, 0f, 0f ), new Vector3( 25f, 0f, 0f ), _fTimeDeltaTime * 5f ).x;
            ScUnitMain.guUnitMain.SetIsWaveStart( false );
        }
    }

    public Vector3 GetZoomInOutPos( Vector3 vPos ) {

        int i = 0;
        int j = 0;
        int AliveUnitCnt = 0;

        // Unlike the auto zoom, units from both teams count here, provided they have a unit object
        // and are alive.
        for ( i = 0; i < ScUnitMain.guUnitMain.GetAllUnitCount(); i++ ) {

            if ( ScUnitMain.guUnitMain.GetUnit()[i].GetObjUnit() != null && ScUnitMain.guUnitMain.GetUnit()[i].GetIsDead() == false ) {

                AliveUnitCnt++;
            }
        }

        float[] fXbuf = new float[AliveUnitCnt];
        float[] fZbuf = new float[AliveUnitCnt];


        float fXmin = 0, fXmax = 0, fMinZ = 0, fMaxZ = 0;
        Vector3 minV = Vector3.zero, maxV = Vector3.zero;

        for ( i = 0; i < ScUnitMain.guUnitMain.GetAllUnitCount(); i++ ) {

            if ( ScUnitMain.guUnitMain.GetUnit()[i].GetObjUnit() == null )
                continue;
            if ( ScUnitMain.guUnitMain.GetUnit()[i].GetIsDead() == true ) {

                continue;
            }
            fXbuf[j] = ScUnitMain.guUnitMain.GetUnit()[i].GetObjPos().x;
            fZbuf[j] = ScUnitMain.guUnitMain.GetUnit()[i].GetObjPos().z;
            j++;
        }
        ScUnitMain.guUnitMain.SerchSort( ref fXbuf, AliveUnitCnt );
        ScUnitMain.guUnitMain.SerchSort( ref fZbuf, AliveUnitCnt ); ;
        fXmin = fXbuf[0];
        fMinZ = fZbuf[0];
        fXmax = fXbuf[AliveUnitCnt - 1];
        fMaxZ = fZbuf[AliveUnitCnt - 1];

        minV = new Vector3( fXmin, 0f, fMinZ );
        maxV = new Vector3( fXmax, 0f, fMaxZ );

        float x = minV.x + ( maxV.x - minV.x ) * 0.5f - 25.22425f;
        float z = minV.z + ( maxV.z - minV.z ) * 0.5f - 27.22425f;
        // The clamped box diagonal is stored for the caller to zoom to, rather than applied
        // directly to the camera.
        this._fFieldOfView = Mathf.Clamp( Vector3.Distance( minV, maxV ), 10f, 30f );

        // Same centre-minus-offset framing as the auto zoom, but the caller's height is kept.
        return new Vector3( x, vPos.y, z );
    }

    public void   SetAddX( float f ) { _fAddX = f; }
    public bool   GetSkillZoom() { return this._isSkillZoom; }
    public int    GetFocusUnit() { return this._nFocusUnit; }
    public void   SetCameraGapX( float f ) { this._fCameraGapX = f; }
    public void   SetCameraMinZoom( float f ) { this._fCameraMinZoom = f; }
    public void   SetCameraMaxZoom( float f ) { this._fCameraMaxZoom = f; }
    public void   SetCameraMoveMinGapX( float f ) { this._fCameraMoveMinGapX = f; }
    public void   SetCameraMoveMaxGapX( float f ) { this._fCameraMoveMaxGapX = f; }
    /// <summary>
    /// Unlike SetSkillZoomEffect, this changes only the flag and leaves the focus effect object
    /// untouched.
    /// </summary>
    public void   SetSkillZoom( bool b ) { this._isSkillZoom = b; }
    public void   SetFocusUnit( int n ) { this._nFocusUnit = n; }
}
