/// <summary>
/// Holds resource paths for five boss icons under the map icon folder as static strings.
/// </summary>
public class MapBossPicPath
{
    public MapBossPicPath()
    {
    }

    public static string Boss1 = "force/modelicons/map/1000001";

    public static string Boss2 = "force/modelicons/map/1000002";

    public static string Boss3 = "force/modelicons/map/1000003";

    public static string Boss4 = "force/modelicons/map/1000004";

    public static string Boss5 = "force/modelicons/map/1000005";
}
