/*
 * Shows a fixed-size About window laid out by InitializeComponent. The constructor then checks the
 * passed registration record: only when Registered is set does it replace the "unregistered" text
 * and fill the name and e-mail labels. Otherwise those two labels stay empty. The OK button just
 * closes the window.
 */
using System;
using System.Windows.Forms;

namespace eBook_Fixer
{
    /// <summary>
    /// About box. It shows the program's name, version and copyright, and the registration state
    /// that MainForm read.
    /// </summary>
    public class AboutForm : Form
    {
        #region Windows Generated Code
        private void InitializeComponent()
        {
            this.ProgramNameLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.AllRightsLabel = new System.Windows.Forms.Label();
            this.RegistrationLabel = new System.Windows.Forms.Label();
            this.NameLabel = new System.Windows.Forms.Label();
            this.EMailLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // ProgramNameLabel
            //
            this.ProgramNameLabel.AutoSize = true;
            this.ProgramNameLabel.Text = "eBook Fixer";
            this.ProgramNameLabel.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgramNameLabel.Location = new System.Drawing.Point(12, 9);
            this.ProgramNameLabel.Name = "ProgramNameLabel";
            this.ProgramNameLabel.Size = new System.Drawing.Size(138, 26);
            this.ProgramNameLabel.TabIndex = 0;
            //
            // VersionLabel
            //
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Text = "Version: 2.0";
            this.VersionLabel.Location = new System.Drawing.Point(14, 44);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(63, 13);
            this.VersionLabel.TabIndex = 1;
            //
            // CopyrightLabel
            //
            this.CopyrightLabel.AutoSize = true;
            this.CopyrightLabel.Text = "Copyright © JaltaFen";
            this.CopyrightLabel.Location = new System.Drawing.Point(14, 62);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new System.Drawing.Size(199, 13);
            this.CopyrightLabel.TabIndex = 2;
            //
            // AllRightsLabel
            //
            this.AllRightsLabel.AutoSize = true;
            this.AllRightsLabel.Text = "2004-2006. All Rights Reserved";
            this.AllRightsLabel.Location = new System.Drawing.Point(14, 75);
            this.AllRightsLabel.Name = "AllRightsLabel";
            this.AllRightsLabel.Size = new System.Drawing.Size(157, 13);
            this.AllRightsLabel.TabIndex = 3;
            //
            // RegistrationLabel
            //
            this.RegistrationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RegistrationLabel.Location = new System.Drawing.Point(14, 101);
            this.RegistrationLabel.Name = "RegistrationLabel";
            this.RegistrationLabel.Size = new System.Drawing.Size(211, 13);
            this.RegistrationLabel.TabIndex = 4;
            this.RegistrationLabel.Text = "unregistered";
            //
            // NameLabel
            //
            this.NameLabel.Location = new System.Drawing.Point(14, 117);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(211, 13);
            this.NameLabel.TabIndex = 5;
            //
            // EMailLabel
            //
            this.EMailLabel.Location = new System.Drawing.Point(14, 130);
            this.EMailLabel.Name = "EMailLabel";
            this.EMailLabel.Size = new System.Drawing.Size(211, 13);
            this.EMailLabel.TabIndex = 6;
            //
            // OKButton
            //
            this.OKButton.Location = new System.Drawing.Point(240, 125);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 7;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            //
            // AboutForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((Int32)(((Byte)(159)))), ((Int32)(((Byte)(166)))), ((Int32)(((Byte)(244)))));
            this.ClientSize = new System.Drawing.Size(327, 160);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.EMailLabel);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.RegistrationLabel);
            this.Controls.Add(this.AllRightsLabel);
            this.Controls.Add(this.CopyrightLabel);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.ProgramNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About eBook Fixer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public AboutForm(RegInfoStruct RegInfo)
        {
            InitializeComponent();
            // The designer text "unregistered" stays unless MainForm found a valid registration.
            if (RegInfo.Registered)
            {
                RegistrationLabel.Text = "Registered to";
                // First and last name are joined by one space, so an empty last name leaves a
                // trailing space.
                NameLabel.Text = RegInfo.FirstName + " " + RegInfo.LastName;
                EMailLabel.Text = RegInfo.EMail;
            }
        }

        private System.Windows.Forms.Label ProgramNameLabel;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Label CopyrightLabel;
        private System.Windows.Forms.Label AllRightsLabel;
        private System.Windows.Forms.Label RegistrationLabel;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.Label EMailLabel;
        private System.Windows.Forms.Button OKButton;

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
