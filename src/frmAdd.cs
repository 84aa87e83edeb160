using System;
using System.Windows.Forms;

namespace WebCamTimeLapse
{
	public partial class frmAdd : Form
	{
		public frmAdd()
		{
			InitializeComponent();
		}

		public string Description
		{
			get { return txtDescription.Text; }
		}

		public string URL
		{
			get { return txtURL.Text; }
		}

		/// <summary>
		/// The interval in minutes, as typed; Form1 parses it.
		/// </summary>
		public string Interval
		{
			get { return txtInterval.Text; }
		}

		public string LocalDirectory
		{
			get { return txtLocalDirectory.Text; }
		}
	}
}
