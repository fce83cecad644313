/*
 * Sound action that stores sound indices and a flag from the trigger data, and checks those
 * indices against a fixed table of sound names when its init function runs.
 */
using UnityEngine;

public class ActionSounds : TriggerAction
{
	public int[] sounds;
	public bool soundAction;
	
	public ActionSounds( int id, string name, int type, string description, int[] pSounds, bool pSoundAction) : base( id, name, type, description)
	{
		sounds = pSounds;
		soundAction = pSoundAction;
		_initFunc = new TriggerFunc( adjustSounds); 
	}

	/// <summary>
	/// The indices in sounds refer to this table, and any index at or past its length is skipped.
	/// </summary>
	private static string[] _soundsConst = {"sound_atmo","tutorial_assault","tutorial_ufo_fly"};
	
	private void adjustSounds()
	{
		foreach( int soundIndex in sounds)
		{
			if( _soundsConst.Length <= soundIndex)
			{
				continue;
			}
		}
		
		if( System.Array.IndexOf( sounds, 0) == -1)
		{
		}
	}
}
