/// <summary>
/// How a data store request ended: the data read, or the error.
/// </summary>
public delegate void BackendRes(bool res, string data);
