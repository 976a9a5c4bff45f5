/*
 * Runs ApiExample given the argument "api", else the launch example.
 */
using System;

internal static class Program
{
	private static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "api")
			ApiExample.RunApiExample();
		else
			LaunchExample.Run();
	}
}
