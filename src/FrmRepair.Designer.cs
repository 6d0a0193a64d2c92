namespace GalneDor
{
    partial class FrmRepair
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRepair));
            this.timeline1 = new AntdUI.Timeline();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.alert1 = new AntdUI.Alert();
            this.btnEnableUpdate = new AntdUI.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timeline1
            // 
            this.timeline1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeline1.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.timeline1.Location = new System.Drawing.Point(0, 0);
            this.timeline1.Name = "timeline1";
            this.timeline1.Size = new System.Drawing.Size(550, 202);
            this.timeline1.TabIndex = 2;
            this.timeline1.Text = "timeline1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.alert1);
            this.groupBox1.Controls.Add(this.btnEnableUpdate);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 202);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(550, 99);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // alert1
            // 
            this.alert1.Icon = AntdUI.TType.Info;
            this.alert1.Location = new System.Drawing.Point(157, 17);
            this.alert1.Name = "alert1";
            this.alert1.Size = new System.Drawing.Size(381, 76);
            this.alert1.TabIndex = 1;
            this.alert1.Text = "我们发现有的电脑禁用更新导致无法安装补丁，\r\n建议使用联想Quick Fix工具开启更新后再运行\r\n本诊断工具";
            this.alert1.Visible = false;
            // 
            // btnEnableUpdate
            // 
            this.btnEnableUpdate.BorderWidth = 1F;
            this.btnEnableUpdate.Location = new System.Drawing.Point(13, 17);
            this.btnEnableUpdate.Name = "btnEnableUpdate";
            this.btnEnableUpdate.Size = new System.Drawing.Size(137, 38);
            this.btnEnableUpdate.TabIndex = 0;
            this.btnEnableUpdate.Text = "补丁安装失败？";
            this.btnEnableUpdate.Type = AntdUI.TTypeMini.Warn;
            this.btnEnableUpdate.Click += new System.EventHandler(this.btnEnableUpdate_Click);
            // 
            // FrmRepair
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 301);
            this.Controls.Add(this.timeline1);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.MaximizeBox = false;
            this.Name = "FrmRepair";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "正在诊断";
            this.Load += new System.EventHandler(this.FrmRepair_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private AntdUI.Timeline timeline1;
        private System.Windows.Forms.GroupBox groupBox1;
        private AntdUI.Button btnEnableUpdate;
        private AntdUI.Alert alert1;
    }
}
