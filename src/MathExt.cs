/*
 * Small static helpers for rectangle, lookup, line-distance, angle and race-time text
 * calculations.
 */
using UnityEngine;

public static class MathExt
{
    public static Rect ShadowRect( Rect rect, float shadow ) {
        // Shifts the position and also grows the size by shadow. For example, (10, 10, 100, 20)
        // with shadow 2 becomes (12, 12, 102, 22).
        return new Rect( rect.x + shadow, rect.y + shadow, rect.width + shadow, rect.height + shadow );
    }

    public static int IndexOf(Object[] objs, Object obj)
    {
        int id = -1;
        for(int i = 0; i < objs.Length; i++)
            if(objs[i] == obj)
            {
                id = i;
                break;
            }
        return id;
    }

    // returns distance from point P to line between A and B
    public static float DistanceFromLine(Vector2 P, Vector2 A, Vector2 B)
    {
        // Divides the cross product of AB and AP by the length of AB, giving the distance to the
        // infinite line through A and B. For P (0,1), A (0,0) and B (2,0), the result is 2 / 2 =
        // 1.
        return Mathf.Abs( ( B.x - A.x ) * ( A.y - P.y ) - ( A.x - P.x ) * ( B.y - A.y ) ) / Mathf.Sqrt( Mathf.Pow( B.x - A.x, 2 ) + Mathf.Pow( B.y - A.y, 2 ) );
    }

    // same as above, but for individual coordinates
    public static float DistanceFromLine(float Px, float Py, float Ax, float Ay, float Bx, float By)
    {
        return Mathf.Abs( (Bx-Ax)*(Ay-Py) - (Ax-Px)*(By-Ay) ) / Mathf.Sqrt( Mathf.Pow(Bx-Ax,2) + Mathf.Pow(By-Ay,2) );
    }

    public static float Atan2Deg(float y, float x)
    {
		float angle = Mathf.Atan2(y, x);
        angle *= Mathf.Rad2Deg;

        // Moves Atan2's -180 to 180 range into 0 to 360. For example, y -1 and x 0 gives -90,
        // which becomes 270.
        if (angle < 0)
            angle += 360;

        return angle;
    }

    /// <summary>
    /// Time is in seconds; a negative value means no time and shows "--:--:--".
    /// </summary>
    public static string formatTime(float time)
    {
        if(time < 0)
            return "--:--:--";

        int totalMillis = Mathf.FloorToInt(time * 1000);

        int seconds = totalMillis/1000;
        totalMillis = totalMillis % 1000;

        int minutes = seconds/60;
        seconds = seconds % 60;


        // The third field is hundredths, not milliseconds. For 75.456 s, the value 75456 splits
        // into 75 s and 456, then into 1 min 15 s and 45, giving "01:15:45".
        totalMillis = totalMillis/10;


        return (minutes < 10? "0":"") + minutes + ":" + (seconds < 10? "0":"") + seconds + ":" + (totalMillis < 10? "0":"") + totalMillis;
    }
}
