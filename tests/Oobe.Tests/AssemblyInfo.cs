// The window is one shared instance, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
