// Stand-in for POI Loader (another maker's program that copies POI files to a GPS device):
// it only says what it is and prints the arguments TallaRo gave it.
using System;

namespace PoiLoader
{
	static class Program
	{
		static void Main(string[] args)
		{
			Console.WriteLine("PoiLoader stand-in (not POI Loader), arguments: [" + string.Join(" ", args) + "]");
		}
	}
}
