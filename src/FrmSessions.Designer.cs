namespace Pelrino.CP.QR.Helper
{
    partial class FrmSessions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.dgvSessions = new System.Windows.Forms.DataGridView();
            this.colDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBrowserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOperatingSystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUserIp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStartDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExpirationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSessions)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvSessions
            // 
            this.dgvSessions.AllowUserToAddRows = false;
            this.dgvSessions.AllowUserToDeleteRows = false;
            this.dgvSessions.AutoGenerateColumns = false;
            this.dgvSessions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDeviceName,
            this.colBrowserName,
            this.colOperatingSystem,
            this.colLocation,
            this.colUserIp,
            this.colStartDate,
            this.colExpirationDate,
            this.colAction});
            this.dgvSessions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSessions.Location = new System.Drawing.Point(0, 0);
            this.dgvSessions.Name = "dgvSessions";
            this.dgvSessions.ReadOnly = true;
            this.dgvSessions.Size = new System.Drawing.Size(900, 327);
            this.dgvSessions.TabIndex = 0;
            // 
            // colDeviceName
            // 
            this.colDeviceName.DataPropertyName = "DeviceName";
            this.colDeviceName.HeaderText = "Device";
            this.colDeviceName.Name = "colDeviceName";
            // 
            // colBrowserName
            // 
            this.colBrowserName.DataPropertyName = "BrowserName";
            this.colBrowserName.HeaderText = "Browser";
            this.colBrowserName.Name = "colBrowserName";
            // 
            // colOperatingSystem
            // 
            this.colOperatingSystem.DataPropertyName = "OperatingSystem";
            this.colOperatingSystem.HeaderText = "Operating System";
            this.colOperatingSystem.Name = "colOperatingSystem";
            // 
            // colLocation
            // 
            this.colLocation.DataPropertyName = "LocationText";
            this.colLocation.HeaderText = "Location";
            this.colLocation.Name = "colLocation";
            // 
            // colUserIp
            // 
            this.colUserIp.DataPropertyName = "UserIp";
            this.colUserIp.HeaderText = "IP";
            this.colUserIp.Name = "colUserIp";
            // 
            // colStartDate
            // 
            this.colStartDate.DataPropertyName = "StartDate";
            this.colStartDate.HeaderText = "Start Date";
            this.colStartDate.Name = "colStartDate";
            // 
            // colExpirationDate
            // 
            this.colExpirationDate.DataPropertyName = "ExpirationDate";
            this.colExpirationDate.HeaderText = "Expiration Date";
            this.colExpirationDate.Name = "colExpirationDate";
            // 
            // colAction
            // 
            this.colAction.DataPropertyName = "ActionText";
            this.colAction.HeaderText = "Action";
            this.colAction.Name = "colAction";
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMessage.ForeColor = System.Drawing.Color.DarkRed;
            this.lblMessage.Location = new System.Drawing.Point(0, 327);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(900, 40);
            this.lblMessage.TabIndex = 1;
            // 
            // FrmSessions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 367);
            this.Controls.Add(this.dgvSessions);
            this.Controls.Add(this.lblMessage);
            this.Name = "FrmSessions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sessions";
            this.Load += new System.EventHandler(this.FrmSessions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSessions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvSessions;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDeviceName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBrowserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOperatingSystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLocation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUserIp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStartDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExpirationDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAction;
        private System.Windows.Forms.Label lblMessage;
    }
}
