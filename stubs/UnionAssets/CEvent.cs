// Stand-in for UnionAssets' CEvent (its FLE event system), the event object that the plug-in's own
// DataEventHandlerFunction in 002_midavik/src/UnionAssets/FLE hands its handlers; the game builds and reads
// none, so it has no members.
namespace UnionAssets.FLE
{
	public class CEvent
	{
	}
}
