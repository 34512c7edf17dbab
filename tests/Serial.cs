using Xunit;

// The engine stand-in is static: one game runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
