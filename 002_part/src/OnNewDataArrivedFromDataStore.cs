/// <summary>
/// Newer saved data has come from the data store.
/// </summary>
public delegate void OnNewDataArrivedFromDataStore();
