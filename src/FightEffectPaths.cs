/*
 * Resource paths for fight effects. FightSkillManager turns a path into a bundle name with
 * ComTool.GetABNameByPath and loads it through IResManager. LabelFightManger.PreLoadRes queues
 * several of these paths for preloading.
 */
using UnityEngine;

public class FightEffectPaths
{
    public const string EffectArrowPath = "force/effect/rolearrow";

    public const string EffectBeattackPath = "force/effect/beattack";

    public const string EffectReBownPath = "force/effect/fuhuo";

    public const string EffectSmokePath = "force/effect/yan";

    public const string EffectRedPath = "force/effect/red";

    public const string EffectBoomPath = "force/effect/baozha";

    public const string EffectBossBoomPath = "force/effect/baozhaboss";

    public const string EffectCoinPath = "force/effect/win_jinbi";
    //===============================================
    //扯气球飞起来應該也是一種特效
    //-----begin
    public const string EffectBuff1Path = "force/effect/buff_jiasu_hong";

    public const string EffectBuff2Path = "force/effect/buff_jiasu_huang";

    public const string EffectBuff3Path = "force/effect/buff_jiasu_lan";
    //-----end

    //===============================================

    //npc等级变身
    public const string EffectBianShen = "force/effect/bianshen";
}
