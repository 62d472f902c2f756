/*
 * Handles the player's pause and reset buttons from UniversalInput once per frame; cars with
 * is_player false ignore them.
 */
using UnityEngine;

public class MCar : MonoBehaviour
{
    public bool is_player;

    private PlayerData _playerData;

    private void Start()
    {
        // Looked up in Start, which runs before the first Update, so the reset branch can use it.
        _playerData = GetComponent<PlayerData>();
    }

    /// <summary>
    /// ResetKey puts the car on the waypoint it last passed, facing the next one.
    /// </summary>
    private void Update()
    {
        if (!is_player)
        {
            return;
        }

        if (UniversalInput.PauseKey)
        {
            // Cleared on reading, so one press toggles pause only once.
            UniversalInput.PauseKey = false;
            if (Globals.paused)
            {
                Globals.unpause(true);
            }
            else
            {
                Globals.pause();
            }
        }

        if (UniversalInput.ResetKey)
        {
            UniversalInput.ResetKey = false;
            Transform lastPassed = _playerData.getPrevWP();
            Vector3 along = _playerData.CurrentWaypoint.position - lastPassed.position;
            transform.position = lastPassed.position;
            // Faces the car along the line from the last passed waypoint to the current one.
            transform.eulerAngles = new Vector3(0f, MathExt.Atan2Deg(along.x, along.z), 0f);
        }
    }
}
