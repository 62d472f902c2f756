using UnityEngine;

/// <summary>
/// The track's waypoints in order and the racers' places; on the object tagged "WaypointMaster".
/// </summary>
public class RaceData : MonoBehaviour
{
    public Transform[] waypoints;
    /// <summary>
    /// positions[i] is racer i's place, 1 for the leader.
    /// </summary>
    public int[] positions;

    /// <summary>
    /// The player's first.
    /// </summary>
    [SerializeField]
    private PlayerData[] _racers;
    [SerializeField]
    private bool _eliminationRace;

    private int _eliminationLap = 1;

    private void Awake()
    {
        positions = new int[_racers.Length];
    }

    /// <summary>
    /// After the racers' Update, so that the places follow this frame's progress.
    /// </summary>
    private void LateUpdate()
    {
        UpdatePositions();
    }

    /// <summary>
    /// Called as a racer starts a lap. In an elimination race, each lap the leader completes before
    /// the last one switches off the last racer still in the race.
    /// </summary>
    public void checkElimination()
    {
        UpdatePositions();

        int leaderLap = 0;
        foreach (PlayerData racer in _racers)
        {
            leaderLap = System.Math.Max(leaderLap, System.Math.Min(racer.lap, Globals.numberOfLaps));
        }
        if (!_eliminationRace || leaderLap <= _eliminationLap)
        {
            return;
        }
        _eliminationLap = leaderLap;

        int last = -1;
        for (int i = 0; i < _racers.Length; i++)
        {
            if (_racers[i].gameObject.activeSelf && (last < 0 || positions[i] > positions[last]))
            {
                last = i;
            }
        }
        _racers[last].gameObject.SetActive(false);
    }

    private void UpdatePositions()
    {
        for (int i = 0; i < _racers.Length; i++)
        {
            positions[i] = 1;
            for (int j = 0; j < _racers.Length; j++)
            {
                float ahead = _racers[j].destination - _racers[i].destination;
                if (ahead > 0f || (ahead == 0f && j < i))
                {
                    positions[i]++;
                }
            }
        }
    }
}
