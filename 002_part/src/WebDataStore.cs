using System;
using System.Collections.Generic;
using GarvaRo;

/// <summary>
/// The game's client of the server's per-user saved data. Requests wait for Update to send them;
/// each answers through its callback with the data, or the error, once the server replies.
/// </summary>
public class WebDataStore
{
	private static WebDataStore instance;

	private List<Action> requests = new List<Action>();

	public static WebDataStore Instance
	{
		get
		{
			if (instance == null)
				instance = new WebDataStore();
			return instance;
		}
	}

	public void ReadData(string username, GarvaRoRes cb)
	{
		requests.Add(() => Server.Read(username, (ok, error, data) => cb(ok, ok ? data : error)));
	}

	public void WriteData(string username, string data, GarvaRoRes cb)
	{
		requests.Add(() => Server.Write(username, data, (ok, error, written) => cb(ok, ok ? written : error)));
	}

	public void RemoveData(string username, GarvaRoRes cb)
	{
		requests.Add(() => Server.Remove(username, (ok, error, none) => cb(ok, error)));
	}

	public void Update()
	{
		List<Action> sending = requests;
		requests = new List<Action>();
		foreach (Action send in sending)
			send();
	}
}
