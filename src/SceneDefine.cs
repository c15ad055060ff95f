/// <summary>
/// Scene name constants, two of which name the fight scenes Fight01 and Fight02.
/// </summary>
public class SceneDefine
{
    public const string Start = "Start";
    public const string Login = "Login";
    public const string Main = "Main";
    public const string Loading = "Loading";
    public const string Fight = "Fight01";
    public const string Fight2 = "Fight02";
}
