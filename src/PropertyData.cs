/// <summary>
/// One CPropertyTable entry: the property name and its unit type code (emUnitType).
/// </summary>
public class PropertyData
{
    public string propName;
    public int propType;
}
