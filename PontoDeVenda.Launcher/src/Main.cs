/*
 * Shows the startup progress of the point of sale in a small window. Once the window is first
 * shown, a worker thread runs `IniciarProcessos`, which reports each stage back through the
 * `IGerenciadorProgresso` methods. Each report is marshalled onto the UI thread and switches which
 * labels, button and progress bar are visible. On success, and whenever the user minimizes the
 * window, it moves to the system tray. Double-clicking the tray icon brings it back.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using PontoDeVenda.Launcher.Gerenciamento;

namespace PontoDeVenda.Launcher
{
    public partial class Main : Form, IGerenciadorProgresso
    {
        private readonly GerenciadorProcessosExternos gerenciadorProcessosExternos;

        /// <summary>
        /// The manager is only stored here; it is first used when the form raises `Shown`.
        /// </summary>
        public Main(GerenciadorProcessosExternos gerenciadorProcessosExternos)
        {
            this.gerenciadorProcessosExternos = gerenciadorProcessosExternos;
            this.InitializeComponent();
        }

        #region Contrato da interface IGerenciadorProgresso

        //-- Estados da janela principal
        public delegate void VisualizacaoIniciandoPdv();
        public void IniciandoPdv()
        {
            // These methods are called from the worker thread, so the control changes are sent to
            // the UI thread with `Invoke`. `Invoke` blocks the worker until the update has run.
            this.Invoke(new VisualizacaoIniciandoPdv(VisualizacaoIniciandoPdvMetodo));
        }

        private void VisualizacaoIniciandoPdvMetodo()
        {
            this.labelPdv.Visible = true;
            this.labelAgente.Visible = false;
            this.labelChrome.Visible = false;
            this.barraProgresso.Visible = true;
        }



        public delegate void VisualizacaoIniciandoChrome();
        public void IniciandoChrome()
        {
            this.Invoke(new VisualizacaoIniciandoChrome(VisualizacaoIniciandoChromeMetodo));
        }

        private void VisualizacaoIniciandoChromeMetodo()
        {
            this.labelChrome.Visible = true;
            this.labelAgente.Visible = false;
            this.labelPdv.Visible = false;
            this.barraProgresso.Visible = true;
        }



        public delegate void VisualizacaoErroAoIniciar();
        public void ErroAoIniciar()
        {
            this.Invoke(new VisualizacaoErroAoIniciar(VisualizacaoErroAoIniciarMetodo));
        }

        /// <summary>
        /// Error state: only the message, the suggested correction and the exit button stay
        /// visible, and the marquee stops showing.
        /// </summary>
        private void VisualizacaoErroAoIniciarMetodo()
        {
            this.labelChrome.Visible = false;
            this.labelAgente.Visible = false;
            this.labelPdv.Visible = false;
            this.labelErro.Visible = true;
            this.labelCorrecao.Visible = true;
            this.botaoSair.Visible = true;
            this.barraProgresso.Visible = false;
        }



        public delegate void VisualizacaoSucessoAoIniciar();
        public void SucessoAoIniciar()
        {
            this.Invoke(new VisualizacaoSucessoAoIniciar(VisualizacaoSucessoAoIniciarMetodo));
        }

        private void VisualizacaoSucessoAoIniciarMetodo()
        {
            this.labelChrome.Visible = false;
            this.labelAgente.Visible = false;
            this.labelPdv.Visible = false;
            this.botaoSair.Visible = true;
            this.labelSucesso.Visible = true;
            this.barraProgresso.Visible = false;

            // After a successful start the window hides itself and leaves only the tray icon.
            this.ExibirNoSysTray();
        }
        #endregion

        #region Métodos da aplicação
        private void Main_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.ExibirNoSysTray();
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                // Restoring the window removes the tray icon, so the icon appears only while the
                // window is hidden.
                this.iconeSysTray.Visible = false;
            }
        }

        private void ExibirNoSysTray()
        {
            this.iconeSysTray.Visible = true;
            this.WindowState = FormWindowState.Minimized;
            this.Hide();
        }
        #endregion

        #region Ações dos botões
        private void botaoSair_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void iconeSysTray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The state is set to `Normal` before `Show`; that raises `Resize`, whose handler
            // hides the tray icon.
            this.WindowState = FormWindowState.Normal;
            this.Show();
        }

        private void Main_Shown(object sender, EventArgs e)
        {
            // The thread is not marked as background, so it keeps the process alive until
            // `IniciarProcessos` returns, even after the window closes.
            var threadProgresso = new Thread(() =>
            {
                gerenciadorProcessosExternos.IniciarProcessos(this);
            });

            threadProgresso.Start();
        }
        #endregion                
    }
}
