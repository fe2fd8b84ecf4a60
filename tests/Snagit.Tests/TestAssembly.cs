using Xunit;

// The parts keep process-wide state (the one dependency container, the registry, environment settings):
// test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
