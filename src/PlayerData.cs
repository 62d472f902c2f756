/*
 * Tracks one racer around a looping waypoint list taken from the RaceData on the WaypointMaster
 * object. Update advances the target waypoint once the car reaches it and measures how far the car
 * is along the current segment. It folds lap, segment index and that fraction into one progress
 * value, and adds race and lap time while Globals.raceIsOn is set. nextWaypoint counts laps, keeps
 * the best lap and handles the finish. Start must run RestartRace before Update's math, which
 * needs both prevWP and currentWP.
 */
using UnityEngine;
using System;

public class PlayerData : MonoBehaviour {

    protected float _destination;
    public float destination {
        get { return _destination; }
    }

    protected RaceData _raceData;
    protected int _lap = 0;
    public int lap {
        get { return _lap; }
    }

    
    protected float _lapTime = -1f;
    public float lapTime {
        get { return _lapTime; }
    }

    protected float _raceTime = 0f;
    public float raceTime {
        get { return _raceTime; }
    }

    /// <summary>
    /// 10000000 marks that no lap has been recorded; bestLap then reports -1, which formatTime
    /// shows as dashes.
    /// </summary>
    protected float _bestLap = 10000000;
    public float bestLap {
        get {
            if (_bestLap == 10000000)
                return -1;
            return _bestLap;
        }
    }

    protected float _nextDIR = 0f;
    public float nextDIR {
        get { return _nextDIR; }
    }

    protected bool _playerFinished = false;
    public event Action<bool> FinishedRace;

    public bool playerFinished {
        get { return _playerFinished; }
    }

    protected MCar _car;

    public Vector3 segmentPos;
    protected GameObject go;

    public Transform currentWP = null;
    public Transform CurrentWaypoint
    {
        get
        {
            return currentWP;
        }
    }

    public Transform NextWaypoint
    {
        get
        {
            int next = currentWP_index + 1;
            if(next >= _raceData.waypoints.Length)
            {
                next = 0;
            }
            return _raceData.waypoints[next];
        }
    }

    protected Transform prevWP = null;
    protected int prevWP_ind;
    protected int currentWP_index;
    public Vector3 relTr;
    protected Vector3 relativePos;
    public float segmentProgress;

    public Color _Color;
    public string _SpriteIconName;

    void Start () {
        _raceData = GameObject.FindGameObjectWithTag("WaypointMaster").GetComponent<RaceData>();
        go = GameObject.Find("DummyHelper");
        _car = GetComponent<MCar>();

        RestartRace();
    }
	

	void Update () {
        if (currentWP) {
            relTr = currentWP.InverseTransformPoint(this.transform.position);
            // The current waypoint counts as reached once the car lies on the negative-z side of
            // that waypoint's local frame.
            if (relTr.z < 0f) {
                nextWaypoint();
            }

            relativePos = this.transform.InverseTransformPoint( currentWP.position );

            // Gives the segment heading from prevWP to currentWP in degrees, measured from +z
            // toward +x.
            float a = MathExt.Atan2Deg( currentWP.position.x - prevWP.position.x, currentWP.position.z - prevWP.position.z);


            float trackDist = Vector2.Distance( new Vector2( currentWP.position.x, currentWP.position.z), new Vector2( prevWP.position.x, prevWP.position.z) );
            if(go != null)
            {
                // The shared DummyHelper is placed at prevWP and turned along the segment, so the
                // car's local z in its frame is the distance covered along that segment. Without
                // DummyHelper, segmentPos keeps its last value.
                go.transform.position = prevWP.position;
                go.transform.eulerAngles = new Vector3( 0f, a, 0f );

                segmentPos = go.transform.InverseTransformPoint( this.transform.position );
            }
            segmentProgress = segmentPos.z / trackDist;

            // For example, 10 waypoints, lap 1, prevWP_ind 3 and segmentProgress 0.4 give 10 + 3 +
            // 0.4 = 13.4.
            _destination = _lap * ( _raceData.waypoints.Length ) + (prevWP_ind) + segmentProgress;



            

        }
       
        if( Globals.raceIsOn )
        {
            _raceTime += Time.deltaTime;

            if( _lap > 0 )
            {
                _lapTime += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Resets only the waypoint targets: waypoint 0 becomes current and the last waypoint becomes
    /// previous. Lap, times and finish state keep their values.
    /// </summary>
    public void RestartRace() {
        currentWP_index = 0;

        currentWP = _raceData.waypoints[ currentWP_index ];
        prevWP_ind = getPrevWP_index();

        prevWP = getPrevWP();
    }

    private int getPrevWP_index() {
        if (_raceData.waypoints != null && currentWP != null) {
            int ind = MathExt.IndexOf(_raceData.waypoints, currentWP);
            int prevInd = ind - 1;

            if (prevInd < 0)
                prevInd = _raceData.waypoints.Length - 1;

            return prevInd;
        }

        return -1;
    }

    public Transform getPrevWP() {
        return _raceData.waypoints[getPrevWP_index()];
    }


    private int getNextWP_index() {
        if (_raceData.waypoints != null && currentWP != null) {
            int ind = MathExt.IndexOf(_raceData.waypoints, currentWP);
            int nextInd = ind + 1;

            if (nextInd >= _raceData.waypoints.Length)
                nextInd = 0;

            return nextInd;
        }

        return -1;
    }

    public Transform getNextWP() {
        return _raceData.waypoints[getNextWP_index()];
    }

    public void nextWaypoint() {
        currentWP_index++;

        if (currentWP_index >= _raceData.waypoints.Length) {
            currentWP_index = 0;
        }

        // An index of 1 means waypoint 0 was just passed, so this is the lap line. The first pass
        // moves _lap from 0 to 1 and starts lap timing.
        if (currentWP_index == 1)
        {
            _lap++;

            // set the best lap time to the last lap, if it was shorter
            if (_lapTime < _bestLap && _lap > 1)
                _bestLap = _lapTime;
            if( _lap > 0 )
            {
                _lapTime = 0f;
            }

            _raceData.checkElimination();

            // With Globals.numberOfLaps set to 3, the crossing that makes _lap 4 finishes the
            // race. _playerFinished keeps this block from running twice.
            if (_lap > Globals.numberOfLaps && !_playerFinished)
            {
                _playerFinished = true;
                Globals.lastFinished++;
                
                //Puts AI way far
                _lap += (10 + Globals.lastFinished);

                if( _car.is_player )
                {
                    Globals.playerFinishedRace();

					_car.is_player = false;
                    if (_raceData.positions[0] > 1)
                    {
                        if(FinishedRace != null)
                            FinishedRace(false);
                    }
                    else {
                        if(FinishedRace != null)
                            FinishedRace(true);
                        
                        int maxAllowedLevel = PlayerPrefs.GetInt("max");
                        // The stored max rises only when the current level equals it, so replaying
                        // an earlier level unlocks nothing.
                        if (maxAllowedLevel == Globals.level) {
                            PlayerPrefs.SetInt("max", Globals.level+1);
                            PlayerPrefs.Save();
                        }
                    }
                }
            }
        }
        currentWP = _raceData.waypoints[currentWP_index];
        prevWP_ind = getPrevWP_index();
        prevWP = getPrevWP();

        // Every waypoint needs a Waypoint component, or this lookup fails.
        _nextDIR = currentWP.GetComponent<Waypoint>().nextDir;
    }
}
