/// <summary>
/// The skill camera's values at the current moment, written by SkillCamera.Update and read by
/// CameraController: turn around y and x (degrees), distance from the look-at point, and fov.
/// </summary>
public class SkillCameraCache
{
    public float horizontal;
    public float vertical;
    public float distance;
    public float fieldOfView;

    public void SetParameter(float _horizontal, float _vertical, float _distance, float _fieldOfView)
    {
        horizontal = _horizontal;
        vertical = _vertical;
        distance = _distance;
        fieldOfView = _fieldOfView;
    }
}
