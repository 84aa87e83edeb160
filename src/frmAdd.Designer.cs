namespace WebCamTimeLapse
{
	partial class frmAdd
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblURL;
		private System.Windows.Forms.Label lblInterval;
		private System.Windows.Forms.Label lblLocalDirectory;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TextBox txtURL;
		private System.Windows.Forms.TextBox txtInterval;
		private System.Windows.Forms.TextBox txtLocalDirectory;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblURL = new System.Windows.Forms.Label();
			this.lblInterval = new System.Windows.Forms.Label();
			this.lblLocalDirectory = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtURL = new System.Windows.Forms.TextBox();
			this.txtInterval = new System.Windows.Forms.TextBox();
			this.txtLocalDirectory = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(12, 15);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(63, 13);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Description:";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(120, 12);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(300, 20);
			this.txtDescription.TabIndex = 1;
			// 
			// lblURL
			// 
			this.lblURL.AutoSize = true;
			this.lblURL.Location = new System.Drawing.Point(12, 41);
			this.lblURL.Name = "lblURL";
			this.lblURL.Size = new System.Drawing.Size(32, 13);
			this.lblURL.TabIndex = 2;
			this.lblURL.Text = "URL:";
			// 
			// txtURL
			// 
			this.txtURL.Location = new System.Drawing.Point(120, 38);
			this.txtURL.Name = "txtURL";
			this.txtURL.Size = new System.Drawing.Size(300, 20);
			this.txtURL.TabIndex = 3;
			// 
			// lblInterval
			// 
			this.lblInterval.AutoSize = true;
			this.lblInterval.Location = new System.Drawing.Point(12, 67);
			this.lblInterval.Name = "lblInterval";
			this.lblInterval.Size = new System.Drawing.Size(96, 13);
			this.lblInterval.TabIndex = 4;
			this.lblInterval.Text = "Interval (minutes):";
			// 
			// txtInterval
			// 
			this.txtInterval.Location = new System.Drawing.Point(120, 64);
			this.txtInterval.Name = "txtInterval";
			this.txtInterval.Size = new System.Drawing.Size(300, 20);
			this.txtInterval.TabIndex = 5;
			// 
			// lblLocalDirectory
			// 
			this.lblLocalDirectory.AutoSize = true;
			this.lblLocalDirectory.Location = new System.Drawing.Point(12, 93);
			this.lblLocalDirectory.Name = "lblLocalDirectory";
			this.lblLocalDirectory.Size = new System.Drawing.Size(81, 13);
			this.lblLocalDirectory.TabIndex = 6;
			this.lblLocalDirectory.Text = "Local Directory:";
			// 
			// txtLocalDirectory
			// 
			this.txtLocalDirectory.Location = new System.Drawing.Point(120, 90);
			this.txtLocalDirectory.Name = "txtLocalDirectory";
			this.txtLocalDirectory.Size = new System.Drawing.Size(300, 20);
			this.txtLocalDirectory.TabIndex = 7;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(264, 125);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(345, 125);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// frmAdd
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(432, 160);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtLocalDirectory);
			this.Controls.Add(this.lblLocalDirectory);
			this.Controls.Add(this.txtInterval);
			this.Controls.Add(this.lblInterval);
			this.Controls.Add(this.txtURL);
			this.Controls.Add(this.lblURL);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmAdd";
			this.Text = "Add Web Cam";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
