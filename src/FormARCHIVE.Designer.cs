namespace OrderPRO
{
    partial class FormARCHIVE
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
            this.dataGridViewARCHIVE = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewARCHIVE)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewARCHIVE
            // 
            this.dataGridViewARCHIVE.AllowUserToAddRows = false;
            this.dataGridViewARCHIVE.AllowUserToDeleteRows = false;
            this.dataGridViewARCHIVE.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewARCHIVE.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewARCHIVE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewARCHIVE.Name = "dataGridViewARCHIVE";
            this.dataGridViewARCHIVE.ReadOnly = true;
            this.dataGridViewARCHIVE.RowHeadersVisible = false;
            this.dataGridViewARCHIVE.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // FormARCHIVE
            // 
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.dataGridViewARCHIVE);
            this.Name = "FormARCHIVE";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Архив заказов";
            this.Load += new System.EventHandler(this.FormARCHIVE_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewARCHIVE)).EndInit();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.DataGridView dataGridViewARCHIVE;
    }
}
