/*
 * Serializable skill camera event whose Update samples four curves at a given time and passes the
 * values to a SkillCameraCache.
 */
using UnityEngine;

//使用技能镜头表现( 时间戳 )
[System.Serializable]
public class SkillCamera
{
    public string cameraName;					// 编辑模式下需要赋值才能在编辑器下显示item的名字
    public float duration;						// 当前事件持续的时间
    public AnimationCurve horizontalRotation;	// 镜头相对Basis绕y轴转动曲线
    public AnimationCurve verticalRotation;		// 镜头相对Basis绕x轴转动曲线
    public AnimationCurve distance;				// 镜头相对Basis在当前转动方向的距离曲线
    public AnimationCurve fieldOfView;			// 镜头视野范围曲线

    // 镜头表现更新
    public void Update(float time,SkillCameraCache skillcam)
    {
        // All four curves are read at the same time value, so each must be assigned; duration is
        // not applied here.
        float horizontalValue = horizontalRotation.Evaluate(time);
        float verticalValue = verticalRotation.Evaluate(time);
        float distanceValue = distance.Evaluate(time);
        float fieldOfviewValue = fieldOfView.Evaluate(time);
        // 数据同步
        skillcam.SetParameter(horizontalValue, verticalValue, distanceValue, fieldOfviewValue);
    }
}
