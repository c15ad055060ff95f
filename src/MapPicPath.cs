/// <summary>
/// Holds the three map image paths that SectionItem picks by mission map name.
/// </summary>
public class MapPicPath
{
    public MapPicPath()
    {
    }

    public static string Map01 = "force/modelicons/map/map1";

    public static string Map02 = "force/modelicons/map/map2";

    public static string Map03 = "force/modelicons/map/map3";
}
