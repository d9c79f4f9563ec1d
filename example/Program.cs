using System;
using System.IO;

// Starts the game with its save folder, then reads one command a line from standard input.
if (args.Length != 1) {
	Console.Error.WriteLine ("usage: dotnet run --project example -- DATA_DIR");
	return 1;
}
Host host = new Host (Path.GetFullPath (args [0]));
Console.WriteLine (host.Status ());
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine ("> " + line);
	try {
		Console.WriteLine (host.Do (line));
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
		Console.WriteLine ("bad argument: " + line);
	}
}
return 0;
