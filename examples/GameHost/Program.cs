using System;
using UnityEngine;

namespace GameHost
{
	// `GameHost [test]`, then one command a line on standard input (see Host.Run) until its end or the game quits.
	public static class Program
	{
		public static void Main(string[] args)
		{
			Host.Boot(args.Length > 0 && args[0] == "test");
			string line;
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
				Host.Run(line);
		}
	}
}
