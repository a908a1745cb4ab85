using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace RENROZA.Tests
{
	/// <summary>
	/// The start and its update check; App.config of the tests points updateUrl at a server of
	/// the test's own on loopback.
	/// </summary>
	public class StartTests
	{
		/// <summary>
		/// This is the same path Logger writes to, so the tests read exactly what the program
		/// logged.
		/// </summary>
		private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RENROZA.log");

		private static HttpListener Serve(HttpStatusCode status, string body)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:48600/");
			listener.Start();
			// Only one context is accepted, so a second request in the same test gets no answer.
			listener.BeginGetContext(result =>
			{
				HttpListenerResponse response = listener.EndGetContext(result).Response;
				response.StatusCode = (int)status;
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				response.OutputStream.Write(bytes, 0, bytes.Length);
				response.Close();
			}, null);
			return listener;
		}

		[Fact]
		public void StartOpensTheWindowAfterFindingTheProgramUpToDate()
		{
			// Application.ProductVersion of the program: the informational version of its executable.
			string version = typeof(Program).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
			// Deleting the log first keeps an older run's up-to-date line from passing this test.
			File.Delete(LogFile);
			Form6000 form = null;
			string keyNames = null;
			EventHandler idle = null;
			// Idle fires once Main's message loop runs after the form has loaded. The handler
			// unsubscribes itself, reads the key names and closes the form, which ends
			// Application.Run and lets Main return.
			idle = (sender, e) =>
			{
				Application.Idle -= idle;
				form = Application.OpenForms.OfType<Form6000>().Single();
				keyNames = form.Controls["TextBoxShowKeyName"].Text;
				form.Close();
			};
			// Serving the program's own version as the body makes the check find it up to date.
			using (Serve(HttpStatusCode.OK, version))
			{
				Application.Idle += idle;
				Program.Main(new[] { "0123456789abcdef0123456789abcdef", "S1" });
			}
			Assert.Equal("0123456789abcdef0123456789abcdef", form.setTkey);
			Assert.Equal("S1", form.setSID);
			Assert.StartsWith("limit : Number", keyNames);
			Assert.Contains("[INFO] [AutoUpdater] Application is up to date", File.ReadAllText(LogFile));
		}

		[Fact]
		public void UpdateCheckLogsTheExceptionWhenTheServerFails()
		{
			using (Serve(HttpStatusCode.NotFound, ""))
			{
				AutoUpdater.CheckForUpdates();
			}
			// The expected line has LogException's form: the message, a colon, then the
			// exception's text.
			Assert.Contains("[ERROR] [AutoUpdater] Error checking for updates: System.Net.WebException: The remote server returned an error: (404) Not Found.", File.ReadAllText(LogFile));
		}
	}
}
