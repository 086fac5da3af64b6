using Xunit;

// The engine stand-in and the game keep static state (frames, objects, services): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
