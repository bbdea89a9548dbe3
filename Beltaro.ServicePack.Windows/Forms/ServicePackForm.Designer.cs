namespace Beltaro.ServicePack.Windows.Forms
{
    partial class ServicePackForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblPasta = new System.Windows.Forms.Label();
            this.txtPasta = new System.Windows.Forms.TextBox();
            this.btnListar = new System.Windows.Forms.Button();
            this.clbServicePack = new System.Windows.Forms.CheckedListBox();
            this.lblSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.lblPastaSistema = new System.Windows.Forms.Label();
            this.txtPastaSistema = new System.Windows.Forms.TextBox();
            this.btnFontes = new System.Windows.Forms.Button();
            this.btnAplicar = new System.Windows.Forms.Button();
            this.lstResultado = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // pack folder and its zips
            // 
            this.lblPasta.Location = new System.Drawing.Point(12, 15);
            this.lblPasta.Size = new System.Drawing.Size(135, 20);
            this.lblPasta.Text = "Pasta dos Service Packs";
            this.txtPasta.Location = new System.Drawing.Point(150, 12);
            this.txtPasta.Name = "txtPasta";
            this.txtPasta.Size = new System.Drawing.Size(344, 20);
            this.btnListar.Location = new System.Drawing.Point(500, 10);
            this.btnListar.Name = "btnListar";
            this.btnListar.Size = new System.Drawing.Size(90, 23);
            this.btnListar.Text = "Listar";
            this.btnListar.Click += new System.EventHandler(this.btnListar_Click);
            this.clbServicePack.CheckOnClick = true;
            this.clbServicePack.DisplayMember = "Name";
            this.clbServicePack.Location = new System.Drawing.Point(12, 40);
            this.clbServicePack.Name = "clbServicePack";
            this.clbServicePack.Size = new System.Drawing.Size(578, 150);
            // 
            // packs' password and system folder
            // 
            this.lblSenha.Location = new System.Drawing.Point(12, 203);
            this.lblSenha.Size = new System.Drawing.Size(135, 20);
            this.lblSenha.Text = "Senha dos pacotes";
            this.txtSenha.Location = new System.Drawing.Point(150, 200);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(200, 20);
            this.lblPastaSistema.Location = new System.Drawing.Point(12, 229);
            this.lblPastaSistema.Size = new System.Drawing.Size(135, 20);
            this.lblPastaSistema.Text = "Pasta do sistema";
            this.txtPastaSistema.Location = new System.Drawing.Point(150, 226);
            this.txtPastaSistema.Name = "txtPastaSistema";
            this.txtPastaSistema.Size = new System.Drawing.Size(344, 20);
            // 
            // btnFontes, btnAplicar
            // 
            this.btnFontes.Location = new System.Drawing.Point(12, 254);
            this.btnFontes.Name = "btnFontes";
            this.btnFontes.Size = new System.Drawing.Size(90, 23);
            this.btnFontes.Text = "Fontes";
            this.btnFontes.Click += new System.EventHandler(this.btnFontes_Click);
            this.btnAplicar.Location = new System.Drawing.Point(108, 254);
            this.btnAplicar.Name = "btnAplicar";
            this.btnAplicar.Size = new System.Drawing.Size(90, 23);
            this.btnAplicar.Text = "Aplicar";
            this.btnAplicar.Click += new System.EventHandler(this.btnAplicar_Click);
            // 
            // lstResultado
            // 
            this.lstResultado.HorizontalScrollbar = true;
            this.lstResultado.Location = new System.Drawing.Point(12, 284);
            this.lstResultado.Name = "lstResultado";
            this.lstResultado.Size = new System.Drawing.Size(578, 150);
            // 
            // ServicePackForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 446);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblPasta, this.txtPasta, this.btnListar, this.clbServicePack, this.lblSenha, this.txtSenha,
            this.lblPastaSistema, this.txtPastaSistema, this.btnFontes, this.btnAplicar, this.lstResultado});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ServicePackForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beltaro Service Pack";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblPasta;
        private System.Windows.Forms.TextBox txtPasta;
        private System.Windows.Forms.Button btnListar;
        private System.Windows.Forms.CheckedListBox clbServicePack;
        private System.Windows.Forms.Label lblSenha;
        private System.Windows.Forms.TextBox txtSenha;
        private System.Windows.Forms.Label lblPastaSistema;
        private System.Windows.Forms.TextBox txtPastaSistema;
        private System.Windows.Forms.Button btnFontes;
        private System.Windows.Forms.Button btnAplicar;
        private System.Windows.Forms.ListBox lstResultado;
    }
}
