namespace WelnoNix.Controls.Calibration
{
    partial class ReportControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource4 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource5 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource6 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.PreColorGamutDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.PostGrayscaleDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.PostColorGamutDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.PreGrayscaleDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.AggregateColorGamutDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.AggregateGrayscaleDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.SessionSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmiImageFormat = new System.Windows.Forms.ToolStripComboBox();
            this.tmiExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRunReport = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbDetailedRs = new System.Windows.Forms.RadioButton();
            this.rbSimpleRs = new System.Windows.Forms.RadioButton();
            this.rbSettings = new System.Windows.Forms.RadioButton();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PreColorGamutDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PostGrayscaleDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PostColorGamutDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreGrayscaleDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AggregateColorGamutDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AggregateGrayscaleDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SessionSettingsBindingSource)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // PreColorGamutDataBindingSource
            // 
            this.PreColorGamutDataBindingSource.DataSource = typeof(WelnoNix.Reports.PreColorGamutData);
            // 
            // PostGrayscaleDataBindingSource
            // 
            this.PostGrayscaleDataBindingSource.DataSource = typeof(WelnoNix.Reports.PostGrayscaleData);
            // 
            // PostColorGamutDataBindingSource
            // 
            this.PostColorGamutDataBindingSource.DataSource = typeof(WelnoNix.Reports.PostColorGamutData);
            // 
            // PreGrayscaleDataBindingSource
            // 
            this.PreGrayscaleDataBindingSource.DataSource = typeof(WelnoNix.Reports.PreGrayscaleData);
            // 
            // AggregateColorGamutDataBindingSource
            // 
            this.AggregateColorGamutDataBindingSource.DataSource = typeof(WelnoNix.Reports.AggregateColorGamutData);
            // 
            // AggregateGrayscaleDataBindingSource
            // 
            this.AggregateGrayscaleDataBindingSource.DataSource = typeof(WelnoNix.Reports.AggregateGrayscaleData);
            // 
            // SessionSettingsBindingSource
            // 
            this.SessionSettingsBindingSource.DataSource = typeof(WelnoNix.Session.SessionSettings);
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "WelnoNix_Reports_PreColorGamutData";
            reportDataSource1.Value = this.PreColorGamutDataBindingSource;
            reportDataSource2.Name = "WelnoNix_Reports_PostGrayscaleData";
            reportDataSource2.Value = this.PostGrayscaleDataBindingSource;
            reportDataSource3.Name = "WelnoNix_Reports_PostColorGamutData";
            reportDataSource3.Value = this.PostColorGamutDataBindingSource;
            reportDataSource4.Name = "WelnoNix_Reports_PreGrayscaleData";
            reportDataSource4.Value = this.PreGrayscaleDataBindingSource;
            reportDataSource5.Name = "WelnoNix_Reports_AggregateColorGamutData";
            reportDataSource5.Value = this.AggregateColorGamutDataBindingSource;
            reportDataSource6.Name = "WelnoNix_Reports_AggregateGrayscaleData";
            reportDataSource6.Value = this.AggregateGrayscaleDataBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource3);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource4);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource5);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource6);
            this.reportViewer1.LocalReport.EnableExternalImages = true;
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "WelnoNix.Reports.CalibrationSummaryDetailed.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(3, 133);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(794, 493);
            this.reportViewer1.TabIndex = 0;
            this.reportViewer1.Visible = false;
            this.reportViewer1.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.AutoClose = false;
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiImageFormat,
            this.tmiExport});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(182, 53);
            // 
            // tmiImageFormat
            // 
            this.tmiImageFormat.Name = "tmiImageFormat";
            this.tmiImageFormat.Size = new System.Drawing.Size(121, 23);
            // 
            // tmiExport
            // 
            this.tmiExport.Name = "tmiExport";
            this.tmiExport.Size = new System.Drawing.Size(181, 22);
            this.tmiExport.Text = "Export";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnRunReport, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.reportViewer1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 629);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // btnRunReport
            // 
            this.btnRunReport.Location = new System.Drawing.Point(3, 103);
            this.btnRunReport.Name = "btnRunReport";
            this.btnRunReport.Size = new System.Drawing.Size(75, 23);
            this.btnRunReport.TabIndex = 2;
            this.btnRunReport.Text = "Run Report";
            this.btnRunReport.UseVisualStyleBackColor = true;
            this.btnRunReport.Click += new System.EventHandler(this.btnRunReport_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDetailedRs);
            this.groupBox1.Controls.Add(this.rbSimpleRs);
            this.groupBox1.Controls.Add(this.rbSettings);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(794, 94);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select a Report";
            // 
            // rbDetailedRs
            // 
            this.rbDetailedRs.AutoSize = true;
            this.rbDetailedRs.Location = new System.Drawing.Point(6, 42);
            this.rbDetailedRs.Name = "rbDetailedRs";
            this.rbDetailedRs.Size = new System.Drawing.Size(151, 17);
            this.rbDetailedRs.TabIndex = 4;
            this.rbDetailedRs.TabStop = true;
            this.rbDetailedRs.Text = "Detailed Calibration Report";
            this.rbDetailedRs.UseVisualStyleBackColor = true;
            // 
            // rbSimpleRs
            // 
            this.rbSimpleRs.AutoSize = true;
            this.rbSimpleRs.Location = new System.Drawing.Point(6, 19);
            this.rbSimpleRs.Name = "rbSimpleRs";
            this.rbSimpleRs.Size = new System.Drawing.Size(143, 17);
            this.rbSimpleRs.TabIndex = 3;
            this.rbSimpleRs.TabStop = true;
            this.rbSimpleRs.Text = "Simple Calibration Report";
            this.rbSimpleRs.UseVisualStyleBackColor = true;
            // 
            // rbSettings
            // 
            this.rbSettings.AutoSize = true;
            this.rbSettings.Location = new System.Drawing.Point(6, 65);
            this.rbSettings.Name = "rbSettings";
            this.rbSettings.Size = new System.Drawing.Size(150, 17);
            this.rbSettings.TabIndex = 0;
            this.rbSettings.TabStop = true;
            this.rbSettings.Text = "Calibration Settings Report";
            this.rbSettings.UseVisualStyleBackColor = true;
            this.rbSettings.Visible = false;
            // 
            // ReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ReportControl";
            this.Size = new System.Drawing.Size(800, 629);
            this.Load += new System.EventHandler(this.ReportControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PreColorGamutDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PostGrayscaleDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PostColorGamutDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreGrayscaleDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AggregateColorGamutDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AggregateGrayscaleDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SessionSettingsBindingSource)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbSettings;
        private System.Windows.Forms.Button btnRunReport;
        private System.Windows.Forms.BindingSource SessionSettingsBindingSource;
        private System.Windows.Forms.RadioButton rbSimpleRs;
        private System.Windows.Forms.BindingSource PreGrayscaleDataBindingSource;
        private System.Windows.Forms.BindingSource PostGrayscaleDataBindingSource;
        private System.Windows.Forms.BindingSource PreColorGamutDataBindingSource;
        private System.Windows.Forms.BindingSource PostColorGamutDataBindingSource;
        private System.Windows.Forms.RadioButton rbDetailedRs;
        private System.Windows.Forms.BindingSource AggregateColorGamutDataBindingSource;
        private System.Windows.Forms.BindingSource AggregateGrayscaleDataBindingSource;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripComboBox tmiImageFormat;
        private System.Windows.Forms.ToolStripMenuItem tmiExport;
        private System.Windows.Forms.BindingSource bindingSource1;


    }
}
