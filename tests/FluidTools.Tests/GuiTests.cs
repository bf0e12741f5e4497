using Xunit;

// Mono's Windows Forms has one message loop for the process: the window tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
