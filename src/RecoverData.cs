/// <summary>
/// Holds addSp and addHp amounts for the hero identified by heroId.
/// </summary>
public class RecoverData
{
    public int heroId;
    public int addSp;
    public int addHp;
}
