/*
 * Shows one enemy model for an info view. CreatEnemyInfoModel builds the instance and caches the
 * scene anchors, ShowEnemy looks up the NPC config and loads its model, and OnDestroy tears it
 * down. Loading runs ShowEnemy, then SetModelPath, InitModel and LoadRes. LoadRes first unloads
 * any model already shown, so normally only one model is live under the anchor. The display
 * texture and the enemy camera are hidden during the load and switched back on once the new model
 * is set up.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyInfoData
{
    public const string Event_EnemyInfoModelLoadComplete = "Event_EnemyInfoModelLoadComplete";
    private Transform mEnemyTrans;
    private Transform mEnemyCamera;
    private List<GameObject> mShowModels;  

    private string mModelPath = string.Empty;
    private List<string> mPreLoadList;
    private GameObject mTexture;
    private NpcData npcdata;
    public EnemyInfoData() { }

    /// <summary>
    /// Factory that also runs Init. ShowEnemy must be called on an instance obtained here, because
    /// the bare constructor leaves the anchor fields null.
    /// </summary>
    public static EnemyInfoData CreatEnemyInfoModel()
    {
        EnemyInfoData infoModel = new EnemyInfoData();
        infoModel.Init();
        return infoModel;
    }
    void Init()
    {
       mEnemyTrans = GameObjectTool.Find("EnemyTrans").transform;
       mEnemyCamera = mEnemyTrans.FindChild("EnemyCamera");
       mShowModels = new List<GameObject>();
    }

    public void ShowEnemy(GameObject texture, int npcid)
    {
        mTexture = texture;
        npcdata = ConfigManager.Instance.NpcConfigClass.GetNpcData(npcid);
        SetModelPath(npcdata.model);
    }

    public void OnDestroy()
    {
        UnLoad();
        mEnemyTrans = null;
        mEnemyCamera = null;
        mShowModels = null;
        npcdata = null;
    }
    void SetModelPath(string path)
    {
        // Hidden first and shown again at the end of LoadRes; if the load throws partway, the
        // texture stays hidden.
        mTexture.SetActive(false);
        mModelPath = path;
        InitModel();
    }

    void InitModel()
    {

        LoadRes();
    }
    void LoadRes()
    {
        // Clears the previous model and turns the camera off before the new one is built; the
        // camera is switched back on below.
        UnLoad();
        string abname = ComTool.GetABNameByPath(mModelPath);
        Object res = IResManager.Instance.GetRes(mModelPath, abname);
        GameObject model = GameObjectTool.Instantiate(res) as GameObject;
        model.transform.parent = mEnemyTrans;
        // The instantiated copy is for display only, so its damage handling and collider are
        // switched off before EnemyRound is attached with the model's transform.
        model.GetComponent<DamageController>().enabled = false;
        model.GetComponent<BoxCollider>().enabled = false;
        model.AddComponent<EnemyRound>().SetModel(model.transform);
        EnemyInfoDetail detail = ConfigManager.Instance.EnemyInfoConfigClass.GetData(npcdata.detail_id);
        // A missing detail entry is only logged; the model is still shown, just without
        // AdaptModel.
        if (detail == null)
        {
            Debug.Log("detail id :" + npcdata.detail_id);
        }
        else
        {
            detail.AdaptModel(model.transform);
        }
        IHelp.SetLayer(model.transform, 10);
        mShowModels.Add(model);
        mTexture.SetActive(true);
        mEnemyCamera.gameObject.SetActive(true);
        model.GetComponent<RoleController>().SetHSV(npcdata.h, npcdata.s, npcdata.v);
    }

    void UnLoad()
    {
        // Walks backward so RemoveAt does not shift entries not yet visited. Entries already
        // destroyed elsewhere compare equal to null under Unity's comparison and are left in the
        // list.
        for (int i = mShowModels.Count - 1;i >= 0;i--)
        {
            if (mShowModels[i] != null)
            {
                GameObjectTool.Destroy(mShowModels[i]);
                mShowModels.RemoveAt(i);
            }
        }
        mEnemyCamera.gameObject.SetActive(false);
    }

    void SetHSV(GameObject model, float h, float s, float v)
    {
        SkinnedMeshRenderer[] rs = model.GetComponentsInChildren<SkinnedMeshRenderer>();
        List<Material> mList = new List<Material>();
        for (int i = 0;i < rs.Length;i++)
        {
            // Reading .material gives each renderer its own material instance, so the _H, _S and
            // _V values set below change this model only.
            mList.Add(rs[i].material);
        }

        if (mList != null)
        {
            Debug.LogError(model.name + " " + h + " " + s + " " + v);
            for (int i = 0; i < mList.Count; i++)
            {
                mList[i].SetFloat("_H", h);
                mList[i].SetFloat("_S", s);
                mList[i].SetFloat("_V", v);
            }
        }
    }
}
