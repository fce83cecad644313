/*
 * Shows frame rate and reserved memory on two labels. Update counts frames and elapsed time and
 * refreshes every 30 frames, while InvokeRepeating also refreshes every 5 seconds from whatever
 * partial counts have built up.
 */
using System;
using UnityEngine;

public class FPSMeter : MonoBehaviour
{
	public UILabel fps;
	public UILabel mem;
	private double deltaTime;
	private int currentCount;
	private readonly int statsUpdate = 30;

	private void Awake()
	{
		InvokeRepeating("UpdateStats",0f,5f);
	}


	void onTrisCountUpdate()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		++currentCount;
		deltaTime += Time.deltaTime;


		if(currentCount == statsUpdate)
		{
			UpdateStats();
			deltaTime = 0;
			currentCount = 0;
			

		}
	}

	private void UpdateStats()
	{
		// Averages over the counted frames, e.g. 30 frames in 0.5 s show "FPS: 60".
		fps.text = "FPS: " + Math.Round(currentCount / deltaTime, 1);
		// Converts reserved bytes to megabytes.
		mem.text = "MEM: " + ((uint)(float)Profiler.GetTotalReservedMemory()  /  1024f / 1024f);
	}

	void OnDestroy()
	{
		CancelInvoke("UpdateStats");
	}
}
