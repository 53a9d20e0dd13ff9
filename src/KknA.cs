/*
 * Runs a small window that reloads a fixed web page in a hidden browser control on a repeating
 * schedule. Start reads an interval in minutes, sets the timer from it and loads the page at once.
 * Each timer tick advances the progress bar, and when the bar is full the tick refreshes the page
 * and starts the bar over. Stop halts the timer and resets the bar, and the two buttons and the
 * text box are toggled so that only one of Start and Stop can be clicked at a time.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace KKNA
{
    public class KknA : Form
    {
        private IContainer components = null;
        private MenuStrip menuStripKknA;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private MaskedTextBox maskedTextBoxInterval;
        private Label labelInterval;
        private Label labelMinutes;
        private Button buttonStart;
        private Button buttonStop;
        private WebBrowser webBrowserKknA;
        private ProgressBar progressBarKknA;
        private Timer timerProgress;

        public KknA()
        {
            InitializeComponent();
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            int iLoopTimer;

            // The "99" mask allows at most two digits, so accepted values are 1 to 99; text that
            // does not parse, or 0, goes to the error branch.
            if (int.TryParse(maskedTextBoxInterval.Text, out iLoopTimer) && iLoopTimer > 0)
            {
                // The bar's Maximum is left at its default of 100, so a full bar takes about the
                // entered number of minutes: 15 gives 9000 ms per tick and 900 seconds per bar.
                timerProgress.Interval = iLoopTimer*600;
                timerProgress.Start();
                maskedTextBoxInterval.Enabled = false;
                buttonStart.Enabled = false;
                buttonStop.Enabled = true;
                webBrowserKknA.Navigate("http://www.keepalive.example/KknA/KknA.php?key=YOUR_KEY");
            }
            else
            {
                MessageBox.Show("Please fill in a number higher then 0.", "Error", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                maskedTextBoxInterval.Select();
            }
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Resetting to 0 makes the next Start begin a full cycle.
            progressBarKknA.Value = 0;
            timerProgress.Stop();
            maskedTextBoxInterval.Enabled = true;
            buttonStart.Enabled = true;
            buttonStop.Enabled = false;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("KknA - Keep kotnet Alive\n\nJane Doe\n\nSample Works © 2013",
                            "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void timerProgress_Tick(object sender, EventArgs e)
        {
            // Checked before incrementing because a Value above the bar's Maximum throws.
            if (progressBarKknA.Value == progressBarKknA.Maximum)
            {
                webBrowserKknA.Refresh();
                // Restarting at 1 counts this refresh tick as a step, so each later cycle also
                // takes 100 ticks.
                progressBarKknA.Value = 1;
            }
            else
            {
                progressBarKknA.Value += 1;
            }
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (KknA));
            menuStripKknA = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            exitToolStripMenuItem = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            maskedTextBoxInterval = new MaskedTextBox();
            labelInterval = new Label();
            labelMinutes = new Label();
            buttonStart = new Button();
            buttonStop = new Button();
            webBrowserKknA = new WebBrowser();
            progressBarKknA = new ProgressBar();
            timerProgress = new Timer(components);
            menuStripKknA.SuspendLayout();
            SuspendLayout();
            // 
            // menuStripKknA
            // 
            menuStripKknA.Items.AddRange(new ToolStripItem[] {
                                                                 fileToolStripMenuItem,
                                                                 helpToolStripMenuItem});
            menuStripKknA.Location = new System.Drawing.Point(0, 0);
            menuStripKknA.Name = "menuStripKknA";
            menuStripKknA.Size = new System.Drawing.Size(284, 24);
            menuStripKknA.TabIndex = 0;
            menuStripKknA.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                                                                                 exitToolStripMenuItem});
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            fileToolStripMenuItem.Text = "&File";
            // 
            // exitToolStripMenuItem
            // 
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            exitToolStripMenuItem.Text = "E&xit";
            exitToolStripMenuItem.Click += new EventHandler(exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                                                                                 aboutToolStripMenuItem});
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            aboutToolStripMenuItem.Text = "&About";
            aboutToolStripMenuItem.Click += new EventHandler(aboutToolStripMenuItem_Click);
            // 
            // maskedTextBoxInterval
            // 
            maskedTextBoxInterval.Location = new System.Drawing.Point(63, 27);
            maskedTextBoxInterval.Mask = "99";
            maskedTextBoxInterval.Name = "maskedTextBoxInterval";
            maskedTextBoxInterval.Size = new System.Drawing.Size(30, 20);
            maskedTextBoxInterval.TabIndex = 1;
            maskedTextBoxInterval.Text = "15";
            // 
            // labelInterval
            // 
            labelInterval.AutoSize = true;
            labelInterval.Location = new System.Drawing.Point(12, 30);
            labelInterval.Name = "labelInterval";
            labelInterval.Size = new System.Drawing.Size(45, 13);
            labelInterval.TabIndex = 2;
            labelInterval.Text = "Interval:";
            // 
            // labelMinutes
            // 
            labelMinutes.AutoSize = true;
            labelMinutes.Location = new System.Drawing.Point(99, 30);
            labelMinutes.Name = "labelMinutes";
            labelMinutes.Size = new System.Drawing.Size(43, 13);
            labelMinutes.TabIndex = 3;
            labelMinutes.Text = "minutes";
            // 
            // buttonStart
            // 
            buttonStart.Location = new System.Drawing.Point(12, 53);
            buttonStart.Name = "buttonStart";
            buttonStart.Size = new System.Drawing.Size(75, 23);
            buttonStart.TabIndex = 4;
            buttonStart.Text = "Start";
            buttonStart.UseVisualStyleBackColor = true;
            buttonStart.Click += new EventHandler(buttonStart_Click);
            // 
            // buttonStop
            // 
            buttonStop.Enabled = false;
            buttonStop.Location = new System.Drawing.Point(93, 53);
            buttonStop.Name = "buttonStop";
            buttonStop.Size = new System.Drawing.Size(75, 23);
            buttonStop.TabIndex = 5;
            buttonStop.Text = "Stop";
            buttonStop.UseVisualStyleBackColor = true;
            buttonStop.Click += new EventHandler(buttonStop_Click);
            // 
            // webBrowserKknA
            // 
            webBrowserKknA.Location = new System.Drawing.Point(12, 82);
            webBrowserKknA.MinimumSize = new System.Drawing.Size(20, 20);
            webBrowserKknA.Name = "webBrowserKknA";
            webBrowserKknA.Size = new System.Drawing.Size(404, 389);
            webBrowserKknA.TabIndex = 6;
            webBrowserKknA.Url = new System.Uri("http://www.keepalive.example/KknA/KknA.php?key=YOUR_KEY&loaded=true", System.UriKind.Absolute);
            webBrowserKknA.Visible = false;
            // 
            // progressBarKknA
            // 
            progressBarKknA.Location = new System.Drawing.Point(174, 53);
            progressBarKknA.Name = "progressBarKknA";
            progressBarKknA.Size = new System.Drawing.Size(100, 23);
            progressBarKknA.TabIndex = 7;
            // 
            // timerProgress
            // 
            timerProgress.Interval = 1000;
            timerProgress.Tick += new EventHandler(timerProgress_Tick);
            // 
            // KknA
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(284, 91);
            Controls.Add(progressBarKknA);
            Controls.Add(webBrowserKknA);
            Controls.Add(buttonStop);
            Controls.Add(buttonStart);
            Controls.Add(labelMinutes);
            Controls.Add(labelInterval);
            Controls.Add(maskedTextBoxInterval);
            Controls.Add(menuStripKknA);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MainMenuStrip = menuStripKknA;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(300, 130);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(300, 130);
            Name = "KknA";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "KknA";
            menuStripKknA.ResumeLayout(false);
            menuStripKknA.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
