using Xunit;

// The parts keep static state (command map, service manager, one in-process server) and share one UI thread's
// windows, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
