/*
 * Checks MathExt on known values: an angle wrapped to 359, time text and its placeholder for a
 * negative time, two point-to-line distances, index lookup, and a shadow rect.
 */
using UnityEngine;
using Xunit;

public class MathExtTests
{
    [Fact]
    public void HelpersWrapFormatMeasureAndFind()
    {
        Assert.Equal(359f, MathExt.Atan2Deg(-0.0174524f, 0.9998477f), 2);
        Assert.Equal("01:23:45", MathExt.formatTime(83.456f));
        Assert.Equal("--:--:--", MathExt.formatTime(-1f));
        Assert.Equal(2f, MathExt.DistanceFromLine(new Vector2(1f, 2f), new Vector2(-3f, 0f), new Vector2(5f, 0f)), 4);
        Assert.Equal(3f, MathExt.DistanceFromLine(3f, 0f, 0f, -1f, 0f, 4f), 4);

        GameObject[] objects = { new GameObject("a"), new GameObject("b") };
        Assert.Equal(-1, MathExt.IndexOf(objects, new GameObject("c")));
        Object.Destroy(objects[0]);
        // objects[0] was destroyed, so it compares equal to null as in Unity, and null is found at
        // index 0.
        Assert.Equal(0, MathExt.IndexOf(objects, null));

        Rect shadow = MathExt.ShadowRect(new Rect(1f, 2f, 10f, 20f), 3f);
        Assert.Equal((4f, 5f, 13f, 23f), (shadow.x, shadow.y, shadow.width, shadow.height));
    }
}
