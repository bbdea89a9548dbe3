using System;
using System.Windows.Forms;

namespace Beltaro.ServicePack.Windows.Forms
{
    /// <summary>
    /// Login dialog: returns OK once Program.Usuario has logged into the database.
    /// </summary>
    public partial class SenhaForm : System.Windows.Forms.Form
    {
        public SenhaForm()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                Program.Usuario.GetUser(txtServidor.Text, txtUsuario.Text, txtSenha.Text, txtBancoDados.Text);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
