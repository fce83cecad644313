using UnityEngine;

/// <summary>
/// A Vector3 as plain fields, so light presets can be read from and written to JSON.
/// </summary>
public class Vector3Json
{
	public float x;
	public float y;
	public float z;

	public Vector3Json()
	{
	}

	public Vector3 ToVector3()
	{
		return new Vector3(x, y, z);
	}

	public Vector3Json copy()
	{
		Vector3Json cpy = new Vector3Json();
		cpy.x = x;
		cpy.y = y;
		cpy.z = z;
		return cpy;
	}

	public static implicit operator Vector3Json(Vector3 v)
	{
		Vector3Json json = new Vector3Json();
		json.x = v.x;
		json.y = v.y;
		json.z = v.z;
		return json;
	}
}
