/// <summary>
/// The game's server's answer to a data request: the data, or the error.
/// </summary>
public delegate void GarvaRoRes(bool res, string data);
