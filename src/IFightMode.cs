/// <summary>
/// One kind of fight (FightLevelMode for missions, FightLabMode for label rounds). FightManager
/// holds the current mode and hands it each fight event; FightMono forwards its Update here.
/// </summary>
public interface IFightMode
{
    void PreLoadRes();
    void Init();
    void OnUpdate();
    void OnDestroy();
    void FightStartWave();
    void FightWin();
    void FightLost();
    /// <summary>tag is a StarConTypes value; data depends on it.</summary>
    void CheckStarCon(int tag, object data);
    void RemoveModel(IFightModel model);
    void SetHideOthers(bool active);
    /// <summary>1 for missions (FightInfo.FIGHT_TYPE_DUNGEON), 2 for label fights.</summary>
    int GetFightType();
}
