/*
 * A designer-built window whose only control is a read-only, multiline text box filling the client
 * area, holding fixed text that lists each service's key names and types. Dispose releases the
 * designer's component container, and the finally block makes base.Dispose run even if that
 * throws.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace RENROZA
{
	/// <summary>
	/// Lists the key names of the three services of Form6000's combo box, each under its
	/// service code; keys marked (*) are required.
	/// </summary>
	[DesignerGenerated]
	public class FormShowKeyName : Form
	{
		private IContainer components;

		internal TextBox TextBoxKeyNames;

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
			this.TextBoxKeyNames = new System.Windows.Forms.TextBox();
			base.SuspendLayout();
			this.TextBoxKeyNames.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextBoxKeyNames.Multiline = true;
			this.TextBoxKeyNames.Name = "TextBoxKeyNames";
			this.TextBoxKeyNames.ReadOnly = true;
			this.TextBoxKeyNames.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TextBoxKeyNames.TabIndex = 0;
			this.TextBoxKeyNames.Text = "[00023 01 042] ข้อมูลทะเบียนราษฎร (ค้นหาด้วยชื่อตัว-ชื่อสกุล)\r\n"
				+ "limit : Number -(*) ต้องใส่เป็นเลข 1 เท่านั้น\r\n"
				+ "firstName : String -(*) ชื่อบุคคล ที่ต้องการค้นหา\r\n"
				+ "lastName : String -(*) นามสกุล ที่ต้องการค้นหา\r\n"
				+ "middleName : String - ชื่อกลาง ที่ต้องการค้นหา\r\n"
				+ "recordNumber : Number - ระบุเลขลำดับรายการที่ ต้องการค้นหา [พบมากกว่า 1 รายการ]\r\n\r\n"
				+ "[00023 01 043] บัตรประจำตัวประชาชน (ค้นหาด้วยหมายเลขคำขอมีบัตร)\r\n"
				+ "limit : Number -(*) ต้องใส่เป็นเลข 1 เท่านั้น\r\n"
				+ "documentNumber : String -(*) หมายเลขคำขอมีบัตร\r\n\r\n"
				+ "[00023 01 007] ทะเบียนบ้าน (รายการคนในบ้าน)\r\n"
				+ "limit : Number -(*) จำนวนรายการที่ต้องการขอข้อมูล (จะต้องไม่เกิน 60)\r\n"
				+ "hid : Number -(*) เลขรหัสประจำบ้าน (11 หลัก)\r\n"
				+ "startRecord : Number -  ลำดับที่ของข้อมูลเริ่มต้น\r\n\r\n"
				+ ">>> เครื่องหมาย (*) คือ KeyName ที่ต้องใส่\r\n";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(499, 300);
			base.Controls.Add(this.TextBoxKeyNames);
			base.Name = "FormShowKeyName";
			this.Text = "KeyName";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public FormShowKeyName()
		{
			InitializeComponent();
		}
	}
}
