namespace IxdaRen.System.Net.NetworkInformation {
	// The library's own address-information enums, converted from the framework's by number, so
	// each member keeps the framework's value.

	public enum DuplicateAddressDetectionState : int {
		Invalid = 0,
		Tentative = 1,
		Duplicate = 2,
		Deprecated = 3,
		Preferred = 4,
	}

	public enum PrefixOrigin : int {
		Other = 0,
		Manual = 1,
		WellKnown = 2,
		Dhcp = 3,
		RouterAdvertisement = 4,
	}

	public enum SuffixOrigin : int {
		Other = 0,
		Manual = 1,
		WellKnown = 2,
		OriginDhcp = 3,
		LinkLayerAddress = 4,
		Random = 5,
	}
}
