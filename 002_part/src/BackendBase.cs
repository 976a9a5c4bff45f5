/// <summary>
/// A leaderboards and achievements backend.
/// </summary>
public abstract class BackendBase
{
	public abstract bool IsServiceAvailable();
}
