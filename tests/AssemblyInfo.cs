using Xunit;

// the client keeps its state in singletons and the engine stand-in in statics: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
