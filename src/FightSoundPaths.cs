/*
 * Resource paths for fight sounds. BoomFightModel plays SoundBoomPath through FightSoundManager,
 * and LabelFightManger.PreLoadRes queues most of these paths for preloading.
 */
using UnityEngine;

public class FightSoundPaths
{
    public const string SoundWalkPath = "force/sound/walk";

    public const string SoundLosePath = "force/sound/lose";

    public const string SoundBoomPath = "force/sound/boom";

    public const string SoundFightBgBossPath = "force/sound/fightbgboss";

    public const string SoundFightbgPath = "force/sound/fightbg";

    public const string SoundBossdiePath = "force/sound/bossdie";

    public const string SoundSpeedUpPath = "force/sound/jiasu";

    public const string SoundWinPath = "force/sound/win";

    public const string SoundWinActionPath = "force/sound/winaction";
}
