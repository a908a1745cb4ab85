/*
 * Drives a shown Form6000 through its controls, found by name and clicked with PerformClick, with
 * the key and session id set first as the start sets them. Each test gets a fresh form that is
 * disposed afterwards. The assembly attribute runs the tests one at a time, so the whole-process
 * malloc count and Application.OpenForms reflect only one test's work.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RENROZA.Tests
{
	/// <summary>
	/// The window's jobs, with the key and session id set as the start sets them; Send goes
	/// through the stand-in of stubs/ (LD_LIBRARY_PATH=stubs).
	/// </summary>
	public class Form6000Tests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts from a fresh form.
		/// </summary>
		private readonly Form6000 form = new Form6000();

		public Form6000Tests()
		{
			form.setTkey = "0123456789abcdef0123456789abcdef";
			form.setSID = "S1";
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private Control Get(string name)
		{
			// Controls[name] searches only the form's direct children and returns null for an
			// unknown name, so a misnamed or nested control fails at the cast or at .Text.
			return form.Controls[name];
		}

		private void Click(string name)
		{
			((Button)Get(name)).PerformClick();
		}

		/// <summary>
		/// The tests expect each add to append key=value to TextBoxUrlEncode and to empty both
		/// boxes.
		/// </summary>
		private void AddInput(string keyName, string value)
		{
			Get("TextBoxKeyName").Text = keyName;
			Get("TextBoxValue").Text = value;
			Click("ButtonAddInput");
		}

		[Fact]
		public void ChoosingAServiceShowsItsKeyNames()
		{
			Assert.Contains("firstName : String -(*)", Get("TextBoxShowKeyName").Text);
			((ComboBox)Get("ComboBoxServices")).SelectedIndex = 2;
			Assert.Contains("hid : Number -(*)", Get("TextBoxShowKeyName").Text);
			Assert.DoesNotContain("firstName", Get("TextBoxShowKeyName").Text);
		}

		[Fact]
		public void AddInputJoinsPairsWithAmpersandAndEncodesTheValue()
		{
			AddInput("limit", "1");
			AddInput("firstName", "a b&c");
			// The value is form-URL-encoded, turning the space into + and & into %26, so the value
			// cannot split the pair list.
			Assert.Equal("limit=1&firstName=a+b%26c", Get("TextBoxUrlEncode").Text);
			Assert.Equal("", Get("TextBoxKeyName").Text + Get("TextBoxValue").Text);
		}

		[Fact]
		public void ClearEmptiesTheInputAndTheNextPairStartsIt()
		{
			AddInput("limit", "1");
			Click("ButtonClear");
			Assert.Equal("", Get("TextBoxUrlEncode").Text);
			// After Clear, the next pair has no leading &, which gives "hid=2".
			AddInput("hid", "2");
			Assert.Equal("hid=2", Get("TextBoxUrlEncode").Text);
		}

		[Fact]
		public void SendShowsTheReplyOfTheChosenService()
		{
			((ComboBox)Get("ComboBoxServices")).SelectedIndex = 2;
			AddInput("limit", "1");
			AddInput("hid", "12345678901");
			Click("ButtonSend6000");
			// Index 2 is service 00023 01 007, so the output must show office 00023, version 01,
			// service 007 and the encoded input.
			string output = Get("TextBoxOutPut").Text;
			foreach (string line in new[] { "Action: 6000", "Office: 00023", "Version: 01", "Service: 007", "INPUT URL Encode: limit=1&hid=12345678901", "ReturnCode: 0", "Status: 0 ", "ReturnStatus: 00000" })
			{
				Assert.Contains(line, output);
			}
			Assert.Contains("{\"office\":\"00023\",\"version\":\"01\",\"service\":\"007\",\"input\":\"limit=1&hid=12345678901\"}>", output);
		}

		/// <summary>The bytes that malloc has handed out and not had back (glibc).</summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct MallInfo2
		{
			/// <summary>
			/// Ten 8-byte fields in the order glibc lays them out. Only uordblks, the bytes in use,
			/// is read.
			/// </summary>
			public ulong arena, ordblks, smblks, hblks, hblkhd, usmblks, fsmblks, uordblks, fordblks, keepcost;
		}

		[DllImport("libc")]
		private static extern MallInfo2 mallinfo2();

		[Fact]
		public void SendFreesItsReplyBuffer()
		{
			AddInput("limit", "1");
			Click("ButtonSend6000");
			// One send happens before the baseline, so one-time allocations are already counted in
			// it.
			ulong before = mallinfo2().uordblks;
			for (int i = 0; i < 20; i++)
			{
				Click("ButtonSend6000");
			}
			// Twenty more sends may add at most 655360 bytes. A 65536-byte buffer kept on every
			// send would exceed that, since 20 × 65536 = 1310720.
			Assert.InRange(mallinfo2().uordblks, 0UL, before + 10 * 65536);
		}

		[Fact]
		public void SendWithoutSessionShowsTheSendError()
		{
			// An empty session id makes the request fail with return code -1 and status 109, which
			// is reported with GetStatus3Description's text.
			form.setSID = "";
			AddInput("limit", "1");
			Click("ButtonSend6000");
			Assert.StartsWith("AMI_REQUEST() Send Error ReturnCode: -1 and status: 109 NO REQUEST CONNECTION", Get("TextBoxOutPut").Text);
		}

		[Fact]
		public void ShowKeyLeavesOneKeyNameWindowOpen()
		{
			Click("ButtonShowKey");
			FormShowKeyName first = Application.OpenForms.OfType<FormShowKeyName>().Single();
			// The second click must close the first window, leaving one in Application.OpenForms.
			// Single() throws if zero or two are open.
			Click("ButtonShowKey");
			FormShowKeyName second = Application.OpenForms.OfType<FormShowKeyName>().Single();
			Assert.True(first.IsDisposed);
			string keyNames = second.Controls["TextBoxKeyNames"].Text;
			// Disposed before the asserts, so a failing assert does not leave the window open for
			// later tests.
			second.Dispose();
			Assert.Contains("[00023 01 042]", keyNames);
			Assert.Contains("documentNumber : String -(*)", keyNames);
			Assert.Contains("startRecord : Number", keyNames);
		}
	}
}
