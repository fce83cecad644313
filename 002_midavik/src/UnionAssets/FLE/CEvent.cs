	/*
	 * Declares two void handler delegates, one taking a CEvent and one parameterless.
	 */
	namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction (CEvent e);
	public delegate void EventHandlerFunction ();
}
