using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProfileChart
{
    partial class ProfileControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripProfile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemShowValues = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipProfile = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStripProfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripProfile
            // 
            this.contextMenuStripProfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSave,
            this.toolStripMenuItemShowValues});
            this.contextMenuStripProfile.Name = "contextMenuStripProfile";
            this.contextMenuStripProfile.Size = new System.Drawing.Size(194, 48);
            // 
            // toolStripMenuItemSave
            // 
            this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
            this.toolStripMenuItemSave.Size = new System.Drawing.Size(193, 22);
            this.toolStripMenuItemSave.Text = "Save Image As...";
            this.toolStripMenuItemSave.Click += new System.EventHandler(this.toolStripMenuItemSave_Click);
            // 
            // toolStripMenuItemShowValues
            // 
            this.toolStripMenuItemShowValues.Checked = true;
            this.toolStripMenuItemShowValues.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemShowValues.Name = "toolStripMenuItemShowValues";
            this.toolStripMenuItemShowValues.Size = new System.Drawing.Size(193, 22);
            this.toolStripMenuItemShowValues.Text = "Show Point Values";
            this.toolStripMenuItemShowValues.Click += new System.EventHandler(this.toolStripMenuItemShowValues_Click);
            // 
            // ProfileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ContextMenuStrip = this.contextMenuStripProfile;
            this.Name = "ProfileControl";
            this.Size = new System.Drawing.Size(625, 360);
            this.contextMenuStripProfile.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStripProfile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShowValues;
        private System.Windows.Forms.ToolTip toolTipProfile;
        #endregion
    }
}
