/*
 * Turns an energy amount into a contribution medal (number plus image name) and into a crystal
 * reward, reading all thresholds from the contribution dictionary in the facade's shared data.
 * getMedal uses a "progressed" threshold array when the dictionary has one, otherwise a single
 * linear threshold capped at 10.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ContributionDetails {

	public const int MAXMEDALS = 20;
	
    public static MedalData getMedal(long energy)
	{
		Dictionary<string, object> contribution = Facade.InstanceFacade.data.Contribute;
		int medal;
		if (contribution.ContainsKey("progressed"))
		{
			int[] list = contribution["progressed"] as int[];
			// Forcing the first threshold to 0 means any non-negative energy reaches at least
			// medal 0; this writes into the stored array itself.
			list[0] = 0;
			int i = 0;
			for (; i < list.Length; i++)
			{
				if( list[i] > energy )
				{
					// Steps back to the last threshold the energy reached, e.g. thresholds
					// [0,100,250] with energy 150 break at i=2 and yield medal 1.
					i--;
					break;
				}
				// Stops the scan at MAXMEDALS, so a longer array cannot raise the medal past 20.
				if(i == MAXMEDALS)
					break;
			}
			medal = i;
		}
		else
		{
			medal = OldCalculation(energy, contribution);
		}
		// Medals below 10 get a leading zero, e.g. 7 gives "Contribute-Medal-07" and 12 gives
		// "Contribute-Medal-12".
		string image = medal < 10 ? "Contribute-Medal-0" + medal : "Contribute-Medal-" + medal;
		return new MedalData(image, medal);
    }
	
	private static int OldCalculation(long energy, Dictionary<string, object> contribution){
        // Integer division, e.g. energy 260 with threshold 50 gives medal 5.
        int medal = (int)(energy / (int)contribution["medal_threshold"]);
        if (medal > 10)
            medal = 10;
		return medal;
	}

    public static int getCrystals(int energy)
    { 
        Dictionary<string, object> contribution = Facade.InstanceFacade.data.Contribute;
        // Rounds up to whole threshold steps, e.g. energy 25, threshold 10 and 3 crystals give
        // ceil(2.5)=3 steps, so 9 crystals.
        return Mathf.CeilToInt((float)energy / Convert.ToInt32(contribution["crystal_theshold"])) * Convert.ToInt32(contribution["crystals"]);
    }

}

public struct MedalData
{
    public string image;
    public int value;

    public MedalData(string img, int val){
        image = img;
        value = val;
    }
}
