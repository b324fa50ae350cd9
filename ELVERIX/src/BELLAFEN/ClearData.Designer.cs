using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.BELLAFEN
{
    partial class ClearData : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.CheckedListBox listClearItems;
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
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.listClearItems = new System.Windows.Forms.CheckedListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(71, 18);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.listClearItems);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(725, 528);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // listClearItems
            // 
            this.listClearItems.FormattingEnabled = true;
            this.listClearItems.Items.AddRange(new object[] {
            "Clear voltage event",
            "Clear current event",
            "Clear witch on/off event",
            "Clear programming event",
            "Clear external actions event",
            "Clear communication event",
            "Clear access control event",
            "Clear self-diagnostic event",
            "Clear time change event",
            "Clear tangent excess event",
            "Clear power quality event",
            "Clear tele alarm event",
            "Clear exit log tangent event",
            "Clear profile Load Profile ",
            "Clear  daily profile ",
            "Clear monthly profile ",
            "Clear Power Quality profile",
            "Clear display triangle",
            "Clear recently 100 events"});
            this.listClearItems.Location = new System.Drawing.Point(35, 27);
            this.listClearItems.Name = "listClearItems";
            this.listClearItems.Size = new System.Drawing.Size(268, 327);
            this.listClearItems.TabIndex = 86;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(725, 571);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(725, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(114, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 83;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(11, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // ClearData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 571);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ClearData";
            this.Text = "Clear Data";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
