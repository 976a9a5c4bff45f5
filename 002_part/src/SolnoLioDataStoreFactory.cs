using UnityEngine;

public class SolnoLioDataStoreFactory {
	/// <summary>
	/// Only GARVARO yields a store. Every other type returns null, which callers treat as "no
	/// backend".
	/// </summary>
	public static iDataStore Create(SolnoLioWebDataStoreType dsType)
	{

		switch(dsType)
		{
			case SolnoLioWebDataStoreType.GARVARO:
				return new GarvaRoDataStore();
		}
		
		return null;
	}
}
