namespace PontoDeVenda.Launcher
{
    partial class Main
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.iconeSysTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.labelAgente = new System.Windows.Forms.Label();
            this.labelPdv = new System.Windows.Forms.Label();
            this.labelChrome = new System.Windows.Forms.Label();
            this.labelErro = new System.Windows.Forms.Label();
            this.labelCorrecao = new System.Windows.Forms.Label();
            this.botaoSair = new System.Windows.Forms.Button();
            this.labelSucesso = new System.Windows.Forms.Label();
            this.barraProgresso = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // iconeSysTray
            // 
            this.iconeSysTray.Icon = ((System.Drawing.Icon)(resources.GetObject("iconeSysTray.Icon")));
            this.iconeSysTray.Text = "galnovan Varejo";
            this.iconeSysTray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iconeSysTray_MouseDoubleClick);
            // 
            // labelAgente
            // 
            this.labelAgente.AutoSize = true;
            this.labelAgente.Location = new System.Drawing.Point(35, 9);
            this.labelAgente.Name = "labelAgente";
            this.labelAgente.Size = new System.Drawing.Size(170, 13);
            this.labelAgente.TabIndex = 0;
            this.labelAgente.Text = "Iniciando o Agente emissor NFC-e.";
            this.labelAgente.Visible = false;
            // 
            // labelPdv
            // 
            this.labelPdv.AutoSize = true;
            this.labelPdv.Location = new System.Drawing.Point(47, 9);
            this.labelPdv.Name = "labelPdv";
            this.labelPdv.Size = new System.Drawing.Size(140, 13);
            this.labelPdv.TabIndex = 1;
            this.labelPdv.Text = "Iniciando o ponto de venda.";
            this.labelPdv.Visible = false;
            // 
            // labelChrome
            // 
            this.labelChrome.AutoSize = true;
            this.labelChrome.Location = new System.Drawing.Point(54, 9);
            this.labelChrome.Name = "labelChrome";
            this.labelChrome.Size = new System.Drawing.Size(133, 13);
            this.labelChrome.TabIndex = 2;
            this.labelChrome.Text = "Abrindo o ponto de venda.";
            this.labelChrome.Visible = false;
            // 
            // labelErro
            // 
            this.labelErro.AutoSize = true;
            this.labelErro.Location = new System.Drawing.Point(16, 9);
            this.labelErro.Name = "labelErro";
            this.labelErro.Size = new System.Drawing.Size(219, 13);
            this.labelErro.TabIndex = 3;
            this.labelErro.Text = "Ocorreu um erro ao iniciar o ponto de venda. ";
            this.labelErro.Visible = false;
            // 
            // labelCorrecao
            // 
            this.labelCorrecao.AutoSize = true;
            this.labelCorrecao.Location = new System.Drawing.Point(19, 24);
            this.labelCorrecao.Name = "labelCorrecao";
            this.labelCorrecao.Size = new System.Drawing.Size(208, 13);
            this.labelCorrecao.TabIndex = 4;
            this.labelCorrecao.Text = "Aguarde um momento e tente novamente.";
            this.labelCorrecao.Visible = false;
            // 
            // botaoSair
            // 
            this.botaoSair.Location = new System.Drawing.Point(79, 59);
            this.botaoSair.Name = "botaoSair";
            this.botaoSair.Size = new System.Drawing.Size(75, 23);
            this.botaoSair.TabIndex = 5;
            this.botaoSair.Text = "Sair";
            this.botaoSair.UseVisualStyleBackColor = true;
            this.botaoSair.Visible = false;
            this.botaoSair.Click += new System.EventHandler(this.botaoSair_Click);
            // 
            // labelSucesso
            // 
            this.labelSucesso.AutoSize = true;
            this.labelSucesso.Location = new System.Drawing.Point(35, 9);
            this.labelSucesso.Name = "labelSucesso";
            this.labelSucesso.Size = new System.Drawing.Size(178, 13);
            this.labelSucesso.TabIndex = 6;
            this.labelSucesso.Text = "O ponto de venda está executando.";
            this.labelSucesso.Visible = false;
            // 
            // barraProgresso
            // 
            this.barraProgresso.Location = new System.Drawing.Point(12, 59);
            this.barraProgresso.MarqueeAnimationSpeed = 25;
            this.barraProgresso.Name = "barraProgresso";
            this.barraProgresso.Size = new System.Drawing.Size(223, 23);
            this.barraProgresso.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.barraProgresso.TabIndex = 7;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(247, 101);
            this.Controls.Add(this.barraProgresso);
            this.Controls.Add(this.labelSucesso);
            this.Controls.Add(this.botaoSair);
            this.Controls.Add(this.labelCorrecao);
            this.Controls.Add(this.labelErro);
            this.Controls.Add(this.labelChrome);
            this.Controls.Add(this.labelPdv);
            this.Controls.Add(this.labelAgente);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Main";
            this.ShowInTaskbar = false;
            this.Text = "galnovan Varejo";
            this.Shown += new System.EventHandler(this.Main_Shown);
            this.Resize += new System.EventHandler(this.Main_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NotifyIcon iconeSysTray;
        private System.Windows.Forms.Label labelAgente;
        private System.Windows.Forms.Label labelPdv;
        private System.Windows.Forms.Label labelChrome;
        private System.Windows.Forms.Label labelErro;
        private System.Windows.Forms.Label labelCorrecao;
        private System.Windows.Forms.Button botaoSair;
        private System.Windows.Forms.Label labelSucesso;
        private System.Windows.Forms.ProgressBar barraProgresso;
    }
}
