namespace MG80ParameterTransferTool
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpBoxMain = new System.Windows.Forms.GroupBox();
            this.lblIPAdr = new System.Windows.Forms.Label();
            this.txtIPAdr = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnDisConnect = new System.Windows.Forms.Button();
            this.grpBoxOpe = new System.Windows.Forms.GroupBox();
            this.lblGetParam = new System.Windows.Forms.Label();
            this.btnGetParam = new System.Windows.Forms.Button();
            this.lblSetParam = new System.Windows.Forms.Label();
            this.btnSetParam = new System.Windows.Forms.Button();
            this.chkSetMacAdr = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnVerifyParam = new System.Windows.Forms.Button();
            this.lstLog = new System.Windows.Forms.ListBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.grpBoxMain.SuspendLayout();
            this.grpBoxOpe.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxMain
            // 
            this.grpBoxMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxMain.Controls.Add(this.lblIPAdr);
            this.grpBoxMain.Controls.Add(this.txtIPAdr);
            this.grpBoxMain.Controls.Add(this.btnConnect);
            this.grpBoxMain.Controls.Add(this.btnDisConnect);
            this.grpBoxMain.Location = new System.Drawing.Point(12, 12);
            this.grpBoxMain.Name = "grpBoxMain";
            this.grpBoxMain.Size = new System.Drawing.Size(610, 60);
            this.grpBoxMain.TabIndex = 0;
            this.grpBoxMain.TabStop = false;
            this.grpBoxMain.Text = "Connection";
            // 
            // lblIPAdr
            // 
            this.lblIPAdr.AutoSize = true;
            this.lblIPAdr.Location = new System.Drawing.Point(15, 27);
            this.lblIPAdr.Name = "lblIPAdr";
            this.lblIPAdr.Size = new System.Drawing.Size(95, 12);
            this.lblIPAdr.TabIndex = 0;
            this.lblIPAdr.Text = "MG80 IP address";
            // 
            // txtIPAdr
            // 
            this.txtIPAdr.Location = new System.Drawing.Point(130, 24);
            this.txtIPAdr.Name = "txtIPAdr";
            this.txtIPAdr.ReadOnly = true;
            this.txtIPAdr.Size = new System.Drawing.Size(120, 19);
            this.txtIPAdr.TabIndex = 1;
            this.txtIPAdr.Text = "192.168.100.1";
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(480, 18);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(115, 30);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDisConnect
            // 
            this.btnDisConnect.Location = new System.Drawing.Point(480, 18);
            this.btnDisConnect.Name = "btnDisConnect";
            this.btnDisConnect.Size = new System.Drawing.Size(115, 30);
            this.btnDisConnect.TabIndex = 3;
            this.btnDisConnect.Text = "Disconnect";
            this.btnDisConnect.UseVisualStyleBackColor = true;
            this.btnDisConnect.Click += new System.EventHandler(this.btnDisConnect_Click);
            // 
            // grpBoxOpe
            // 
            this.grpBoxOpe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxOpe.Controls.Add(this.lblGetParam);
            this.grpBoxOpe.Controls.Add(this.btnGetParam);
            this.grpBoxOpe.Controls.Add(this.lblSetParam);
            this.grpBoxOpe.Controls.Add(this.btnSetParam);
            this.grpBoxOpe.Controls.Add(this.chkSetMacAdr);
            this.grpBoxOpe.Controls.Add(this.label1);
            this.grpBoxOpe.Controls.Add(this.btnVerifyParam);
            this.grpBoxOpe.Location = new System.Drawing.Point(12, 80);
            this.grpBoxOpe.Name = "grpBoxOpe";
            this.grpBoxOpe.Size = new System.Drawing.Size(610, 130);
            this.grpBoxOpe.TabIndex = 1;
            this.grpBoxOpe.TabStop = false;
            this.grpBoxOpe.Text = "Parameter";
            // 
            // lblGetParam
            // 
            this.lblGetParam.AutoSize = true;
            this.lblGetParam.Location = new System.Drawing.Point(15, 30);
            this.lblGetParam.Name = "lblGetParam";
            this.lblGetParam.Size = new System.Drawing.Size(173, 12);
            this.lblGetParam.TabIndex = 0;
            this.lblGetParam.Text = "Read parameters (MG80 -> PC)";
            // 
            // btnGetParam
            // 
            this.btnGetParam.Location = new System.Drawing.Point(480, 22);
            this.btnGetParam.Name = "btnGetParam";
            this.btnGetParam.Size = new System.Drawing.Size(115, 30);
            this.btnGetParam.TabIndex = 1;
            this.btnGetParam.Text = "Read";
            this.btnGetParam.UseVisualStyleBackColor = true;
            this.btnGetParam.Click += new System.EventHandler(this.btnGetParam_Click);
            // 
            // lblSetParam
            // 
            this.lblSetParam.AutoSize = true;
            this.lblSetParam.Location = new System.Drawing.Point(15, 72);
            this.lblSetParam.Name = "lblSetParam";
            this.lblSetParam.Size = new System.Drawing.Size(173, 12);
            this.lblSetParam.TabIndex = 2;
            this.lblSetParam.Text = "Write parameters (PC -> MG80)";
            // 
            // btnSetParam
            // 
            this.btnSetParam.Location = new System.Drawing.Point(480, 64);
            this.btnSetParam.Name = "btnSetParam";
            this.btnSetParam.Size = new System.Drawing.Size(115, 30);
            this.btnSetParam.TabIndex = 3;
            this.btnSetParam.Text = "Write";
            this.btnSetParam.UseVisualStyleBackColor = true;
            this.btnSetParam.Click += new System.EventHandler(this.btnSetParam_Click);
            // 
            // chkSetMacAdr
            // 
            this.chkSetMacAdr.AutoSize = true;
            this.chkSetMacAdr.Location = new System.Drawing.Point(30, 98);
            this.chkSetMacAdr.Name = "chkSetMacAdr";
            this.chkSetMacAdr.Size = new System.Drawing.Size(115, 16);
            this.chkSetMacAdr.TabIndex = 4;
            this.chkSetMacAdr.Text = "set MAC address";
            this.chkSetMacAdr.UseVisualStyleBackColor = true;
            this.chkSetMacAdr.CheckedChanged += new System.EventHandler(this.chkSetMacAdr_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(630, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Verify (MG80 = PC)";
            // 
            // btnVerifyParam
            // 
            this.btnVerifyParam.Location = new System.Drawing.Point(780, 22);
            this.btnVerifyParam.Name = "btnVerifyParam";
            this.btnVerifyParam.Size = new System.Drawing.Size(115, 30);
            this.btnVerifyParam.TabIndex = 6;
            this.btnVerifyParam.Text = "Verify";
            this.btnVerifyParam.UseVisualStyleBackColor = true;
            this.btnVerifyParam.Click += new System.EventHandler(this.btnVerifyParam_Click);
            // 
            // lstLog
            // 
            this.lstLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lstLog.FormattingEnabled = true;
            this.lstLog.HorizontalScrollbar = true;
            this.lstLog.ItemHeight = 12;
            this.lstLog.Location = new System.Drawing.Point(12, 218);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(610, 256);
            this.lstLog.TabIndex = 2;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(634, 491);
            this.Controls.Add(this.grpBoxMain);
            this.Controls.Add(this.grpBoxOpe);
            this.Controls.Add(this.lstLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "MG80 Parameter Transfer Tool";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.grpBoxMain.ResumeLayout(false);
            this.grpBoxMain.PerformLayout();
            this.grpBoxOpe.ResumeLayout(false);
            this.grpBoxOpe.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
