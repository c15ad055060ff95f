/// <summary>
/// Integer ids for camera modes, from Standard 0 to PushingBox 4.
/// </summary>
public class CameraMode
{
    public const int Standard = 0;
    public const int Follow = 1; //跟随玩家镜头模式
    public const int Follow2 = 2; //跟随玩家镜头模式
    public const int PVP = 3;
    public const int PushingBox = 4;	//推箱子关卡的镜头模式
}
