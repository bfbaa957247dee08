/*
 * Waits a given number of seconds, from 1 to 60, and then starts the file at the given path,
 * showing a message box for bad arguments instead.
 */
namespace DelayedLauncher
{
	using System;
	using System.IO;

	using System.Windows.Forms;

	class DelayedLauncher
	{
		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length != 2)
				MessageBox.Show("Parameters have to be: seconds, \"fullpath\"");
			else if (!File.Exists(args[1]))
				MessageBox.Show("Exe does not exist.");
			else
			{
				int sec = 0;
				try
				{
					sec = Convert.ToInt32(args[0].Trim());
					if (sec < 1 || sec > 60)
						throw new Exception();
				}
				catch
				{
					MessageBox.Show("Bad value for seconds. Has to be between 1 and 60 (including).");
					return;
				}

				DateTime start = DateTime.Now;
				// Polls the clock every half second, so the launch may come up to about 500 ms
				// after the requested delay.
				while (DateTime.Now.Subtract(start).TotalSeconds < sec)
					System.Threading.Thread.Sleep(500);
				System.Diagnostics.Process.Start(args[1]);
			}
		}
	}
}
