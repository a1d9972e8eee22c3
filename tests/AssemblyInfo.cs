using Xunit;

// The stand-in engine is static: test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
