using Xunit;

// Tests share process-wide state (HOUSECLIENT_DATA, the settings singletons, the stand-in's log), so they run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
