/*
 * Holds two parallel groups of particle values, prefixed c1_ and c2_: size, energy and emission
 * ranges, local velocity and size growth.
 */
using UnityEngine;

public class Particlesettings 
{
	public float	c1_minSize;
	public float	c1_maxSize;
	public float	c1_minEnergy;
	public float	c1_maxEnergy;
	public float	c1_minEmission;
	public float	c1_maxEmission;
	public float	c1_localVelocity;
	public float	c1_sizeGrow;
	public float	c2_minSize;
	public float	c2_maxSize;
	public float	c2_minEnergy;
	public float	c2_maxEnergy;
	public float	c2_minEmission;
	public float	c2_maxEmission;
	public float	c2_localVelocity;
	public float	c2_sizeGrow;
}
