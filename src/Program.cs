using System;
using System.Windows.Forms;

namespace RENROZA
{
	public static class Program
	{
		/// <summary>
		/// Starts the ActionCode 6000 window with the key and the session id from the command line
		/// (key first); the update check runs once the window loads.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Form6000 form = new Form6000();
			if (args.Length >= 2)
			{
				form.setTkey = args[0];
				form.setSID = args[1];
			}
			form.Load += new EventHandler(Form6000_Load);
			Application.Run(form);
		}

		private static void Form6000_Load(object sender, EventArgs e)
		{
			AutoUpdater.CheckForUpdates();
		}
	}
}
