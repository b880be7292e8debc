/// <summary>
/// An empty class that declares no members and does nothing.
/// </summary>
public class TasksConfig {
}
