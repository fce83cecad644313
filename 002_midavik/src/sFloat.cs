/*
 * Stores a float as its integer part XOR-ed with a per-instance random seed, plus its fractional
 * part kept as is, so the whole value never sits in memory directly; implicit conversions let it
 * stand in for a float, and decValue rebuilds the value for every read and comparison.
 */
using UnityEngine;

public struct sFloat
{
	public const float Epsilon = 1.4e-43f;
	
	//Значение по умолчанию (Заполняется в конструкторе)
	private int sValue;

    private int _seed;
    private float _afterDot;
	
	public sFloat (float pValue)
    {
        // Each instance draws its own seed, so equal values built separately hold different sValue
        // bits.
        _seed = UnityEngine.Random.Range(123, 0x1C222);
        sValue = 0;
        _afterDot = 0;
        assign(pValue);
	}
	
	public void assign(float pValue)
    {
        float newFloat = pValue;
        int intFloat = (int)pValue;
        // The cast truncates toward zero: 3.75 gives 3 and 0.75, and -2.5 gives -2 and -0.5, so
        // the sum in decValue restores the input.
        _afterDot = newFloat - intFloat;
        sValue = encValue(intFloat);
    }

	public override bool Equals(object obj) {
		return base.Equals(obj);
	}
	
	public override int GetHashCode() {
		return base.GetHashCode();
	}
	
	//Value ^ (Seed Hash)

    private int encValue(int pValue)
    {
        return _seed ^ pValue;
    }
	
	//Использовать для получения Value

    private float decValue()
    {
        // XOR with the same seed undoes encValue.
        return (sValue ^ _seed) + _afterDot;
    }

    public bool fairEqual(float value)
    {
        float numOne = Mathf.Abs(decValue() - value);
        // This compares with a tolerance, while the == operators compare the decoded values
        // exactly.
        return numOne < Epsilon;
    }

    public int fairCompare(float value)
    {
        float difference = decValue() - value;
        // Returns 1, -1 or 0 like a comparer, and treats differences within Epsilon as equal.
        if (difference > Epsilon) return 1;
        if (difference < -Epsilon) return -1;
        return 0;
    }
	//Оператор конвертации из float в sFloat
	public static implicit operator sFloat (float value)
    {
		return new sFloat(value);
	}
	
	//Оператор конвертации из sFloat в float
	public static implicit operator float (sFloat pV)
    {
		return pV.decValue();
	}

	//Операторы сравнения
    public static bool operator !=(sFloat x, float y)
    {
        return !(y == x.decValue());
    }

    public static bool operator !=(float y, sFloat x)
    {
        return !(y == x.decValue());
    }

    public static bool operator !=(sFloat y, sFloat x)
    {
        return !(y.decValue() == x.decValue());
    }


    public static bool operator ==(sFloat x, float y)
    {
        return y == x.decValue();
    }

    public static bool operator ==(float y, sFloat x)
    {
        return y == x.decValue();
    }
    


    public static bool operator ==(sFloat y, sFloat x)
    {
        return y.decValue() == x.decValue();
    }
}
