/*
 * Version constants plus two mutable statics, which ActionChangeMap reads and overwrites before
 * reloading.
 */
using UnityEngine;
public static class VersionAndLevel
{
	public const string MAP_NAME = "gf_sb_paweu_09";
	public const string VERSION = "0.14.23";
	public const string VERSION_MOBILE = "0.2.0";
	public static bool IS_FACEBOOK_VERSION = false;
	public static string TO_BE_LOADED_LEVELNAME = "paweu_odsb13u";


}
