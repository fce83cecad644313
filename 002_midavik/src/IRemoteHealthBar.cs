/*
 * Base for displayed health widgets: every method is an empty hook, and countShield returns 0
 * unless overridden.
 */
using UnityEngine;

public class IRemoteHealthBar : MonoBehaviour
{
	public virtual void Hide()
	{
	}

	public virtual void Show()
	{
	}

	public virtual int countShield()
	{
		return 0;
	}

	public virtual void UpdateHealthBar(int pHp, int pMaxHp, int pShield, int pMaxShield, bool isDrained)
	{
	}
}
