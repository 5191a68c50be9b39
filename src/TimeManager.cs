/*
 * Applies a TimeSettings value to the scene: it rotates the main light to the sun angle, sets the
 * light's colour and intensity, and writes exposure and atmosphere thickness into the current
 * skybox material.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    private static TimeManager _Instance;
    public Light MainLight;
    public static TimeManager Instance { get { return _Instance; } }
    private void Awake()
    {
        if (!_Instance) _Instance = this;
    }
    public void SetTime(TimeSettings setting)
    {
        MainLight.transform.rotation = Quaternion.Euler(setting.SunAngle);
        RenderSettings.skybox.SetFloat("_Exposure", setting.Exposure);
        RenderSettings.skybox.SetFloat("_AtmosphereThickness", setting.AtmosphereThicness);
        MainLight.color = setting.LightColor;
        MainLight.intensity = setting.Lightintensity;
    }

}
