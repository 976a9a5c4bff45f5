using System;

/// <summary>
/// The time left until the leaderboards reset, when res is true.
/// </summary>
public delegate void GarvaRoGetTimeLeftToResetRes(bool res, TimeSpan timeLeft);
