/*
 * Builds an ApplicationServer from app config settings when the form is created, then starts or
 * stops it on each button click, with the button caption as the only record of which it is in.
 * Closing the window calls Stop.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using YZApplication.Server;

namespace YZApplicationServerApp
{
    public class MainForm : Form
    {
        System.ComponentModel.IContainer components;
        Button _btnStart;
        ApplicationServer _server;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        void InitializeComponent()
        {
            _btnStart = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // _btnStart
            _btnStart.Dock = System.Windows.Forms.DockStyle.Fill;
            _btnStart.Location = new System.Drawing.Point(12, 12);
            _btnStart.Name = "_btnStart";
            _btnStart.Size = new System.Drawing.Size(268, 44);
            _btnStart.TabIndex = 0;
            _btnStart.Text = "Start";
            _btnStart.UseVisualStyleBackColor = true;
            _btnStart.Click += new System.EventHandler(_btnStart_Click);
            // MainForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 68);
            this.Controls.Add(this._btnStart);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Text = "YZApplicationServerApp";
            this.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            this.ResumeLayout(false);
        }
        
        public MainForm()
        {
            InitializeComponent();

            string type = ConfigurationManager.AppSettings["DBType"];
            string cnnStr = ConfigurationManager.ConnectionStrings["DbCnn"].ConnectionString;
            // This is true only for a case-insensitive "true". A missing setting or any other text
            // gives false.
            bool serviceBroker = (0 == string.Compare(ConfigurationManager.AppSettings["ServiceBroker"], "true", true));
            _server = new ApplicationServer(type, cnnStr, serviceBroker);
        }

        void _btnStart_Click(Object sender, EventArgs e)
        {
            try
            {
                // If Start or Stop throws, the caption stays unchanged, so the next click retries
                // the same action.
                if (_btnStart.Text == "Start")
                {
                    _server.Start();
                    _btnStart.Text = "Stop";
                }
                else
                {
                    _server.Stop();
                    _btnStart.Text = "Start";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void MainForm_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // This runs on every close, even if the server was never started.
            _server.Stop();
        }
    }
}
