	namespace BestHTTP.Decompression.Zlib
{
	/// <summary>
	/// Values are Store 0, Fast 1, Slow 2.
	/// </summary>
	internal enum DeflateFlavor {
		Store,
		Fast,
		Slow
	}

	/// <summary>
	/// The compression level to be used when using a DeflateStream or ZlibStream with CompressionMode.Compress.
	/// </summary>
	public enum CompressionStrategy
	{
		/// <summary>
		///  The default strategy is probably the best for normal data.
		/// </summary>
		Default = 0,

		/// <summary>
		///  The Filtered strategy is intended to be used most effectively with
		///  data produced by a filter or predictor. By this definition, filtered
		///  data consists mostly of small values with a somewhat random
		///  distribution. In this case, the compression algorithm is tuned to
		///  compress them better. The effect of Filtered is to force more Huffman
		///  coding and less string matching; it is a half-step between Default and
		///  HuffmanOnly.
		/// </summary>
		Filtered = 1,

		/// <summary>
		/// Using HuffmanOnly will force the compressor to do Huffman encoding only, with no
		/// string matching.
		/// </summary>
		HuffmanOnly = 2,
	}

	/// <summary>
	/// An enum to specify the direction of transcoding - whether to compress or decompress.
	/// </summary>
	public enum CompressionMode
	{
		/// <summary>
		/// Used to specify that the stream should compress the data.
		/// </summary>
		Compress = 0,

		/// <summary>
		/// Used to specify that the stream should decompress the data.
		/// </summary>
		Decompress = 1,
	}

	/// <summary>
	/// A bunch of constants used in parameter specification.
	/// </summary>
	internal enum ZlibStreamFlavor { ZLIB = 1950, DEFLATE = 1951, GZIP = 1952 }

	/// <summary>
	/// NeedMore is 0, so a default-initialized BlockState reads as needing more input or output.
	/// </summary>
	internal enum BlockState
	{
		/// <summary>
		/// Block not completed: need more input or more output.
		/// </summary>
		NeedMore = 0,

		/// <summary>
		/// Block flush performed.
		/// </summary>
		BlockDone = 1,

		/// <summary>
		/// Finish started: need only more output at next deflate.
		/// </summary>
		FinishStarted = 2,

		/// <summary>
		/// Finish done: accept no more input or output.
		/// </summary>
		FinishDone = 3,
	}
}
