/// <summary>
/// How a backend command ended: finishOk, or the error.
/// </summary>
public delegate void SolnoLioCommandResult(bool finishOk, string error);
