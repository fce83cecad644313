	/*
	 * Lists two app store targets, Google Play and the Amazon Appstore.
	 */
	using UnityEngine;

public enum UniRateMarketType
{
	GooglePlay,
	AmazonAppstore,
}
