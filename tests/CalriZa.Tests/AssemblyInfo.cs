// The program keeps its state in static fields (APP, MyForms, the entity table): test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
