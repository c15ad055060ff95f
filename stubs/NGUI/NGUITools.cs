// Stand-in for NGUI (NGUITools, BetterList<T>, UIButtonScale, UIPlaySound): tool functions, the
// growable list NGUI uses for byte buffers, and the button helpers the screens switch on and off.
// No sound is played: UIPlaySound only honours 'enabled' and NGUITools.MUTE.
using System;
using UnityEngine;

public static class NGUITools
{
	// Sound switch of the UI (set from the game's settings).
	public static bool MUTE;

	// The component on the object or on its nearest ancestor that has one.
	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

// A list whose backing array is open: buffer holds the items, size is how many are in use.
public class BetterList<T>
{
	public T[] buffer;
	public int size;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Array.Resize(ref buffer, buffer == null ? 32 : buffer.Length * 2);
		buffer[size++] = item;
	}

	public void Clear() { size = 0; }

	// Makes the list hold exactly n items (new ones default), growing the buffer if needed.
	public void Resize(int n)
	{
		if (buffer == null || buffer.Length < n) Array.Resize(ref buffer, n);
		for (int i = size; i < n; i++) buffer[i] = default(T);
		size = n;
	}

	public T[] ToArray()
	{
		T[] arr = new T[size];
		if (size > 0) Array.Copy(buffer, arr, size);
		return arr;
	}
}

// Scales the button up while it is pressed.
public class UIButtonScale : MonoBehaviour
{
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	Vector3 mScale;
	bool mDown;

	void OnPress(bool isPressed)
	{
		if (isPressed == mDown || (isPressed && !enabled)) return;
		mDown = isPressed;
		if (isPressed)
		{
			mScale = transform.localScale;
			transform.localScale = new Vector3(mScale.x * pressed.x, mScale.y * pressed.y, mScale.z * pressed.z);
		}
		else transform.localScale = mScale;
	}
}

// Plays the button's click sound: silent here.
public class UIPlaySound : MonoBehaviour { }
