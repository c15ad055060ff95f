/*
 * Plain data holder with public fields only and no behaviour or checks.
 */
using UnityEngine;

public class MoneyData
{
    public int typ;
    public int id;  
    public int diamond;
	public int rmb;
    public int num;
    public string icon;
	public string payid;
}
