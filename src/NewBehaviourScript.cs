/*
 * Button handlers for display settings: three resolution presets and five quality levels.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public void Resolution01()
    {
        // 1920x1080 fullscreen; the next preset uses the same size windowed.
        Screen.SetResolution(1920, 1080, true);
    }
    public void Resolution02()
    {
        Screen.SetResolution(1920, 1080, false);
    }
    public void Resolution03()
    {
        // 1280x720 windowed.
        Screen.SetResolution(1280, 720, false);
    }

    /// <summary>
    /// Levels 0 to 4 index the project's quality list; true also applies expensive changes such as
    /// anti-aliasing.
    /// </summary>
    public void quality01()
    {
        QualitySettings.SetQualityLevel(0, true);
    }
    public void quality02()
    {
        QualitySettings.SetQualityLevel(1, true);
    }
    public void quality03()
    {
        QualitySettings.SetQualityLevel(2, true);
    }
    public void quality04()
    {
        QualitySettings.SetQualityLevel(3, true);
    }
    public void quality05()
    {
        QualitySettings.SetQualityLevel(4, true);
    }
}
