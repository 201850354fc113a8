using System;

namespace Host
{
	// dotnet run --project host -- <Scene>: loads the scene and reads commands, one a line, from standard input.
	public static class Program
	{
		public static int Main(string[] args)
		{
			Session session = Session.Start(args.Length > 0 ? args[0] : null);
			if (session == null) return 1;
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string output = session.Do(line);
				if (output.Length > 0) Console.Write(output);
			}
			return 0;
		}
	}
}
