// The jobs share the program's static state (kwBasemo.App), so test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
