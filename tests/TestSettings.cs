using Xunit;

// Several tests run the solver or write reports in a working folder of their own and set the
// process's current directory to it, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
