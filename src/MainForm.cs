/*
 * A small Windows Forms window that applies two repairs and keeps a trial-use count in the
 * local-machine registry. On construction it lays out its controls, reads or creates the trial and
 * registration values, then reads the Internet Explorer address-bar spoof-detection value to learn
 * whether the SP2 repair is already in effect. The shared m_bSP2 flag sets the SP2 button and menu
 * captions and decides whether they apply or undo that repair. Closing the form checks the same
 * flag to offer the undo. Each Fix menu item and its matching button call the same helper.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eBook_Fixer
{
    public class MainForm : Form
    {
        #region Windows Generated Code
        /// <summary>
        /// Besides layout, this wires each menu item and button to its handler and hooks
        /// FormClosing, so every way of closing the window reaches CloseQuestion.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.fixToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IOErrorMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.SP2ErrorMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RegisterMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.BuyMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ProgramNameLabel = new System.Windows.Forms.Label();
            this.LinePanel = new System.Windows.Forms.Panel();
            this.RegistrationLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.DateLabel = new System.Windows.Forms.Label();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.AllRightsLabel = new System.Windows.Forms.Label();
            this.IOErrorButton = new System.Windows.Forms.Button();
            this.SP2ErrorButton = new System.Windows.Forms.Button();
            this.BuyNowButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(((Int32)(((Byte)(159)))), ((Int32)(((Byte)(166)))), ((Int32)(((Byte)(244)))));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.fileToolStripMenuItem, this.fixToolStripMenuItem, this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(392, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            //
            // fileToolStripMenuItem
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.ExitMenu});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            //
            // ExitMenu
            //
            this.ExitMenu.Name = "ExitMenu";
            this.ExitMenu.Size = new System.Drawing.Size(143, 22);
            this.ExitMenu.ShortcutKeys = Keys.Alt | Keys.F4;
            this.ExitMenu.Text = "E&xit";
            this.ExitMenu.Click += new System.EventHandler(this.ExitMenu_Click);
            //
            // fixToolStripMenuItem
            //
            this.fixToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.IOErrorMenu, this.SP2ErrorMenu});
            this.fixToolStripMenuItem.Name = "fixToolStripMenuItem";
            this.fixToolStripMenuItem.Size = new System.Drawing.Size(33, 20);
            this.fixToolStripMenuItem.Text = "Fi&x";
            //
            // IOErrorMenu
            //
            this.IOErrorMenu.Name = "IOErrorMenu";
            this.IOErrorMenu.Size = new System.Drawing.Size(143, 22);
            this.IOErrorMenu.Text = "&I/O Error 32";
            this.IOErrorMenu.Click += new System.EventHandler(this.IOErrorMenu_Click);
            //
            // SP2ErrorMenu
            //
            this.SP2ErrorMenu.Name = "SP2ErrorMenu";
            this.SP2ErrorMenu.Size = new System.Drawing.Size(143, 22);
            this.SP2ErrorMenu.Text = "&SP2 Error";
            this.SP2ErrorMenu.Click += new System.EventHandler(this.SP2ErrorMenu_Click);
            //
            // helpToolStripMenuItem
            //
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.RegisterMenu, this.BuyMenu, this.AboutMenu});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            //
            // RegisterMenu
            //
            this.RegisterMenu.Name = "RegisterMenu";
            this.RegisterMenu.Size = new System.Drawing.Size(137, 22);
            this.RegisterMenu.Text = "&Register...";
            this.RegisterMenu.Click += new System.EventHandler(this.RegisterMenu_Click);
            //
            // BuyMenu
            //
            this.BuyMenu.Name = "BuyMenu";
            this.BuyMenu.Size = new System.Drawing.Size(137, 22);
            this.BuyMenu.Text = "&Buy...";
            this.BuyMenu.Click += new System.EventHandler(this.BuyMenu_Click);
            //
            // AboutMenu
            //
            this.AboutMenu.Name = "AboutMenu";
            this.AboutMenu.Size = new System.Drawing.Size(137, 22);
            this.AboutMenu.Text = "&About...";
            this.AboutMenu.Click += new System.EventHandler(this.AboutMenu_Click);
            //
            // ProgramNameLabel
            //
            this.ProgramNameLabel.AutoSize = true;
            this.ProgramNameLabel.Text = "eBook Fixer";
            this.ProgramNameLabel.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgramNameLabel.Location = new System.Drawing.Point(232, 9);
            this.ProgramNameLabel.Name = "ProgramNameLabel";
            this.ProgramNameLabel.Size = new System.Drawing.Size(138, 26);
            this.ProgramNameLabel.TabIndex = 1;
            //
            // LinePanel
            //
            this.LinePanel.BorderStyle = BorderStyle.FixedSingle;
            this.LinePanel.Location = new System.Drawing.Point(170, 38);
            this.LinePanel.Name = "LinePanel";
            this.LinePanel.Size = new System.Drawing.Size(200, 1);
            this.LinePanel.TabIndex = 2;
            //
            // RegistrationLabel
            //
            this.RegistrationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RegistrationLabel.Location = new System.Drawing.Point(159, 57);
            this.RegistrationLabel.Name = "RegistrationLabel";
            this.RegistrationLabel.Size = new System.Drawing.Size(211, 23);
            this.RegistrationLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.RegistrationLabel.TabIndex = 3;
            this.RegistrationLabel.Text = "unregistered";
            //
            // VersionLabel
            //
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Text = "Version: 2.0";
            this.VersionLabel.Location = new System.Drawing.Point(307, 91);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(63, 13);
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.VersionLabel.TabIndex = 4;
            //
            // DateLabel
            //
            this.DateLabel.AutoSize = true;
            this.DateLabel.Text = "Release date: 28/08/2006";
            this.DateLabel.Location = new System.Drawing.Point(236, 104);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Size = new System.Drawing.Size(134, 13);
            this.DateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.DateLabel.TabIndex = 5;
            //
            // CopyrightLabel
            //
            this.CopyrightLabel.AutoSize = true;
            this.CopyrightLabel.Text = "Copyright © JaltaFen";
            this.CopyrightLabel.Location = new System.Drawing.Point(171, 137);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new System.Drawing.Size(199, 13);
            this.CopyrightLabel.TabIndex = 6;
            //
            // AllRightsLabel
            //
            this.AllRightsLabel.AutoSize = true;
            this.AllRightsLabel.Text = "2004-2006. All Rights Reserved";
            this.AllRightsLabel.Location = new System.Drawing.Point(213, 150);
            this.AllRightsLabel.Name = "AllRightsLabel";
            this.AllRightsLabel.Size = new System.Drawing.Size(157, 13);
            this.AllRightsLabel.TabIndex = 7;
            //
            // IOErrorButton
            //
            this.IOErrorButton.Location = new System.Drawing.Point(12, 57);
            this.IOErrorButton.Name = "IOErrorButton";
            this.IOErrorButton.Size = new System.Drawing.Size(120, 23);
            this.IOErrorButton.TabIndex = 8;
            this.IOErrorButton.Text = "I/O Error 32 Fix";
            this.IOErrorButton.UseVisualStyleBackColor = true;
            this.IOErrorButton.Click += new System.EventHandler(this.IOErrorButton_Click);
            //
            // SP2ErrorButton
            //
            this.SP2ErrorButton.Location = new System.Drawing.Point(12, 81);
            this.SP2ErrorButton.Name = "SP2ErrorButton";
            this.SP2ErrorButton.Size = new System.Drawing.Size(120, 23);
            this.SP2ErrorButton.TabIndex = 9;
            this.SP2ErrorButton.Text = "SP2 Error Fix";
            this.SP2ErrorButton.UseVisualStyleBackColor = true;
            this.SP2ErrorButton.Click += new System.EventHandler(this.SP2ErrorButton_Click);
            //
            // BuyNowButton
            //
            this.BuyNowButton.Location = new System.Drawing.Point(12, 127);
            this.BuyNowButton.Name = "BuyNowButton";
            this.BuyNowButton.Size = new System.Drawing.Size(120, 23);
            this.BuyNowButton.TabIndex = 10;
            this.BuyNowButton.Text = "Buy Now...";
            this.BuyNowButton.UseVisualStyleBackColor = true;
            this.BuyNowButton.Click += new System.EventHandler(this.BuyNowButton_Click);
            //
            // ExitButton
            //
            this.ExitButton.Location = new System.Drawing.Point(12, 156);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(120, 23);
            this.ExitButton.TabIndex = 0;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            //
            // MainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((Int32)(((Byte)(159)))), ((Int32)(((Byte)(166)))), ((Int32)(((Byte)(244)))));
            this.ClientSize = new System.Drawing.Size(392, 196);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.BuyNowButton);
            this.Controls.Add(this.SP2ErrorButton);
            this.Controls.Add(this.IOErrorButton);
            this.Controls.Add(this.AllRightsLabel);
            this.Controls.Add(this.CopyrightLabel);
            this.Controls.Add(this.DateLabel);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.RegistrationLabel);
            this.Controls.Add(this.LinePanel);
            this.Controls.Add(this.ProgramNameLabel);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "eBook Fixer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The null check matters because components starts as null and nothing here assigns
            // it.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public MainForm()
        {
            InitializeComponent();
            // InitApp must follow InitializeComponent because ReadRegInfo changes
            // RegistrationLabel and hides or disables controls that must already exist.
            InitApp();
            RegistryKey Reg = Registry.LocalMachine;
            try
            {
                RegistryKey key = Reg.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Security\Adv AddrBar Spoof Detection");
                if (key != null)
                {
                    // A missing value defaults to 9, so only an explicit 0 counts as the repair
                    // being in effect. If the stored value is not a DWORD, the Int32 cast throws
                    // and the catch below handles it.
                    Int32 nEnable = (Int32)key.GetValue("Enable", 9);
                    if (nEnable == 0)
                    {
                        SP2ErrorButton.Text = "Undo SP2 Error Fix";
                        SP2ErrorMenu.Text = "Undo SP2 Error Fix";
                        m_bSP2 = true;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                this.Close();
            }
        }

        private System.Windows.Forms.Panel LinePanel;
        private System.Windows.Forms.Button IOErrorButton;
        private System.Windows.Forms.ToolStripMenuItem IOErrorMenu;
        private System.Windows.Forms.Button SP2ErrorButton;
        private System.Windows.Forms.ToolStripMenuItem SP2ErrorMenu;
        private System.Windows.Forms.Button BuyNowButton;
        private System.Windows.Forms.Label RegistrationLabel;
        private System.Windows.Forms.ToolStripMenuItem RegisterMenu;
        private System.Windows.Forms.ToolStripMenuItem BuyMenu;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Label DateLabel;
        private System.Windows.Forms.ToolStripMenuItem AboutMenu;
        private System.Windows.Forms.Label ProgramNameLabel;
        private System.Windows.Forms.Label CopyrightLabel;
        private System.Windows.Forms.Label AllRightsLabel;
        private System.Windows.Forms.ToolStripMenuItem ExitMenu;
        private System.Windows.Forms.ToolStripMenuItem fixToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.ComponentModel.IContainer components = null;

        private RegInfoStruct RegInfo;
        /// <summary>
        /// True while Enable is 0 as FixSP2 writes it. It switches the SP2 button and menu into
        /// undo mode and makes closing offer the undo.
        /// </summary>
        private bool m_bSP2;

        /// <summary>
        /// Shows dialog with options when the application is closed.
        /// </summary>
        private void CloseQuestion()
        {
            // This runs from FormClosing. Choosing Cancel does not stop the close; it only skips
            // the undo.
            if (m_bSP2 && MessageBox.Show("You need to undo the SP2 fix as it poses a possible security risk if left.\r\n" + 
                                        "Click OK to undo the fix or Cancel to exit the program.",
                                        "Information",
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                UnFixSP2();
            }
        }

        /// <summary>
        /// Fixes the I/O error.
        /// </summary>
        private void FixIO()
        {
            string strTemp = System.IO.Path.GetTempPath();
            string[] names = System.IO.Directory.GetDirectories(strTemp);
            for (int ix = 0; ix < names.Length; ++ix)
            {
                string strName = System.IO.Path.GetFileName(names[ix]);
                // Only temp subdirectories whose name is exactly 20 characters and starts with CA
                // are deleted, recursively. Other folders are left alone.
                if (strName.Length == 20 && strName[0] == 'C' && strName[1] == 'A') // "CA *";
                {
                    try
                    {
                        System.IO.Directory.Delete(names[ix], true);
                    }
                    catch (Exception e)
                    {
                        // The first failed delete ends the scan. Folders already deleted stay
                        // deleted, and the success message is not shown.
                        MessageBox.Show(e.Message);
                        return;
                    }
                }
            }
            MessageBox.Show("Fix applied. You can now view your eBooks.", "Fix applied");
        }

        /// <summary>
        /// Fixes the SP2 error.
        /// </summary>
        private void FixSP2()
        {
            RegistryKey Reg = Registry.LocalMachine;
            try
            {
                RegistryKey key = Reg.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Security\Adv AddrBar Spoof Detection");
                // Writing 0 as a DWORD lets the constructor's Int32 cast read it back on the next
                // start and restore undo mode.
                key.SetValue("Enable", 0, RegistryValueKind.DWord);
                key.Close();
                SP2ErrorButton.Text = "Undo SP2 Error Fix";
                SP2ErrorMenu.Text = "Undo SP2 Error Fix";
                m_bSP2 = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                this.Close();
                return;
            }
            MessageBox.Show("Fix applied. You can now view your eBooks.", "Fix applied");
        }

        /// <summary>
        /// Undoes the SP2 fix.
        /// </summary>
        private void UnFixSP2()
        {
            RegistryKey Reg = Registry.LocalMachine;
            try
            {
                RegistryKey key = Reg.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Security\Adv AddrBar Spoof Detection");
                // DeleteValue throws if Enable is already absent. That exception lands in the
                // catch, which shows the message and closes the form.
                key.DeleteValue("Enable");
                key.Close();
                SP2ErrorButton.Text = "SP2 Error Fix";
                SP2ErrorMenu.Text = "SP2 Error Fix";
                m_bSP2 = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                this.Close();
                return;
            }
            MessageBox.Show("Fix removed.");
        }

        /// <summary>
        /// Inits the app.
        /// </summary>
        private void InitApp()
        {
            RegInfo = new RegInfoStruct();
            ReadRegInfo();
        }

        /// <summary>
        /// Closes the application; closing asks about undoing the fix.
        /// </summary>
        private void AppClose()
        {
            // Close raises FormClosing, so this also goes through CloseQuestion.
            this.Close();
        }

        /// <summary>
        /// Goes to the buy now page.
        /// </summary>
        private void BuyNowPage()
        {
            System.Diagnostics.Process.Start("http://www.vendor-shop.example/buy.php");
        }

        private void ReadRegInfo()
        {
            RegistryKey Reg = Registry.LocalMachine;
            try
            {
                // The key is opened writable because the trial count is decremented further down.
                RegistryKey key = Reg.OpenSubKey(@"Software\JaltaFen", true);
                if (key == null)
                {
                    CreateRegInfo();
                    RegistrationLabel.Text += " (" + RegInfo.Count + " uses left)";
                    return;
                }
                // A missing counts value reads as 0. This form writes counts as a DWORD, so the
                // Int32 cast holds for values it stored.
                RegInfo.Count = (Int32)key.GetValue("counts", 0);
                String strReg = (String)key.GetValue("registered", "");
                // A matching registered value skips both the trial check and the decrement. It
                // also hides every purchase and register item and clears the label.
                if (strReg != null && strReg.CompareTo("05aa05b9da4da88f86c3522aac073a7f") == 0)
                {
                    RegInfo.Code = (String)key.GetValue("code");
                    RegInfo.FirstName = (String)key.GetValue("firstname");
                    RegInfo.LastName = (String)key.GetValue("lastname");
                    RegInfo.EMail = (String)key.GetValue("email");
                    RegInfo.Registered = true;
                    BuyNowButton.Visible = false;
                    BuyMenu.Visible = false;
                    RegisterMenu.Visible = false;
                    RegistrationLabel.Text = "";
                    return;
                }
                // Trace: the first run stores 5 and shows 6. Later runs read 5, 4, 3, 2, 1 and 0,
                // each storing one less. The run that reads 0 stores -1 and shows 0 uses left. The
                // run after that reads -1 and disables both repairs.
                if (RegInfo.Count < 0)
                {
                    IOErrorButton.Enabled = false;
                    SP2ErrorButton.Enabled = false;
                    IOErrorMenu.Enabled = false;
                    SP2ErrorMenu.Enabled = false;
                    RegistrationLabel.Text = "your trial period expired!";
                    return;
                }
                // The stored value is one below the count shown, so the label reports the count
                // read on this run.
                key.SetValue("counts", RegInfo.Count - 1);
                RegistrationLabel.Text += " (" + RegInfo.Count + " uses left)";
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                this.Close();
            }
        }

        private void CreateRegInfo()
        {
            RegistryKey Reg = Registry.LocalMachine;
            try
            {
                RegistryKey key = Reg.CreateSubKey(@"Software\JaltaFen");
                key.SetValue("counts", 5);
                // The in-memory count is one above the stored 5, so the first run shows 6 uses
                // left and the next run reads 5.
                RegInfo.Count = 6; // leave a while as this is the first run
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Shows the exit question.
        /// </summary>
        private void ExitMenu_Click(object sender, EventArgs e)
        {
            AppClose();
        }

        #region eBookAppControl Events
        private void IOErrorMenu_Click(object sender, EventArgs e)
        {
            FixIO();
        }

        private void SP2ErrorMenu_Click(object sender, EventArgs e)
        {
            // The same click applies or undoes the repair depending on the current flag. FixSP2
            // and UnFixSP2 each flip it only on success.
            if (m_bSP2)
                UnFixSP2();
            else
                FixSP2();
        }

        private void RegisterMenu_Click(object sender, EventArgs e)
        {
            // The registration form opens modeless, so the main window stays usable while it is
            // open.
            RegistrationForm RegForm = new RegistrationForm();
            RegForm.Show();
        }

        private void BuyMenu_Click(object sender, EventArgs e)
        {
            BuyNowPage();
        }

        private void AboutMenu_Click(object sender, EventArgs e)
        {
            // The About form receives the registration details loaded by ReadRegInfo.
            AboutForm AboutFrm = new AboutForm(RegInfo);
            AboutFrm.Show();
        }

        #endregion

        private void IOErrorButton_Click(object sender, EventArgs e)
        {
            FixIO();
        }

        private void SP2ErrorButton_Click(object sender, EventArgs e)
        {
            // This mirrors the SP2 menu handler so the button and menu always act the same way.
            if (m_bSP2)
                UnFixSP2();
            else
                FixSP2();
        }

        private void BuyNowButton_Click(object sender, EventArgs e)
        {
            BuyNowPage();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            AppClose();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close path reaches this point, including the title-bar button and Alt+F4.
            CloseQuestion();
        }
    }
}
