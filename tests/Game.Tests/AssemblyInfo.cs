// The engine stand-in is static (one world, one clock): tests run one at a time, each starting
// from Host.Program.Start, which resets the engine.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
