namespace HootRomChecker
{
    partial class HRC_MAIN
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem S_01File;
        private System.Windows.Forms.ToolStripMenuItem S_01Open;
        private System.Windows.Forms.ToolStripSeparator S_01X01;
        private System.Windows.Forms.ToolStripMenuItem S_01Exit;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripMenuItem S_03Help;
        private System.Windows.Forms.ToolStripMenuItem S_03About;
        private System.Windows.Forms.ToolStripMenuItem S_03ReadmeTxt;
        private System.Windows.Forms.ToolStripMenuItem S_03HistoryTxt;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel01;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel02;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader;
        private System.Windows.Forms.ToolStripMenuItem S_01ReExec;
        private System.Windows.Forms.ToolStripSeparator S_01X02;
        private System.Windows.Forms.ToolStripSeparator S_03X01;
        private System.Windows.Forms.ToolStripMenuItem S_02Option;
        private System.Windows.Forms.ToolStripMenuItem S_02NoLogTime;

        /// <summary> 
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HRC_MAIN));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.S_01File = new System.Windows.Forms.ToolStripMenuItem();
            this.S_01Open = new System.Windows.Forms.ToolStripMenuItem();
            this.S_01X01 = new System.Windows.Forms.ToolStripSeparator();
            this.S_01ReExec = new System.Windows.Forms.ToolStripMenuItem();
            this.S_01X02 = new System.Windows.Forms.ToolStripSeparator();
            this.S_01Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.S_02Option = new System.Windows.Forms.ToolStripMenuItem();
            this.S_02NoLogTime = new System.Windows.Forms.ToolStripMenuItem();
            this.S_03Help = new System.Windows.Forms.ToolStripMenuItem();
            this.S_03About = new System.Windows.Forms.ToolStripMenuItem();
            this.S_03X01 = new System.Windows.Forms.ToolStripSeparator();
            this.S_03ReadmeTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.S_03HistoryTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel01 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel02 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader = new System.Windows.Forms.ColumnHeader();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.S_01File,
            this.S_02Option,
            this.S_03Help});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(800, 26);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // S_01File
            // 
            this.S_01File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.S_01Open,
            this.S_01X01,
            this.S_01ReExec,
            this.S_01X02,
            this.S_01Exit});
            this.S_01File.Name = "S_01File";
            this.S_01File.Size = new System.Drawing.Size(85, 22);
            this.S_01File.Text = "ファイル(&F)";
            // 
            // S_01Open
            // 
            this.S_01Open.Name = "S_01Open";
            this.S_01Open.Size = new System.Drawing.Size(142, 22);
            this.S_01Open.Text = "iniを開く(&F)";
            this.S_01Open.Click += new System.EventHandler(this.S_01Open_Click);
            // 
            // S_01X01
            // 
            this.S_01X01.Name = "S_01X01";
            this.S_01X01.Size = new System.Drawing.Size(139, 6);
            // 
            // S_01ReExec
            // 
            this.S_01ReExec.Name = "S_01ReExec";
            this.S_01ReExec.Size = new System.Drawing.Size(142, 22);
            this.S_01ReExec.Text = "再実行(&R)";
            this.S_01ReExec.Click += new System.EventHandler(this.S_01ReExec_Click);
            // 
            // S_01X02
            // 
            this.S_01X02.Name = "S_01X02";
            this.S_01X02.Size = new System.Drawing.Size(139, 6);
            // 
            // S_01Exit
            // 
            this.S_01Exit.Name = "S_01Exit";
            this.S_01Exit.Size = new System.Drawing.Size(142, 22);
            this.S_01Exit.Text = "終了(&X)";
            this.S_01Exit.Click += new System.EventHandler(this.S_01Exit_Click);
            // 
            // S_02Option
            // 
            this.S_02Option.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.S_02NoLogTime});
            this.S_02Option.Name = "S_02Option";
            this.S_02Option.Size = new System.Drawing.Size(87, 22);
            this.S_02Option.Text = "動作設定(&O)";
            // 
            // S_02NoLogTime
            // 
            this.S_02NoLogTime.CheckOnClick = true;
            this.S_02NoLogTime.Name = "S_02NoLogTime";
            this.S_02NoLogTime.Size = new System.Drawing.Size(226, 22);
            this.S_02NoLogTime.Text = "ログに時刻を表示しない(&T)";
            // 
            // S_03Help
            // 
            this.S_03Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.S_03About,
            this.S_03X01,
            this.S_03ReadmeTxt,
            this.S_03HistoryTxt});
            this.S_03Help.Name = "S_03Help";
            this.S_03Help.Size = new System.Drawing.Size(75, 22);
            this.S_03Help.Text = "ヘルプ(&H)";
            // 
            // S_03About
            // 
            this.S_03About.Name = "S_03About";
            this.S_03About.Size = new System.Drawing.Size(187, 22);
            this.S_03About.Text = "バージョン情報(&A)";
            this.S_03About.Click += new System.EventHandler(this.S_03About_Click);
            // 
            // S_03X01
            // 
            this.S_03X01.Name = "S_03X01";
            this.S_03X01.Size = new System.Drawing.Size(184, 6);
            // 
            // S_03ReadmeTxt
            // 
            this.S_03ReadmeTxt.Name = "S_03ReadmeTxt";
            this.S_03ReadmeTxt.Size = new System.Drawing.Size(187, 22);
            this.S_03ReadmeTxt.Text = "Readme.txt参照(&R)";
            this.S_03ReadmeTxt.Click += new System.EventHandler(this.S_03ReadmeTxt_Click);
            // 
            // S_03HistoryTxt
            // 
            this.S_03HistoryTxt.Name = "S_03HistoryTxt";
            this.S_03HistoryTxt.Size = new System.Drawing.Size(187, 22);
            this.S_03HistoryTxt.Text = "History.txt参照(&H)";
            this.S_03HistoryTxt.Click += new System.EventHandler(this.S_03HistoryTxt_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "iniファイル (*.ini)|*.ini";
            this.openFileDialog.Title = "ファイルを開く";
            // 
            // statusStrip
            // 
            this.statusStrip.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel01,
            this.toolStripStatusLabel02,
            this.toolStripProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 427);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(800, 23);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusLabel01
            // 
            this.toolStripStatusLabel01.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel01.Name = "toolStripStatusLabel01";
            this.toolStripStatusLabel01.Size = new System.Drawing.Size(679, 18);
            this.toolStripStatusLabel01.Spring = true;
            this.toolStripStatusLabel01.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel02
            // 
            this.toolStripStatusLabel02.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel02.Name = "toolStripStatusLabel02";
            this.toolStripStatusLabel02.Size = new System.Drawing.Size(4, 18);
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 17);
            // 
            // listView
            // 
            this.listView.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.LabelWrap = false;
            this.listView.Location = new System.Drawing.Point(0, 26);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(800, 401);
            this.listView.TabIndex = 3;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader
            // 
            this.columnHeader.Width = 25;
            // 
            // HRC_MAIN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "HRC_MAIN";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "HRC_MAIN";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Resize += new System.EventHandler(this.OnResize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
