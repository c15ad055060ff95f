/*
 * Base for floating battle labels. It holds the label object, the alive flag and the type tag, and
 * turns a world position into a jittered screen-space point; subclasses fill in InitType and
 * OnUpdate.
 */
using UnityEngine;

public class EffectLabel
{
    public GameObject LabelModel;
    public Vector3 Position;
    public bool Alive;
    protected int mType;
    public int baseType = -1;
    public EffectLabel()
    {

    }
    public virtual void InitType(int _type)
    {
        baseType = _type;
    }

    public virtual void OnUpdate()
    {

    }

    float randomx;
    float randomy;

    /// <param name="position">敌人位置</param>
    public Vector3 GetPosition(Vector3 position)
    {
        if (IHelp.GetMainCamera() == null)
            Debug.LogError("main camera null");

        Vector3 v3 = IHelp.Pos3Dto2D(position);

        // The x jitter is ±0.1, and the y lift is 0.5 plus a value from -0.15 to 0.05, so every
        // label lands between 0.35 and 0.55 above the projected point.
        randomx = Random.Range(-0.1f, 0.1f);
        randomy = Random.Range(-0.15f, 0.05f);

        v3.x += randomx;
        v3.y += 0.5f + randomy;
        v3.z = 0;
        return v3;
    }


    public void Destroy()
    {
        GameObjectTool.Destroy(LabelModel);
    }
}
