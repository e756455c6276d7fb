// The program keeps its settings and selection in static fields (Constants, HomeScreen.sourceQvds): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
