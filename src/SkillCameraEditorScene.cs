/*
 * Editor preview scene that starts the camera preview of the named skill once the controller's
 * camera list is ready.
 */
using UnityEngine;

// 技能镜头编辑模式示例基类
public class SkillCameraEditorScene : MonoBehaviour {
    // 镜头控制器
    public CameraController Controller;
    // 预览技能名称
    public string PrevewSkill;

	protected bool isStarted = false;

	void Start() {
		isStarted = false;
	}

	void Update() {
		if(!isStarted && Controller != null && Controller.skillCameraList != null && Controller.skillCameraList._skillCameraList != null){	// 有效判断
			int index = Controller.skillCameraList.GetIndex(PrevewSkill);
			Controller.PreviewSkillCamera(index);
			// Set only after the preview call, so setup is retried every frame until the list
			// exists.
			isStarted = true;
		}
	}
}
