/*
 * Shows markers for enemies that are off screen. EnemyHintInstance ticks each marker per frame and
 * destroys and drops any whose isAlive has gone false. Each EnemyHint checks whether its target is
 * alive and off screen. If so, it places its root along the flattened direction between the main
 * role and the target and turns its arrow to match; otherwise it hides the root.
 */
using System.Collections.Generic;
public class EnemyHintInstance : IMonoBase {

    public EnemyHintInstance() {
    }
    System.Collections.Generic.List<EnemyHint> mHintList;
    UnityEngine.Vector3 _offect;
    public void SetOffect(UnityEngine.Vector3 offect) {
        _offect = offect;
    }
    public void Init() {
        mHintList = new System.Collections.Generic.List<EnemyHint>();
    }

    public void Add(EnemyHint model) {
        mHintList.Add(model);
    }

    /// <summary>
    /// Only drops the marker from the list; its root object is not destroyed here.
    /// </summary>
    public void Remove(EnemyHint hint) {
        if (mHintList == null) {
            return;
        }
        if (mHintList.Contains(hint)) {
            mHintList.Remove(hint);
        } else {
            UnityEngine.Debug.LogError("Cant Find Hint");
        }
    }
    public override void Update() {

        if (mHintList != null) {
            // Walking backwards lets RemoveAt run inside the loop without skipping the next
            // marker.
            for (int i = mHintList.Count - 1; i >= 0; i--) {
                if (mHintList[i].isAlive) {
                    mHintList[i].OnUpdate();
                } else {
                    mHintList[i].OnDestory();
                    mHintList.RemoveAt(i);
                }
            }
        }

        base.Update();
    }
    public override void OnDestroy() {
        base.OnDestroy();
        if (mHintList != null) {
            for (int i = mHintList.Count - 1; i >= 0; i--) {
                mHintList[i].OnDestory();
            }
            mHintList.Clear();
            mHintList = null;
        }
    }
}
public class EnemyHint {

    public UnityEngine.GameObject root;
    public UnityEngine.Transform transform;
    public IFightModel target;
    private RoleController _owner;
    public bool isAlive;
    /// <summary>
    /// Init reads root and isboss, so these fields are set before it runs.
    /// </summary>
    public static EnemyHint CreatHint(int isboss,IFightModel target, UnityEngine.GameObject model, UnityEngine.Vector3 offect) {
        EnemyHint enemy = new EnemyHint();
        enemy.target = target;
        enemy.root = model;
        enemy.offect = offect;
        enemy.transform = model.transform;
        enemy.isboss = isboss;
        enemy.Init();
        return enemy;
    }
    UnityEngine.Camera mMainCamera;

    UnityEngine.GameObject hint;
    float mRangX;
    float mRangY;
    UnityEngine.Vector3 offect;
    int isboss;
    UnityEngine.Transform bossTag;

    /// <summary>
    /// True means the marker should show. The main role controller or the target controller being
    /// in state 500, or the target having no model, marks the marker dead. An on-screen target only
    /// hides it, and a target with a model but no controller shows it.
    /// </summary>
    private bool CanSeekEnemy()
    {
        if (_owner.GetState() == 500 || this.target.GetModel() == null)
        {
            this.isAlive = false;
            return false;
        }
        if (target != null && target.GetController() != null)
        {
            if (target.GetController().GetState() == 500)
            {
                target = null;
                this.isAlive = false;
                return false;
            }
            else if (CanInSight())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Projects the target into screen space and returns false only when it lands outside the
    /// screen rectangle. With no camera it returns true, which hides the marker.
    /// </summary>
    public bool CanInSight() {
        bool b = true;
        if (mMainCamera != null) {
            var pos = mMainCamera.WorldToScreenPoint(target.GetModel().transform.position);
            if (pos.x < 0 || pos.x > UnityEngine.Screen.width || pos.y > UnityEngine.Screen.height || pos.y < 0) {
                return false;
            }
        }
        return b;
    }

    /// <summary>
    /// The arrow is the child named pic, and boss markers also use a child named tag.
    /// </summary>
    public void Init() {
        _owner = CommandManager.GetInstance().GetMainRoleController();
        hint = root.transform.Find("pic").gameObject;

        if (isboss == 1) {
            bossTag = root.transform.Find("tag");
        }
        mMainCamera = IHelp.GetMainCamera();
        mRangX = EnemyHintRange.RangX;

        mRangY = EnemyHintRange.RangY;
        this.isAlive = true;
    }

    public void OnUpdate() {

        if (CanSeekEnemy()) {
            //计算方向
            SignHint();

            //设置提示条位置
            if (!root.gameObject.activeSelf) {
                root.SetActive(true);
                if (isboss == 1) {
                    bossTag.rotation = UnityEngine.Quaternion.identity;
                }
            }
        } else {
            if (root.gameObject.activeSelf) {
                root.SetActive(false);
            }
        }
    }

    private void SignHint() {
        if (target == null || target.GetModel() == null) {
            return;
        }

        // The offset runs from the target toward the main role with height dropped. It uses
        // localPosition values, so it matches world space only when both share a parent space.
        UnityEngine.Vector3 _offect = _owner.transform.localPosition - target.GetModel().transform.localPosition;
        _offect.y = 0;
        _offect.Normalize();
        // With the 300-unit ranges, a unit offset of (0.6, 0, 0.8) places the root at (180, 240).
        root.transform.localPosition = new UnityEngine.Vector3(_offect.x * mRangX, _offect.z * mRangY);
        //计算箭头指向方向

        UnityEngine.Vector3 vRot = hint.transform.rotation.eulerAngles;


        bool bTemp = false;
        if (_offect.x < 0) {
            bTemp = true;
        }

        vRot.y = 0.0f;
        // Atan only covers -90 to 90 degrees, so 180 is added when x is negative: x = -1, z = 0
        // gives 0 + 180 = 180. With x = 0 the division gives infinity and the angle comes out as
        // ±90.
        vRot.z = UnityEngine.Mathf.Atan(_offect.z / _offect.x) * (180.0f / UnityEngine.Mathf.PI);
        vRot.z += offect.z;
        if (bTemp) {
            vRot.z += 180.0f;
        }
        
        // When both positions coincide, the offset is zero and the arrow keeps its last rotation.
        if (_offect != UnityEngine.Vector3.zero) {
            hint.transform.rotation = UnityEngine.Quaternion.Euler(vRot);
        }
    }

    public void OnDestory() {
        GameObjectTool.Destroy(root);
        root = null;
        transform = null;
        target = null;
        _owner = null;
        mMainCamera = null;
        hint = null;
    }
}
