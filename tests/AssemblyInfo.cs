using Xunit;

// The engine stand-in and the game keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
