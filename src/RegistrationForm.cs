/*
 * Collects a first name, last name, e-mail address and code, and on Register first checks that no
 * field is empty. It then hashes the code with CodeDigest and compares the result to a fixed
 * digest. Only a match writes the digest, the code and the details as values under
 * Software\JaltaFen in HKEY_LOCAL_MACHINE. Every failure shows a message box and leaves the dialog
 * open. Success asks for a restart and closes the dialog, and Cancel closes it without writing
 * anything.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eBook_Fixer
{
    /// <summary>
    /// Registration dialog. A code whose MD5 digest matches the marker that MainForm.ReadRegInfo
    /// compares is stored with the user's details; MainForm reads them at its next start.
    /// </summary>
    public class RegistrationForm : Form
    {
        #region Windows Generated Code
        private void InitializeComponent()
        {
            this.FirstNameLabel = new System.Windows.Forms.Label();
            this.FirstNameTextBox = new System.Windows.Forms.TextBox();
            this.LastNameLabel = new System.Windows.Forms.Label();
            this.LastNameTextBox = new System.Windows.Forms.TextBox();
            this.EMailLabel = new System.Windows.Forms.Label();
            this.EMailTextBox = new System.Windows.Forms.TextBox();
            this.CodeLabel = new System.Windows.Forms.Label();
            this.CodeTextBox = new System.Windows.Forms.TextBox();
            this.RegisterButton = new System.Windows.Forms.Button();
            this.RegisterCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // FirstNameLabel
            //
            this.FirstNameLabel.AutoSize = true;
            this.FirstNameLabel.Location = new System.Drawing.Point(12, 15);
            this.FirstNameLabel.Name = "FirstNameLabel";
            this.FirstNameLabel.Size = new System.Drawing.Size(58, 13);
            this.FirstNameLabel.TabIndex = 0;
            this.FirstNameLabel.Text = "First name:";
            //
            // FirstNameTextBox
            //
            this.FirstNameTextBox.Location = new System.Drawing.Point(120, 12);
            this.FirstNameTextBox.Name = "FirstNameTextBox";
            this.FirstNameTextBox.Size = new System.Drawing.Size(200, 20);
            this.FirstNameTextBox.TabIndex = 1;
            //
            // LastNameLabel
            //
            this.LastNameLabel.AutoSize = true;
            this.LastNameLabel.Location = new System.Drawing.Point(12, 41);
            this.LastNameLabel.Name = "LastNameLabel";
            this.LastNameLabel.Size = new System.Drawing.Size(59, 13);
            this.LastNameLabel.TabIndex = 2;
            this.LastNameLabel.Text = "Last name:";
            //
            // LastNameTextBox
            //
            this.LastNameTextBox.Location = new System.Drawing.Point(120, 38);
            this.LastNameTextBox.Name = "LastNameTextBox";
            this.LastNameTextBox.Size = new System.Drawing.Size(200, 20);
            this.LastNameTextBox.TabIndex = 3;
            //
            // EMailLabel
            //
            this.EMailLabel.AutoSize = true;
            this.EMailLabel.Location = new System.Drawing.Point(12, 67);
            this.EMailLabel.Name = "EMailLabel";
            this.EMailLabel.Size = new System.Drawing.Size(75, 13);
            this.EMailLabel.TabIndex = 4;
            this.EMailLabel.Text = "E-mail address:";
            //
            // EMailTextBox
            //
            this.EMailTextBox.Location = new System.Drawing.Point(120, 64);
            this.EMailTextBox.Name = "EMailTextBox";
            this.EMailTextBox.Size = new System.Drawing.Size(200, 20);
            this.EMailTextBox.TabIndex = 5;
            //
            // CodeLabel
            //
            this.CodeLabel.AutoSize = true;
            this.CodeLabel.Location = new System.Drawing.Point(12, 93);
            this.CodeLabel.Name = "CodeLabel";
            this.CodeLabel.Size = new System.Drawing.Size(95, 13);
            this.CodeLabel.TabIndex = 6;
            this.CodeLabel.Text = "Registration code:";
            //
            // CodeTextBox
            //
            this.CodeTextBox.Location = new System.Drawing.Point(120, 90);
            this.CodeTextBox.Name = "CodeTextBox";
            this.CodeTextBox.Size = new System.Drawing.Size(200, 20);
            this.CodeTextBox.TabIndex = 7;
            //
            // RegisterButton
            //
            this.RegisterButton.Location = new System.Drawing.Point(164, 124);
            this.RegisterButton.Name = "RegisterButton";
            this.RegisterButton.Size = new System.Drawing.Size(75, 23);
            this.RegisterButton.TabIndex = 8;
            this.RegisterButton.Text = "Register";
            this.RegisterButton.UseVisualStyleBackColor = true;
            this.RegisterButton.Click += new System.EventHandler(this.RegisterButton_Click);
            //
            // RegisterCancelButton
            //
            this.RegisterCancelButton.Location = new System.Drawing.Point(245, 124);
            this.RegisterCancelButton.Name = "RegisterCancelButton";
            this.RegisterCancelButton.Size = new System.Drawing.Size(75, 23);
            this.RegisterCancelButton.TabIndex = 9;
            this.RegisterCancelButton.Text = "Cancel";
            this.RegisterCancelButton.UseVisualStyleBackColor = true;
            this.RegisterCancelButton.Click += new System.EventHandler(this.RegisterCancelButton_Click);
            //
            // RegistrationForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((Int32)(((Byte)(159)))), ((Int32)(((Byte)(166)))), ((Int32)(((Byte)(244)))));
            this.ClientSize = new System.Drawing.Size(332, 159);
            this.Controls.Add(this.RegisterCancelButton);
            this.Controls.Add(this.RegisterButton);
            this.Controls.Add(this.CodeTextBox);
            this.Controls.Add(this.CodeLabel);
            this.Controls.Add(this.EMailTextBox);
            this.Controls.Add(this.EMailLabel);
            this.Controls.Add(this.LastNameTextBox);
            this.Controls.Add(this.LastNameLabel);
            this.Controls.Add(this.FirstNameTextBox);
            this.Controls.Add(this.FirstNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "RegistrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Register eBook Fixer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public RegistrationForm()
        {
            InitializeComponent();
        }

        private System.Windows.Forms.Label FirstNameLabel;
        private System.Windows.Forms.TextBox FirstNameTextBox;
        private System.Windows.Forms.Label LastNameLabel;
        private System.Windows.Forms.TextBox LastNameTextBox;
        private System.Windows.Forms.Label EMailLabel;
        private System.Windows.Forms.TextBox EMailTextBox;
        private System.Windows.Forms.Label CodeLabel;
        private System.Windows.Forms.TextBox CodeTextBox;
        private System.Windows.Forms.Button RegisterButton;
        private System.Windows.Forms.Button RegisterCancelButton;

        /// <summary>
        /// Returns the MD5 digest of the code as 32 lowercase hex digits.
        /// </summary>
        private static String CodeDigest(String strCode)
        {
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(strCode));
            // BitConverter gives pairs joined by dashes, such as "0A-1B"; dropping the dashes and
            // lowering the case gives the 32-character form used by the constant compared against.
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }

        private void RegisterButton_Click(object sender, EventArgs e)
        {
            // Only the length is tested, so a field holding just spaces passes.
            if (FirstNameTextBox.Text.Length == 0 || LastNameTextBox.Text.Length == 0 ||
                EMailTextBox.Text.Length == 0 || CodeTextBox.Text.Length == 0)
            {
                MessageBox.Show("Please fill in every field.", "Information");
                return;
            }
            // The digest must equal the marker that MainForm.ReadRegInfo compares.
            String strReg = CodeDigest(CodeTextBox.Text);
            if (strReg.CompareTo("05aa05b9da4da88f86c3522aac073a7f") != 0)
            {
                MessageBox.Show("The registration code is not valid.", "Invalid code");
                return;
            }
            // Writing under HKEY_LOCAL_MACHINE can be refused for lack of rights. CreateSubKey or
            // SetValue then throws, the catch shows the exception text and the dialog stays open.
            // Values written before the failing call stay in place.
            RegistryKey Reg = Registry.LocalMachine;
            try
            {
                RegistryKey key = Reg.CreateSubKey(@"Software\JaltaFen");
                // The stored "registered" value is the digest, not the typed code, which is
                // written separately under "code".
                key.SetValue("registered", strReg);
                key.SetValue("code", CodeTextBox.Text);
                key.SetValue("firstname", FirstNameTextBox.Text);
                key.SetValue("lastname", LastNameTextBox.Text);
                key.SetValue("email", EMailTextBox.Text);
                key.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show("Thank you for registering. Please restart the program.", "Registered");
            this.Close();
        }

        private void RegisterCancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
