/*
 * Delegate types for callbacks: plain void actions, object and string payloads, vector pairs (one
 * of which returns a Vector3), and int error codes.
 */
using UnityEngine;

public delegate void ObjectDelegate(object obj);

public delegate void StringObjDelegate(string strName, object newData);

public delegate void VoidDelegate();

public delegate void StringDelegate(string strName);

public delegate void Vector3Delegate(Vector3 vec3, Vector3 size);

public delegate Vector3 Vector3Delegate2(Vector3 vec3, float a);


public delegate void UpdateErrorDelegate(int error);

public delegate void UpdateStateDelegate();
