using UnityEngine;

/// <summary>
/// Turns a model shown on a screen (enemy info, settle, gift and trial previews) slowly around
/// its up axis.
/// </summary>
public class EnemyRound : MonoBehaviour
{
    //每秒转动角度
    public float mSpeed = 30f;
    private Transform mModel;

    public void SetModel(Transform model)
    {
        mModel = model;
    }

    void Update()
    {
        if (mModel == null)
        {
            return;
        }
        mModel.Rotate(0f, mSpeed * Time.deltaTime, 0f);
    }
}
