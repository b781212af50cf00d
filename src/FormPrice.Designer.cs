namespace OrderPRO
{
    partial class FormPrice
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewPRICE = new System.Windows.Forms.DataGridView();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.checkBoxSelectALL = new System.Windows.Forms.CheckBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panelPRICE = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.checkBoxHidePictures = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelSumTitle = new System.Windows.Forms.Label();
            this.labelSum = new System.Windows.Forms.Label();
            this.labelZakazCount = new System.Windows.Forms.Label();
            this.labelZakazTitle = new System.Windows.Forms.Label();
            this.buttonSendZakaz = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.копироватьНаименованиеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.архивЗаказовToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPRICE)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panelPRICE.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPRICE
            // 
            this.dataGridViewPRICE.AllowUserToAddRows = false;
            this.dataGridViewPRICE.AllowUserToDeleteRows = false;
            this.dataGridViewPRICE.AllowUserToResizeRows = false;
            this.dataGridViewPRICE.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewPRICE.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewPRICE.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.LightGreen;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPRICE.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewPRICE.EnableHeadersVisualStyles = false;
            this.dataGridViewPRICE.Location = new System.Drawing.Point(-1, -2);
            this.dataGridViewPRICE.MultiSelect = false;
            this.dataGridViewPRICE.Name = "dataGridViewPRICE";
            this.dataGridViewPRICE.RowHeadersVisible = false;
            this.dataGridViewPRICE.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewPRICE.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPRICE.Size = new System.Drawing.Size(1091, 553);
            this.dataGridViewPRICE.TabIndex = 0;
            this.dataGridViewPRICE.TabStop = false;
            this.dataGridViewPRICE.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPRICE_CellClick);
            this.dataGridViewPRICE.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewPRICE_CellFormatting);
            this.dataGridViewPRICE.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewPRICE_CellMouseDown);
            this.dataGridViewPRICE.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewPRICE_ColumnWidthChanged);
            this.dataGridViewPRICE.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewPRICE_DataError);
            this.dataGridViewPRICE.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewPRICE_EditingControlShowing);
            this.dataGridViewPRICE.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewPRICE_KeyDown);
            this.dataGridViewPRICE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridViewPRICE_KeyPress);
            this.dataGridViewPRICE.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewPRICE_MouseClick);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSearch.Location = new System.Drawing.Point(314, 42);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(1093, 20);
            this.textBoxSearch.TabIndex = 5;
            this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSearch_KeyDown);
            // 
            // checkBoxSelectALL
            // 
            this.checkBoxSelectALL.AutoSize = true;
            this.checkBoxSelectALL.CheckAlign = System.Drawing.ContentAlignment.TopRight;
            this.checkBoxSelectALL.Font = new System.Drawing.Font("Tahoma", 10F);
            this.checkBoxSelectALL.Location = new System.Drawing.Point(689, 14);
            this.checkBoxSelectALL.Name = "checkBoxSelectALL";
            this.checkBoxSelectALL.Size = new System.Drawing.Size(31, 21);
            this.checkBoxSelectALL.TabIndex = 4;
            this.checkBoxSelectALL.Text = " ";
            this.checkBoxSelectALL.UseVisualStyleBackColor = true;
            this.checkBoxSelectALL.Visible = false;
            this.checkBoxSelectALL.CheckedChanged += new System.EventHandler(this.checkBoxSelectALL_CheckedChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Файлы| *.dbf;*.xlsx;*.xls";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.копироватьНаименованиеToolStripMenuItem,
            this.архивЗаказовToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(226, 48);
            // 
            // копироватьНаименованиеToolStripMenuItem
            // 
            this.копироватьНаименованиеToolStripMenuItem.Name = "копироватьНаименованиеToolStripMenuItem";
            this.копироватьНаименованиеToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.копироватьНаименованиеToolStripMenuItem.Text = "Копировать наименование";
            this.копироватьНаименованиеToolStripMenuItem.Click += new System.EventHandler(this.копироватьНаименованиеToolStripMenuItem_Click);
            // 
            // архивЗаказовToolStripMenuItem
            // 
            this.архивЗаказовToolStripMenuItem.Name = "архивЗаказовToolStripMenuItem";
            this.архивЗаказовToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.архивЗаказовToolStripMenuItem.Text = "Архив заказов";
            this.архивЗаказовToolStripMenuItem.Click += new System.EventHandler(this.архивЗаказовToolStripMenuItem_Click);
            // 
            // panelPRICE
            // 
            this.panelPRICE.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPRICE.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPRICE.Controls.Add(this.dataGridViewPRICE);
            this.panelPRICE.Location = new System.Drawing.Point(314, 68);
            this.panelPRICE.Name = "panelPRICE";
            this.panelPRICE.Size = new System.Drawing.Size(1093, 554);
            this.panelPRICE.TabIndex = 3;
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeView1.Font = new System.Drawing.Font("Arial", 10F);
            this.treeView1.Location = new System.Drawing.Point(12, 68);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(296, 553);
            this.treeView1.TabIndex = 6;
            // 
            // checkBoxHidePictures
            // 
            this.checkBoxHidePictures.AutoSize = true;
            this.checkBoxHidePictures.CheckAlign = System.Drawing.ContentAlignment.TopRight;
            this.checkBoxHidePictures.Checked = true;
            this.checkBoxHidePictures.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxHidePictures.Font = new System.Drawing.Font("Tahoma", 10F);
            this.checkBoxHidePictures.Location = new System.Drawing.Point(427, 14);
            this.checkBoxHidePictures.Name = "checkBoxHidePictures";
            this.checkBoxHidePictures.Size = new System.Drawing.Size(31, 21);
            this.checkBoxHidePictures.TabIndex = 7;
            this.checkBoxHidePictures.Text = " ";
            this.checkBoxHidePictures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxHidePictures.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.checkBoxHidePictures.UseVisualStyleBackColor = true;
            this.checkBoxHidePictures.Visible = false;
            this.checkBoxHidePictures.CheckedChanged += new System.EventHandler(this.checkBoxHidePictures_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F);
            this.label1.Location = new System.Drawing.Point(310, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 17);
            this.label1.TabIndex = 8;
            this.label1.Text = "Показать картинки";
            this.label1.Visible = false;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F);
            this.label2.Location = new System.Drawing.Point(502, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(202, 17);
            this.label2.TabIndex = 9;
            this.label2.Tag = "";
            this.label2.Text = "Показать выбранные позиции";
            this.label2.Visible = false;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Lordavio.Properties.Resources.logo;
            this.pictureBox1.Location = new System.Drawing.Point(12, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(239, 53);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // labelSumTitle
            // 
            this.labelSumTitle.AutoSize = true;
            this.labelSumTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelSumTitle.ForeColor = System.Drawing.Color.Black;
            this.labelSumTitle.Location = new System.Drawing.Point(1059, 14);
            this.labelSumTitle.Name = "labelSumTitle";
            this.labelSumTitle.Size = new System.Drawing.Size(111, 17);
            this.labelSumTitle.TabIndex = 11;
            this.labelSumTitle.Tag = "";
            this.labelSumTitle.Text = "Сумма заказа:";
            this.labelSumTitle.Visible = false;
            // 
            // labelSum
            // 
            this.labelSum.AutoSize = true;
            this.labelSum.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelSum.ForeColor = System.Drawing.Color.Crimson;
            this.labelSum.Location = new System.Drawing.Point(1167, 14);
            this.labelSum.Name = "labelSum";
            this.labelSum.Size = new System.Drawing.Size(53, 17);
            this.labelSum.TabIndex = 12;
            this.labelSum.Tag = "";
            this.labelSum.Text = "15000";
            this.labelSum.Visible = false;
            // 
            // labelZakazCount
            // 
            this.labelZakazCount.AutoSize = true;
            this.labelZakazCount.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelZakazCount.ForeColor = System.Drawing.Color.Crimson;
            this.labelZakazCount.Location = new System.Drawing.Point(1001, 14);
            this.labelZakazCount.Name = "labelZakazCount";
            this.labelZakazCount.Size = new System.Drawing.Size(35, 17);
            this.labelZakazCount.TabIndex = 14;
            this.labelZakazCount.Tag = "";
            this.labelZakazCount.Text = "100";
            this.labelZakazCount.Visible = false;
            // 
            // labelZakazTitle
            // 
            this.labelZakazTitle.AutoSize = true;
            this.labelZakazTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelZakazTitle.ForeColor = System.Drawing.Color.Black;
            this.labelZakazTitle.Location = new System.Drawing.Point(864, 14);
            this.labelZakazTitle.Name = "labelZakazTitle";
            this.labelZakazTitle.Size = new System.Drawing.Size(140, 17);
            this.labelZakazTitle.TabIndex = 13;
            this.labelZakazTitle.Tag = "";
            this.labelZakazTitle.Text = "Позиций в заказе:";
            this.labelZakazTitle.Visible = false;
            // 
            // buttonSendZakaz
            // 
            this.buttonSendZakaz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonSendZakaz.ForeColor = System.Drawing.Color.Crimson;
            this.buttonSendZakaz.Location = new System.Drawing.Point(735, 11);
            this.buttonSendZakaz.Name = "buttonSendZakaz";
            this.buttonSendZakaz.Size = new System.Drawing.Size(123, 23);
            this.buttonSendZakaz.TabIndex = 15;
            this.buttonSendZakaz.Text = "Отправить заказ";
            this.buttonSendZakaz.UseVisualStyleBackColor = true;
            this.buttonSendZakaz.Visible = false;
            this.buttonSendZakaz.Click += new System.EventHandler(this.buttonSendZakaz_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(1284, 11);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(123, 23);
            this.button1.TabIndex = 16;
            this.button1.Text = "Экспорт в Excel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FormPrice
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1415, 630);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonSendZakaz);
            this.Controls.Add(this.labelZakazCount);
            this.Controls.Add(this.labelZakazTitle);
            this.Controls.Add(this.labelSum);
            this.Controls.Add(this.labelSumTitle);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxHidePictures);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.checkBoxSelectALL);
            this.Controls.Add(this.panelPRICE);
            this.Name = "FormPrice";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Прайс-лист";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPrice_FormClosing);
            this.Load += new System.EventHandler(this.FormPrice_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPRICE)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelPRICE.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.DataGridView dataGridViewPRICE;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Panel panelPRICE;
        public System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.CheckBox checkBoxHidePictures;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelSumTitle;
        private System.Windows.Forms.Label labelSum;
        public System.Windows.Forms.CheckBox checkBoxSelectALL;
        private System.Windows.Forms.Label labelZakazCount;
        private System.Windows.Forms.Label labelZakazTitle;
        private System.Windows.Forms.Button buttonSendZakaz;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStripMenuItem копироватьНаименованиеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem архивЗаказовToolStripMenuItem;
    }
}
