/*
 * Plain record of a path, an md5 string, an integer size and a romote value.
 */
using UnityEngine;
public class DataBaseInfo
{
    public string path;
    public string md5;
    public int size;
    public int romote;
}
