using Xunit;

// The game keeps its state in statics (Canvas, GameData, the engine stand-in): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
