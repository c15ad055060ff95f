/*
 * Singleton controller for the enemy info popup, which shows a model of one NPC. SetNpcData stores
 * the NPC id, InitModel creates the EnemyInfoData model on first use and shows that id on the
 * given object, and DestroyUI destroys the model.
 */
using UnityEngine;

public class EnemyInfoController : IController
{
    private int npcid;
    private EnemyInfoData enemyModel;
    public EnemyInfoController()
    { 
    }

    private static EnemyInfoController _self = null;
    public static EnemyInfoController getInstance()
    {
        if (_self == null)
        {
            _self = new EnemyInfoController();
        }

        return _self;
    }

    public override int GetAnchor()
    {
        return 4;
    }

    public override bool GetPop()
    {
        return true;
    }

    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public override string GetUIPath()
    {
        return "force/ui/newenemyinfo/enemyinfo";

    }

    public override int GetPopEffect()
    {
        return 0;
    }

    /// <summary>
    /// Expects InitModel to have run, because enemyModel is used without a null check. It is then
    /// cleared, so the next InitModel creates a new model.
    /// </summary>
    public override void DestroyUI()
    {
        enemyModel.OnDestroy();
        enemyModel = null;
        base.DestroyUI();
    }

    public void InitModel(GameObject texture)
    {
        if (enemyModel == null)
        {
            enemyModel = EnemyInfoData.CreatEnemyInfoModel();
        }
        // Reads npcid at call time, so SetNpcData must come first; a later SetNpcData does not
        // change a model that is already shown.
        enemyModel.ShowEnemy(texture,npcid);
    }

    public void SetNpcData(int id)
    {
        npcid = id;
    }

    public int GetNpcData()
    {
        return npcid;
    }
    
    public void InitUI()
    {
        if(GetUIInited)
        {
            return;
        }
        UIEnemyInfo tempui = new UIEnemyInfo();
        base.InitUI(tempui);
    }

}
