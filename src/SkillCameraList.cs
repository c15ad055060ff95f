using System.Collections.Generic;

/// <summary>
/// The skill cameras CameraController can play, found by name.
/// </summary>
[System.Serializable]
public class SkillCameraList
{
    public List<SkillCamera> _skillCameraList;

    /// <summary>
    /// Index of the first camera with that name, or -1.
    /// </summary>
    public int GetIndex(string name)
    {
        for (int i = 0; i < _skillCameraList.Count; i++)
        {
            if (_skillCameraList[i].cameraName == name)
            {
                return i;
            }
        }
        return -1;
    }
}
