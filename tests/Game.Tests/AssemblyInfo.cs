// The game runs on one engine (one frame clock, one set of live objects): its tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
