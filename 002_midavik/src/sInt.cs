/*
 * Holds an int XORed with a per-instance random seed and converts implicitly to and from int,
 * XORing again on read to recover the value.
 */
using UnityEngine;

public struct sInt
{
	private int sValue;
	private int _seed;
	
	public sInt(int pValue)
	{
		_seed = Random.Range (123, 115234);
		sValue = 0;
		assign (pValue);
	}
	
	public void assign(int pValue)
	{
		sValue = encValue (pValue);
	}
	
	private int encValue(int pValue)
	{
		return _seed ^ pValue;
	}
	
	private int decValue()
	{
		return sValue ^ _seed;
	}
	
	public static implicit operator sInt(int value)
	{
		return new sInt(value);
	}
	
	public static implicit operator int (sInt pV)
	{
		return pV.decValue();
	}
}
