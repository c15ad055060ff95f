/*
 * Callback types for handlers taking an int or a GameObject.
 */
using UnityEngine;

public delegate void IntDelegate(int value);

public delegate void GameObjectDelegate(GameObject go);
