// stand-in for OpenNETCF's WinAPI wrappers: ShellExecute starts the file through System.Diagnostics.Process
using System.Diagnostics;

namespace OpenNETCF.WinAPI
{
	public class Core
	{
		public static void ShellExecute(string file, string parameters)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, parameters);
			info.UseShellExecute = true;
			Process.Start(info);
		}
	}
}
