/*
 * Forwards logging calls to UnityEngine.Debug; because of Conditional, the calls and the
 * evaluation of their arguments are compiled away unless SHOW_LOGS is defined.
 */
using System.Diagnostics;
using UnityEngine;

public static class FDebug
{
	/// <summary>
	/// The symbol is checked where each call is compiled, not in this class.
	/// </summary>
	[Conditional("SHOW_LOGS")]
	public static void Log(string pLog)
	{
		UnityEngine.Debug.Log(pLog);
	}
	
	[Conditional("SHOW_LOGS")]
	public static void Log(int pLog)
	{
		UnityEngine.Debug.Log(pLog);
	}
	
	[Conditional("SHOW_LOGS")]
	public static void Log(bool pLog)
	{
		UnityEngine.Debug.Log(pLog);
	}
	
	[Conditional("SHOW_LOGS")]
	public static void Log(float pLog)
	{
		UnityEngine.Debug.Log(pLog);
	}
	
	[Conditional("SHOW_LOGS")]
	public static void Log(object pLog)
	{
		UnityEngine.Debug.Log(pLog);
	}
	
	[Conditional("SHOW_LOGS")]
	public static void LogError(string pLog)
	{
		UnityEngine.Debug.LogError(pLog);
	}
	
	[Conditional("SHOW_LOGS")]
	public static void LogWarning(string pLog)
	{
		UnityEngine.Debug.LogWarning(pLog);
	}
}
