/// <summary>
/// Declares interfaces for item containers, test results, truck tasks and wandering actors. Each is
/// a bare contract with no shared state.
/// </summary>
public interface IItemContainer
{
    void AddChild( ItemController itemController );
    void RemoveChild( ItemController itemController );
    /// <summary>
    /// Index-based access pairs with NumChildren as the child count.
    /// </summary>
    ItemController GetChildAt( int index );
    int NumChildren { get; }
}

public interface ITestResult
{
    UnityTest.TestResultState ResultState { get; }
    string Message { get; }
    bool Executed { get; }
    string Name { get; }
    string FullName { get; }
    string Id { get; }
    bool IsSuccess { get; }
    double Duration { get; }
    string StackTrace { get; }
}

/// <summary>
/// A task is started, updated per call and stopped, and it reports its progress through the
/// read-only Completed and Stoppable flags.
/// </summary>
public interface ITruckTask
{
    void Start();
    void Stop();
    bool Stoppable { get; }
    bool Completed { get; }
    void Update();
}

public interface IWandererController
{
    UnityEngine.Vector3 WanderingCenter { get; set; }
    bool CanWander { get; }
    WandererBehaviour WandererBehaviour { get; }
    void InitializeWanderer();
}
