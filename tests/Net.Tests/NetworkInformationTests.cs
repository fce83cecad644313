/*
 * Checks that parsing a dashed hex MAC gives its six bytes, equals an address built from them,
 * differs after one byte changes, and prints without dashes.
 */
using IxdaRen.System.Net.NetworkInformation;
using Xunit;

public class NetworkInformationTests {
	[Fact]
	public void PhysicalAddressParsesToItsBytes() {
		PhysicalAddress parsed = PhysicalAddress.Parse("00-11-22-AA-BB-CC");
		Assert.Equal(new byte[] { 0x00, 0x11, 0x22, 0xAA, 0xBB, 0xCC }, parsed.GetAddressBytes());
		Assert.Equal(new PhysicalAddress(new byte[] { 0x00, 0x11, 0x22, 0xAA, 0xBB, 0xCC }), parsed);
		Assert.NotEqual(PhysicalAddress.Parse("00-11-22-AA-BB-CD"), parsed);
		Assert.Equal("001122AABBCC", parsed.ToString());
	}
}
