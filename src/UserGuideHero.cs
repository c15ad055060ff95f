using UnityEngine;
//新手引导期间的阵容的配置数据
public class UserGuideHero{
    public int npcid;//应该显示的英雄的id
    public int level;//应该显示的等级
    public int formation;//应该出现的位置
}
