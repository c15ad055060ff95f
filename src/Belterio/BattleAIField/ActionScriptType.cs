/*
 * Script-type codes. stateBehavior builds an action only for Type1.
 */
namespace Belterio.BattleAIField
{
    public class ActionScriptType
    {
        //API决定
        public const int Type1 = 1;
        //脚本决定
        public const int Type2 = 2;
    }
}
