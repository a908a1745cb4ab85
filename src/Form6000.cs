/*
 * Lets a user pick one of three services, build an input string of key=value pairs with
 * URL-encoded values, and send it as an action 6000 request through AMI.AMI_REQUEST. The parsed
 * reply or the error then appears in the output box. Tkey and SID must be set through setTkey and
 * setSID before sending: the request string carries Tkey, and SID is passed to AMI.AMI_SESSION.
 * The combo box choice drives both the key-name help text and the office, version and service
 * codes placed in the request. Add Input appends to the read-only input box, Clear empties it, and
 * Send reads it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RENROZA
{
	[DesignerGenerated]
	public class Form6000 : Form
	{
		private IContainer components;

		internal Label Label1;

		internal Label Label2;

		internal TextBox TextBoxKeyName;

		internal TextBox TextBoxUrlEncode;

		internal Button ButtonSend6000;

		internal TextBox TextBoxOutPut;

		internal Label Value;

		internal TextBox TextBoxValue;

		internal Label Label3;

		internal Button ButtonAddInput;

		internal Button ButtonClear;

		internal Label Label4;

		internal ComboBox ComboBoxServices;

		internal TextBox TextBoxShowKeyName;

		internal Label Label5;

		internal Button ButtonShowKey;

		/// <summary>
		/// Placed right after the 6000 prefix of every request; set through setTkey.
		/// </summary>
		private string Tkey;

		/// <summary>
		/// Passed by reference to AMI.AMI_SESSION before each request; if it is null, SID.Length
		/// throws and the send handler's catch shows the message.
		/// </summary>
		private string SID;

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.Label1 = new System.Windows.Forms.Label();
			this.Label1.Click += new System.EventHandler(Label1_Click);
			this.Label2 = new System.Windows.Forms.Label();
			this.TextBoxKeyName = new System.Windows.Forms.TextBox();
			this.TextBoxUrlEncode = new System.Windows.Forms.TextBox();
			this.ButtonSend6000 = new System.Windows.Forms.Button();
			this.ButtonSend6000.Click += new System.EventHandler(ButtonSend6000_Click);
			this.TextBoxOutPut = new System.Windows.Forms.TextBox();
			this.Value = new System.Windows.Forms.Label();
			this.TextBoxValue = new System.Windows.Forms.TextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.ButtonAddInput = new System.Windows.Forms.Button();
			this.ButtonAddInput.Click += new System.EventHandler(ButtonAddInput_Click);
			this.ButtonClear = new System.Windows.Forms.Button();
			this.ButtonClear.Click += new System.EventHandler(ButtonClear_Click);
			this.Label4 = new System.Windows.Forms.Label();
			this.ComboBoxServices = new System.Windows.Forms.ComboBox();
			this.ComboBoxServices.SelectedIndexChanged += new System.EventHandler(ComboBoxServices_SelectedIndexChanged);
			this.TextBoxShowKeyName = new System.Windows.Forms.TextBox();
			this.Label5 = new System.Windows.Forms.Label();
			this.ButtonShowKey = new System.Windows.Forms.Button();
			this.ButtonShowKey.Click += new System.EventHandler(ButtonShowKey_Click);
			base.SuspendLayout();
			this.Label1.AutoSize = true;
			this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)222);
			this.Label1.Location = new System.Drawing.Point(111, 9);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(354, 50);
			this.Label1.TabIndex = 3;
			this.Label1.Text = "ตัวอย่างการค้นหา ข้อมูล บน Linkage ด้วย\r\nActionCode 6000";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(14, 180);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(53, 13);
			this.Label2.TabIndex = 4;
			this.Label2.Text = "KeyName";
			this.TextBoxKeyName.Location = new System.Drawing.Point(73, 177);
			this.TextBoxKeyName.Name = "TextBoxKeyName";
			this.TextBoxKeyName.Size = new System.Drawing.Size(106, 20);
			this.TextBoxKeyName.TabIndex = 5;
			this.TextBoxUrlEncode.Location = new System.Drawing.Point(131, 205);
			this.TextBoxUrlEncode.Multiline = true;
			this.TextBoxUrlEncode.Name = "TextBoxUrlEncode";
			this.TextBoxUrlEncode.ReadOnly = true;
			this.TextBoxUrlEncode.Size = new System.Drawing.Size(383, 20);
			this.TextBoxUrlEncode.TabIndex = 7;
			this.ButtonSend6000.Location = new System.Drawing.Point(12, 234);
			this.ButtonSend6000.Name = "ButtonSend6000";
			this.ButtonSend6000.Size = new System.Drawing.Size(55, 23);
			this.ButtonSend6000.TabIndex = 9;
			this.ButtonSend6000.Text = "ส่ง 6000";
			this.ButtonSend6000.UseVisualStyleBackColor = true;
			this.TextBoxOutPut.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.TextBoxOutPut.Location = new System.Drawing.Point(73, 234);
			this.TextBoxOutPut.Multiline = true;
			this.TextBoxOutPut.Name = "TextBoxOutPut";
			this.TextBoxOutPut.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TextBoxOutPut.Size = new System.Drawing.Size(499, 204);
			this.TextBoxOutPut.TabIndex = 7;
			this.Value.AutoSize = true;
			this.Value.Location = new System.Drawing.Point(186, 180);
			this.Value.Name = "Value";
			this.Value.Size = new System.Drawing.Size(34, 13);
			this.Value.TabIndex = 11;
			this.Value.Text = "Value";
			this.TextBoxValue.Location = new System.Drawing.Point(226, 177);
			this.TextBoxValue.Name = "TextBoxValue";
			this.TextBoxValue.Size = new System.Drawing.Size(121, 20);
			this.TextBoxValue.TabIndex = 6;
			this.Label3.AutoSize = true;
			this.Label3.Location = new System.Drawing.Point(14, 208);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(111, 13);
			this.Label3.TabIndex = 13;
			this.Label3.Text = "INPUT (URL Encode)";
			this.ButtonAddInput.Location = new System.Drawing.Point(353, 176);
			this.ButtonAddInput.Name = "ButtonAddInput";
			this.ButtonAddInput.Size = new System.Drawing.Size(75, 23);
			this.ButtonAddInput.TabIndex = 7;
			this.ButtonAddInput.Text = "Add Input";
			this.ButtonAddInput.UseVisualStyleBackColor = true;
			this.ButtonClear.Location = new System.Drawing.Point(520, 203);
			this.ButtonClear.Name = "ButtonClear";
			this.ButtonClear.Size = new System.Drawing.Size(52, 23);
			this.ButtonClear.TabIndex = 15;
			this.ButtonClear.Text = "Clear";
			this.ButtonClear.UseVisualStyleBackColor = true;
			this.Label4.AutoSize = true;
			this.Label4.Location = new System.Drawing.Point(3, 66);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(64, 13);
			this.Label4.TabIndex = 17;
			this.Label4.Text = "เลือก Servie";
			this.ComboBoxServices.FormattingEnabled = true;
			this.ComboBoxServices.Items.AddRange(new object[] { "[00023 01 042] ข้อมูลทะเบียนราษฎร (ค้นหาด้วยชื่อตัว-ชื่อสกุล)", "[00023 01 043] บัตรประจำตัวประชาชน (ค้นหาด้วยหมายเลขคำขอมีบัตร) ", "[00023 01 007] ทะเบียนบ้าน (รายการคนในบ้าน)" });
			this.ComboBoxServices.Location = new System.Drawing.Point(73, 63);
			this.ComboBoxServices.Name = "ComboBoxServices";
			this.ComboBoxServices.Size = new System.Drawing.Size(499, 21);
			this.ComboBoxServices.TabIndex = 18;
			this.TextBoxShowKeyName.Location = new System.Drawing.Point(73, 90);
			this.TextBoxShowKeyName.Multiline = true;
			this.TextBoxShowKeyName.Name = "TextBoxShowKeyName";
			this.TextBoxShowKeyName.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TextBoxShowKeyName.Size = new System.Drawing.Size(499, 81);
			this.TextBoxShowKeyName.TabIndex = 19;
			this.Label5.AutoSize = true;
			this.Label5.Location = new System.Drawing.Point(14, 93);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(53, 26);
			this.Label5.TabIndex = 20;
			this.Label5.Text = "ตัวเลือก \r\nKeyName";
			this.Label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.ButtonShowKey.Location = new System.Drawing.Point(14, 125);
			this.ButtonShowKey.Name = "ButtonShowKey";
			this.ButtonShowKey.Size = new System.Drawing.Size(53, 23);
			this.ButtonShowKey.TabIndex = 21;
			this.ButtonShowKey.Text = "Show";
			this.ButtonShowKey.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(584, 450);
			base.Controls.Add(this.ButtonShowKey);
			base.Controls.Add(this.Label5);
			base.Controls.Add(this.TextBoxShowKeyName);
			base.Controls.Add(this.ComboBoxServices);
			base.Controls.Add(this.Label4);
			base.Controls.Add(this.ButtonClear);
			base.Controls.Add(this.ButtonAddInput);
			base.Controls.Add(this.Label3);
			base.Controls.Add(this.TextBoxValue);
			base.Controls.Add(this.Value);
			base.Controls.Add(this.TextBoxOutPut);
			base.Controls.Add(this.ButtonSend6000);
			base.Controls.Add(this.TextBoxUrlEncode);
			base.Controls.Add(this.TextBoxKeyName);
			base.Controls.Add(this.Label2);
			base.Controls.Add(this.Label1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "Form6000";
			this.Text = "ActionCode 6000";
			base.Load += new System.EventHandler(Form6000_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public string setTkey
		{
			get
			{
				return Tkey;
			}
			set
			{
				Tkey = value;
			}
		}

		public string setSID
		{
			get
			{
				return SID;
			}
			set
			{
				SID = value;
			}
		}

		/// <summary>
		/// Used only to turn the status code from AMI_REQUEST into a description for the output
		/// box.
		/// </summary>
		private AMI.AMI_STATUS ami_stt = new AMI.AMI_STATUS();

		/// <summary>
		/// Replaced on every Show click, after the previous instance is closed and disposed.
		/// </summary>
		private FormShowKeyName showKey = new FormShowKeyName();

		public Form6000()
		{
			InitializeComponent();
			// Loading the icon is best effort: a missing file is skipped and any load error is
			// swallowed, so the form still opens with its default icon.
			try
			{
				string iconPath = Path.Combine(Application.StartupPath, "lornetro.ico");
				if (File.Exists(iconPath))
				{
					base.Icon = new Icon(iconPath);
				}
			}
			catch
			{
			}
		}

		private void Form6000_Load(object sender, EventArgs e)
		{
			// Selecting the first service raises SelectedIndexChanged, which fills the key-name
			// help box before the user does anything.
			ComboBoxServices.SelectedIndex = 0;
		}

		private void ButtonClear_Click(object sender, EventArgs e)
		{
			TextBoxUrlEncode.Text = "";
		}

		private void ButtonAddInput_Click(object sender, EventArgs e)
		{
			if (TextBoxKeyName.TextLength > 0)
			{
				// A length above 1 counts as existing input, so the new pair is joined with '&';
				// e.g. 'limit=1' plus key firstName and value 'A B' gives 'limit=1&firstName=A+B'.
				if (TextBoxUrlEncode.TextLength > 1)
				{
					TextBoxUrlEncode.Text = TextBoxUrlEncode.Text + "&" + TextBoxKeyName.Text + "=" + WebUtility.UrlEncode(TextBoxValue.Text);
				}
				else
				{
					TextBoxUrlEncode.Text = TextBoxKeyName.Text + "=" + WebUtility.UrlEncode(TextBoxValue.Text);
				}
			}
			else
			{
				MessageBox.Show("ไม่ได้ใส่ KeyName", ButtonAddInput.Text);
			}
			// Both fields are emptied even when the key name was missing, so a typed value is
			// discarded in that case.
			TextBoxKeyName.Text = "";
			TextBoxValue.Text = "";
		}

		private void ButtonSend6000_Click(object sender, EventArgs e)
		{
			if (ComboBoxServices.SelectedIndex < 0)
			{
				MessageBox.Show("ต้องเลือก Services ก่อน", ButtonSend6000.Text);
				return;
			}
			// Input of three characters or fewer, such as 'a=1', is rejected before anything is
			// sent.
			if (TextBoxUrlEncode.TextLength <= 3)
			{
				MessageBox.Show(Label3.Text + " ไม่ถูกต้อง", ButtonSend6000.Text);
				return;
			}
			TextBoxOutPut.Text = "";
			// DoEvents lets the cleared output box repaint before the blocking native call.
			Application.DoEvents();
			IntPtr buffer = IntPtr.Zero;
			try
			{
				int outLength = 0;
				int bufferSize = 65536;
				int returnCode = 99;
				int status = -99;
				string office = "";
				string version = "";
				string service = "";
				// Each index maps to the bracketed codes shown in its combo box item; any other
				// index leaves all three codes empty.
				switch (ComboBoxServices.SelectedIndex)
				{
					case 0:
						office = "00023";
						version = "01";
						service = "042";
						break;
					case 1:
						office = "00023";
						version = "01";
						service = "043";
						break;
					case 2:
						office = "00023";
						version = "01";
						service = "007";
						break;
				}

				// The request is the text 6000, then Tkey, the five-character office,
				// two-character version and three-character service, then the trimmed input; e.g.
				// index 2 gives 6000 + Tkey + 0002301007 + input.
				string request = $"6000{Tkey}{office}{version}{service}{TextBoxUrlEncode.Text.Trim()}";
				int timeLimit = 30;
				// This unmanaged block is allocated on every send, and AMI_REQUEST writes the
				// reply into it; the finally below frees it. Its size is passed by reference, so
				// the call may change bufferSize.
				buffer = Marshal.AllocHGlobal(bufferSize);
				// The session length is read from SID before the call, and both are passed by
				// reference.
				int sessionLength = SID.Length;
				AMI.AMI_SESSION(ref SID, ref sessionLength);
				string hostName = "";
				int requestLength = request.Length;
				returnCode = AMI.AMI_REQUEST(ref hostName, ref request, ref requestLength, buffer, ref bufferSize, ref outLength, ref timeLimit, ref status);
				if (returnCode == 0)
				{
					TextBoxOutPut.Text = TextBoxOutPut.Text + Environment.NewLine + Environment.NewLine;
					// The array is one byte longer than the reply and only outLength bytes are
					// copied, so its last byte stays zero when AMI.Recive5000 parses it.
					byte[] data = new byte[outLength + 1];
					Marshal.Copy(buffer, data, 0, outLength);
					AMI.Recive5000 recive = new AMI.Recive5000(ref data);
					// The report lists the reply's action code, the codes and input that were
					// sent, the return and status codes with the status description, the reply's
					// return status, and its JSON data followed by a '>' marker.
					TextBoxOutPut.Text = "Action: " + recive.ReActioCode4;
					TextBoxOutPut.Text = TextBoxOutPut.Text + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "Office: " + office;
					TextBoxOutPut.Text = TextBoxOutPut.Text + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "Version: " + version;
					TextBoxOutPut.Text = TextBoxOutPut.Text + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "Service: " + service;
					TextBoxOutPut.Text = TextBoxOutPut.Text + Environment.NewLine + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "INPUT URL Encode: " + TextBoxUrlEncode.Text.Trim();
					TextBoxOutPut.Text = TextBoxOutPut.Text + Environment.NewLine + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "ReturnCode: " + returnCode.ToString() + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "Status: " + status.ToString() + " " + ami_stt.GetStatus3Description(status) + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "ReturnStatus: " + recive.ReturnStatus5;
					TextBoxOutPut.Text = TextBoxOutPut.Text + Environment.NewLine + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "Data JSON: " + Environment.NewLine + recive.DataJSON + ">";
					TextBoxOutPut.Text = TextBoxOutPut.Text + Environment.NewLine + " ";
				}
				else
				{
					// On a nonzero return code the request itself is echoed with its length,
					// between brackets, along with the codes.
					TextBoxOutPut.Text = "AMI_REQUEST() Send Error ReturnCode: " + returnCode.ToString() + " and status: " + status.ToString() + " " + ami_stt.GetStatus3Description(status) + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "Send String Size : " + request.Length.ToString() + Environment.NewLine;
					TextBoxOutPut.Text = TextBoxOutPut.Text + "Send String : [" + request + Environment.NewLine + "]";
				}
			}
			catch (Exception ex)
			{
				// The caption comes from the clicked control, so this cast assumes the handler is
				// only wired to a Button.
				Button button = (Button)sender;
				MessageBox.Show(ex.Message, button.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// buffer starts as IntPtr.Zero, so this also runs when the exception came before
				// allocation.
				Marshal.FreeHGlobal(buffer);
			}
		}

		private void ButtonShowKey_Click(object sender, EventArgs e)
		{
			// showKey starts as a new form, so the first click closes and disposes a window that
			// was never shown.
			if (showKey != null)
			{
				showKey.Close();
				showKey.Dispose();
			}
			showKey = new FormShowKeyName();
			showKey.Show();
		}

		private void ComboBoxServices_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing first leaves the help box empty for any index outside 0 to 2; starred key
			// names are the ones each service requires.
			TextBoxShowKeyName.Text = "";
			switch (ComboBoxServices.SelectedIndex)
			{
				case 0:
					TextBoxShowKeyName.Text = "limit : Number -(*) ต้องใส่เป็นเลข 1 เท่านั้น\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + "firstName : String -(*) ชื่อบุคคล ที่ต้องการค้นหา\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + "lastName : String -(*) นามสกุล ที่ต้องการค้นหา\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + "middleName : String - ชื่อกลาง ที่ต้องการค้นหา\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + "recordNumber : Number - ระบุเลขลำดับรายการที่ ต้องการค้นหา [พบมากกว่า 1 รายการ]\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + ">>> เครื่องหมาย (*) คือ KeyName ที่ต้องใส่\r\n";
					break;
				case 1:
					TextBoxShowKeyName.Text = "limit : Number -(*) ต้องใส่เป็นเลข 1 เท่านั้น\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + "documentNumber : String -(*) หมายเลขคำขอมีบัตร\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + ">>> เครื่องหมาย (*) คือ KeyName ที่ต้องใส่\r\n";
					break;
				case 2:
					TextBoxShowKeyName.Text = "limit : Number -(*) จำนวนรายการที่ต้องการขอข้อมูล (จะต้องไม่เกิน 60)\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + "hid : Number -(*) เลขรหัสประจำบ้าน (11 หลัก)\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + "startRecord : Number -  ลำดับที่ของข้อมูลเริ่มต้น\r\n";
					TextBoxShowKeyName.Text = TextBoxShowKeyName.Text + ">>> เครื่องหมาย (*) คือ KeyName ที่ต้องใส่\r\n";
					break;
			}
		}

		private void Label1_Click(object sender, EventArgs e)
		{
		}
	}
}
