using Xunit;

// The parts keep their state in statics (folders, the simulator connection, settings, messages): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
