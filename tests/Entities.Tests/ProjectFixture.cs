using Xunit;

// The library's context is one per process, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
