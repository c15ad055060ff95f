/*
 * Spawns one touchable magic point at a time at one of three fixed spots. When the point is
 * touched, it plays a skill for the main hero chosen by the point's random type. Init must run
 * first to find the spots, and spawning happens only through CreatPoint, since Update does
 * nothing.
 */
using System.Collections.Generic;
public class MagicPointInstance : IMonoBase {

    public MagicPointInstance() {
    }
    private System.Collections.Generic.Dictionary<int, UnityEngine.Transform> mMagicPoint;
    private MagicPoint mPrePoint;
    private bool mPointActive;
    private bool mStarted;
    private float timecount = 5;

    private bool isSpawn;
    private int posIndex;
    string labpointpath = "force/effect/labeleffects/point";
    /// <summary>
    /// Setting the flag also shows or hides a point already spawned, and new points take the
    /// current value.
    /// </summary>
    public bool PointActive {
        get { return mPointActive; }
        set {
            this.mPointActive = value;
            if (mPrePoint != null
            && mPrePoint.point != null) {
                mPrePoint.point.SetActive(value);
            }
        }
    }

    public void Init(int pos) {
        posIndex = pos;
        mMagicPoint = new System.Collections.Generic.Dictionary<int, UnityEngine.Transform>();
        // Spots are looked up under FightContainer/MagicPoint_<pos>/1 to /3 and keyed 1 to 3.
        for (int i = 1; i < 4; i++) {
            UnityEngine.Transform transform = GameObjectTool.Find(@"FightContainer/MagicPoint_" + posIndex + "/" + i).transform;
            mMagicPoint.Add(i, transform);
        }
        mStarted = true;
        isSpawn = false;
    }
    public override void Update() {
    }
    public void CreatPoint() {
        // While a point exists, further calls do nothing; TouchPoint clears the flag.
        if (isSpawn) {
            return;
        }
        isSpawn = true;
        // Random.Range with int bounds excludes the upper one, so the spot is 1, 2 or 3.
        int index = UnityEngine.Random.Range(1, 4);
        mPrePoint = CreatMagicPoint(mMagicPoint[index].transform.position);
        mPrePoint.point.GetComponent<MagicPointTouchCheck>().Init(TouchPoint);
    }

    public MagicPoint CreatMagicPoint(UnityEngine.Vector3 pos) {
        MagicPoint tmppoint = new MagicPoint();
    
        tmppoint.type = UnityEngine.Random.Range(1, 4);
        string strABName = ComTool.GetABNameByPath(labpointpath);
        UnityEngine.Object pointObj = IResManager.Instance.GetRes(labpointpath,strABName);
        UnityEngine.GameObject tmp = GameObjectTool.Instantiate(pointObj);
        tmp.transform.parent = FightManager.GetInstance().GetContainer();

        tmp.transform.position = pos;
        // The name carries the type, for example magic_2.
        tmp.name = "magic_" +  tmppoint.type.ToString();
        tmp.SetActive(mPointActive);
        tmppoint.point = tmp;

        return tmppoint;
    }

    public void TouchPoint() {
        isSpawn = false;
        timecount = 5;
        TouchMagicPoint(mPrePoint);
        GameObjectTool.Destroy(mPrePoint.point);
        mPrePoint = null;
    }

    public void TouchMagicPoint(MagicPoint point) {
        int skillid = 0;
        // Types 1, 2 and 3 map to three skill ids; any other type leaves id 0.
        if (point.type == 1) {
            skillid = 5000003;
        } else if (point.type == 2) {
            skillid = 5000001;
        } else if (point.type == 3) {
            skillid = 5000002;
        }
        FightSkillManager.GetInstance().PlayBehavior(skillid, FightManager.GetInstance().GetMainHero());
    }

    /// <summary>
    /// Init must have run, since the spot dictionary is cleared here.
    /// </summary>
    public void OnDestroy() {
        if (mPrePoint != null) {
            GameObjectTool.Destroy(mPrePoint.point);
            mPrePoint = null;
        }
        mMagicPoint.Clear();
        mMagicPoint = null;
    }
}
