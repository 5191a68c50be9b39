using UnityEngine;

/// <summary>
/// A lighting preset applied by TimeManager.SetTime.
/// </summary>
[CreateAssetMenu(menuName = "Settings/TimeSettings")]
public class TimeSettings : ScriptableObject
{
    public Vector3 SunAngle;
    public float Exposure = 1;
    public float AtmosphereThicness = 1;
    public Color LightColor = Color.white;
    public float Lightintensity = 1;
}
