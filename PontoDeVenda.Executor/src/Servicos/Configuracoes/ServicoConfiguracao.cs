/*
 * Loads the stored point-of-sale configuration and turns it into a ConfiguracaoModel for the
 * configuration screen, and takes an edited model back to insert or update that configuration. On
 * the way out it decrypts the proxy and certificate passwords and adds the machine's serial ports,
 * installed printers and known printer brands. On the way in it encrypts passwords, starts the
 * migration when the emission environment switches to production, stores an uploaded .pfx
 * certificate after validating it, and sends marketing events. No configuration is cached; every
 * public method reads it again from repositorioConfiguracao. SalvarConfiguracao needs its steps in
 * order: the entity first, then the certificate, then the marketing notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using Belririx.Core._4._0.Extensions;
using Belririx.Core.Dominio.Entidades;
using Belririx.Core.Dominio.Servicos.Criptografia;
using Belririx.Core.Extensions;
using log4net;
using Nancy;
using NHibernate.Type;
using PontoDeVenda.Dominio.Certificados;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.Configuracoes.Enums;
using PontoDeVenda.Dominio.Configuracoes.ViradaParaProducao;
using PontoDeVenda.Dominio.Impressao;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Dominio.Notificacoes.Configuracao;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using PontoDeVenda.Executor.Extensions;
using PontoDeVenda.Executor.Models.Configuracao;
using PontoDeVenda.Executor.Raygun;
using Varejo.Core.Ambiente;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Executor.Servicos.Configuracoes
{
    /// <summary>
    /// Holds no state besides the injected collaborators, so instances can be reused across
    /// requests without carrying configuration between calls.
    /// </summary>
    public class ServicoConfiguracao
    {
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IMigradorAmbienteEmissao migradorAmbienteEmissao;
        private readonly IValidadorCertificado validadorCertificado;
        private readonly IServicoMarketing servicoMarketing;
        private readonly IRepositorioCertificados repositorioCertificados;
        private readonly IVerificadorConfiguracaoCsc verificadorConfiguracaoCsc;
        private readonly IRepositorioVendas repositorioVendas;
        private readonly IConfiguradorPrimeiroUso configuradorPrimeiroUso;
        private readonly IListaImpressoras listaImpressoras;

        /// <summary>
        /// Used for debug traces of inserts and updates and for errors when listing printers.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ServicoConfiguracao(IRepositorioConfiguracao repositorioConfiguracao,
            IMigradorAmbienteEmissao migradorAmbienteEmissao,
            IValidadorCertificado validadorCertificado,
            IServicoMarketing servicoMarketing,
            IRepositorioCertificados repositorioCertificados,
            IVerificadorConfiguracaoCsc verificadorConfiguracaoCsc,
            IRepositorioVendas repositorioVendas,
            IConfiguradorPrimeiroUso configuradorPrimeiroUso,
            IListaImpressoras listaImpressoras)
        {
            this.repositorioConfiguracao = repositorioConfiguracao;
            this.migradorAmbienteEmissao = migradorAmbienteEmissao;
            this.validadorCertificado = validadorCertificado;
            this.servicoMarketing = servicoMarketing;
            this.repositorioCertificados = repositorioCertificados;
            this.verificadorConfiguracaoCsc = verificadorConfiguracaoCsc;
            this.repositorioVendas = repositorioVendas;
            this.configuradorPrimeiroUso = configuradorPrimeiroUso;
            this.listaImpressoras = listaImpressoras;
        }

        /// <summary>
        /// When nothing is stored yet, the model carries only the lists the screen needs (ports,
        /// installed printers, known brands) and leaves every other field at its default. Otherwise
        /// the current certificate is loaded too and MontarModel fills the whole model.
        /// </summary>
        public ConfiguracaoModel BuscarConfiguracao()
        {
            var configuracao = repositorioConfiguracao.ObterConfiguracao();
            if (configuracao == null)
            {
                return new ConfiguracaoModel()
                {
                    PortasCOM = ObterPortasCOM(null),
                    ImpressorasDisponiveis = ObterImpressoras(),
                    ConfiguracaoImpressora = new ConfiguracaoImpressoraDadosModel()
                    {
                        Impressoras = ObterImpressorasConhecidas()
                    }
                };
            }
            var certificado = repositorioCertificados.ObterCertificadoAtual();
            return MontarModel(configuracao, certificado);
        }

        /// <summary>
        /// Only a null result counts as valid, so an empty notification collection still makes this
        /// false.
        /// </summary>
        public bool ConfiguracaoEhValida() => verificadorConfiguracaoCsc.ObterNotificacoes() == null;

        /// <summary>
        /// Guards a return to homologation: once any sale has been emitted in production, the
        /// caller gets an ErroVarejoException instead.
        /// </summary>
        public void VerificarVendasEmitidasEmProducao()
        {
            if (repositorioVendas.ExistemVendasEmitidasEmProducao())
            {
                throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.ExistemVendasEmitidasEmProducao());
            }
        }

        /// <summary>
        /// A missing configuration counts as production, so on a fresh install a request for
        /// homologation still goes through the production-sales check.
        /// </summary>
        public bool AmbienteEstaEmProducao()
        {
            var configuracao = repositorioConfiguracao.ObterConfiguracao();
            return configuracao == null || configuracao.TipoAmbiente == AmbienteEmissao.Producao;
        }

        /// <summary>
        /// The certificate is handled after the entity is saved, so a rejected certificate throws
        /// with the configuration already stored. The marketing notification comes last so it sees
        /// a certificate uploaded in this same call.
        /// </summary>
        public void SalvarConfiguracao(ConfiguracaoModel configuracaoModel, HttpFile certificado)
        {
            var configuracao = repositorioConfiguracao.ObterConfiguracao();
            if (configuracao == null)
            {
                InserirConfiguracao(configuracaoModel);
            }
            else
            {
                EditarConfiguracao(configuracao, configuracaoModel);
            }

            SalvarCertificado(configuracaoModel.SenhaCertificado, certificado);
            NotificarConfiguracaoMarketing();
        }

        /// <summary>
        /// Sends exactly one event: certificate registered when any certificate is stored,
        /// including one from an earlier save, otherwise configuration registered.
        /// </summary>
        private void NotificarConfiguracaoMarketing()
        {
            var possuiCertificado = repositorioCertificados.ObterCertificadoAtual() != null;
            if (possuiCertificado)
            {
                servicoMarketing.CertificadoDigitalCadastrado();
                return;
            }
            servicoMarketing.ConfiguracaoCadastrada();
        }

        /// <summary>
        /// Serie, ProximoNumero and TipoAmbienteEnum are read with .Value, so a model missing any
        /// of them throws InvalidOperationException before anything is saved. A first configuration
        /// in production runs no migration; only homologation triggers a marketing event, and that
        /// happens before the save.
        /// </summary>
        private void InserirConfiguracao(ConfiguracaoModel configuracaoModel)
        {
            var configuracao =
                new Dominio.Configuracoes.Entidades.Configuracao(configuracaoModel.Serie.Value, configuracaoModel.ProximoNumero.Value,
                    configuracaoModel.IdCsc, configuracaoModel.Csc, configuracaoModel.TipoAmbienteEnum.Value,
                    configuracaoModel.QuantidadeDiasHistoricoBackup)
                {
                    ConfiguracaoImpressoraDados = ConverterParaEntidade(configuracaoModel.ConfiguracaoImpressora),
                    Proxy = ConverterParaEntidade(configuracaoModel.ConfiguracaoProxy)
                };

            if (configuracaoModel.TipoAmbienteEnum == AmbienteEmissao.Homologacao)
            {
                servicoMarketing.MudandoAmbienteParaHomologacao();
            }

            repositorioConfiguracao.SalvarConfiguracao(configuracao);

            logger.DebugFormat("Inseriu uma nova configuração {0}.", configuracao);
        }

        private void EditarConfiguracao(Dominio.Configuracoes.Entidades.Configuracao configuracao, ConfiguracaoModel configuracaoModel)
        {
            // Captured before any edit so the stored environment can be compared with the
            // requested one further down.
            var ambienteEmissao = configuracao.TipoAmbiente;

            configuracao.Proxy = ConverterParaEntidade(configuracaoModel.ConfiguracaoProxy);

            configuracao.AtualizarCsc(configuracaoModel.IdCsc, configuracaoModel.Csc);

            var configuracaoImpressora = ConverterParaEntidade(configuracaoModel.ConfiguracaoImpressora);

            configuracao.AlterarConfiguracaoImpressora(configuracaoImpressora);

            // These .Value reads throw on a null field after proxy, CSC and printer have already
            // been changed in memory; the entity is not saved in that case.
            configuracao.AtualizarProximoNumero(configuracaoModel.ProximoNumero.Value);
            configuracao.AtualizarSerie(configuracaoModel.Serie.Value);
            configuracao.AtualizarQuantidadeDiasArmazenamentoHistoricoBackup(configuracaoModel.QuantidadeDiasHistoricoBackup);

            var tipoAmbienteEmissaoAtualizado = configuracaoModel.TipoAmbienteEnum;

            // A null requested environment also counts as a change but matches neither branch, and
            // the .Value read on DefinirAmbienteDeExecucao then throws.
            if (ambienteEmissao != tipoAmbienteEmissaoAtualizado)
            {
                if (tipoAmbienteEmissaoAtualizado == AmbienteEmissao.Producao)
                {
                    // The migration runs before the entity is given the new environment and before
                    // it is saved.
                    migradorAmbienteEmissao.MigrarParaProducao();
                }

                if (tipoAmbienteEmissaoAtualizado == AmbienteEmissao.Homologacao)
                {
                    servicoMarketing.MudandoAmbienteParaHomologacao();
                }
            }

            // Applied on every edit, even when the environment is unchanged.
            configuracao.DefinirAmbienteDeExecucao(tipoAmbienteEmissaoAtualizado.Value);

            repositorioConfiguracao.SalvarConfiguracao(configuracao);

            logger.DebugFormat("Atualizou a configuração {0}.", configuracao);
        }

        private void SalvarCertificado(string senhaCertificado, HttpFile httpFileCertificado)
        {
            // No uploaded file leaves the current certificate untouched.
            if (httpFileCertificado == null)
            {
                return;
            }

            var fileInfo = new FileInfo(httpFileCertificado.Name);

            // The comparison ignores case, so "loja.PFX" is accepted while "loja.p12" is rejected.
            if (!fileInfo.Extension.Equals(".pfx", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.CertificadoDigitalComExtensaoNaoPermitida());
            }

            var bytesArquivo = httpFileCertificado.Value.ToByteArray();

            // Validation runs before the password is encrypted or anything is stored.
            validadorCertificado.ValidarCertificado(bytesArquivo, senhaCertificado);

            var senhaCriptografada = CryptHelper.Criptografar(senhaCertificado);

            // The plain password opens the certificate to read its expiry date, which is stored
            // next to the bytes and the encrypted password.
            var certificado = new Belririx.Certificado.Dominio.ObjetosDeValor.Certificado(bytesArquivo, senhaCertificado);

            repositorioCertificados.SalvarCertificado(bytesArquivo, senhaCriptografada, certificado.DataVencimento);

            servicoMarketing.CertificadoDigitalCadastrado();
        }

        /// <summary>
        /// On first use, with no configuration yet, the choice is handed to
        /// configuradorPrimeiroUso. Afterwards it can be set only once; a stored value makes any
        /// later call throw.
        /// </summary>
        public void SalvarTipoGeracaoCodigoProduto(TipoGeracaoCodigoProduto tipoGeracaoCodigoProduto)
        {
            var configuracao = repositorioConfiguracao.ObterConfiguracao();
            if (configuracao == null)
            {
                configuradorPrimeiroUso.Configurar(tipoGeracaoCodigoProduto);
                return;
            }
            if (configuracao.TipoGeracaoCodigoProduto.HasValue)
            {
                throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.ErroAoAtualizarTipoGeracaoCodigoProduto());
            }

            configuracao.DefinirTipoGeracaoCodigoProduto(tipoGeracaoCodigoProduto);
            repositorioConfiguracao.Salvar(configuracao);
        }

        /// <summary>
        /// A null print form becomes FormaImpressao.NaoDefinida; every other field is copied as is,
        /// nulls included. The model itself must not be null.
        /// </summary>
        private static ConfiguracaoImpressoraDados ConverterParaEntidade(ConfiguracaoImpressoraDadosModel configuracaoImpressora) => new ConfiguracaoImpressoraDados()
        {
            FormaImpressao = configuracaoImpressora.FormaImpressaoEnum ?? FormaImpressao.NaoDefinida,
            BitsDados = configuracaoImpressora.BitsDados,
            BitsParada = configuracaoImpressora.BitsParadaEnum,
            BitsPorSegundo = configuracaoImpressora.BitsPorSegundo,
            QuantidadeCaracteresPorLinha = configuracaoImpressora.CaracteresPorLinha,
            Paridade = configuracaoImpressora.ParidadeEnum,
            Porta = configuracaoImpressora.Porta,
            NomeImpressora = configuracaoImpressora.ImpressoraSelecionada,
            UsaComunicacaoSerial = configuracaoImpressora.EhImpressoraSerial,
            Marca = configuracaoImpressora.Marca,
            Modelo = configuracaoImpressora.Modelo,
            OutrosMarcaImpressora = configuracaoImpressora.OutrosMarca,
            OutrosModeloImpressora = configuracaoImpressora.OutrosModelo
        };

        /// <summary>
        /// The password is encrypted on every save and MontarModel decrypts it on read, so the
        /// entity holds only the encrypted form.
        /// </summary>
        private ConfiguracaoProxy ConverterParaEntidade(ConfiguracaoProxyModel configuracaoModel) =>
            new ConfiguracaoProxy(configuracaoModel.Ativo,
                configuracaoModel.EnderecoServidor,
                configuracaoModel.Usuario, CryptHelper.Criptografar(configuracaoModel.Senha));

        /// <summary>
        /// Runs the migration on its own without changing the stored TipoAmbiente here.
        /// </summary>
        public void VirarParaProducao()
        {
            migradorAmbienteEmissao.MigrarParaProducao();
        }

        /// <summary>
        /// tipoAmbiente is the raw value from the request and is compared with the homologation
        /// enum's integer rendered as a string. Only a change from production, or no configuration,
        /// to homologation triggers the check for sales emitted in production.
        /// </summary>
        public void ValidarMudancaAmbienteEmissao(dynamic tipoAmbiente)
        {
            if (AmbienteEstaEmProducao() && tipoAmbiente == AmbienteEmissao.Homologacao.ObterValorIntComoString()) VerificarVendasEmitidasEmProducao();
        }

        /// <summary>
        /// Assumes ConfiguracaoImpressoraDados and Proxy are both set. Nullable enums become int?,
        /// so a null BitsParada or Paridade stays null instead of becoming 0.
        /// </summary>
        private ConfiguracaoModel MontarModel(Dominio.Configuracoes.Entidades.Configuracao configuracao, Certificado certificado)
        {
            var configuracaoImpressoraDados = configuracao.ConfiguracaoImpressoraDados;
            var configuracaoProxy = configuracao.Proxy;
            var retorno = new ConfiguracaoModel()
            {
                ProximoNumero = configuracao.ProximoNumero,
                Serie = configuracao.Serie,
                IdCsc = configuracao.IdCsc,
                Csc = configuracao.Csc,
                ConfiguracaoImpressora = new ConfiguracaoImpressoraDadosModel()
                {
                    BitsDados = configuracaoImpressoraDados.BitsDados,
                    BitsParada = configuracaoImpressoraDados.BitsParada == null ? (int?)null : (int)configuracaoImpressoraDados.BitsParada,
                    BitsPorSegundo = configuracaoImpressoraDados.BitsPorSegundo,
                    CaracteresPorLinha = configuracaoImpressoraDados.QuantidadeCaracteresPorLinha,
                    Paridade = configuracaoImpressoraDados.Paridade == null ? (int?)null : (int)configuracaoImpressoraDados.Paridade,
                    FormaImpressao = (int)configuracaoImpressoraDados.FormaImpressao,
                    Porta = configuracaoImpressoraDados.Porta,
                    EhImpressoraSerial = configuracaoImpressoraDados.UsaComunicacaoSerial,
                    ImpressoraSelecionada = configuracaoImpressoraDados.NomeImpressora,
                    Marca = configuracaoImpressoraDados.Marca,
                    Modelo = configuracaoImpressoraDados.Modelo,
                    OutrosMarca = configuracaoImpressoraDados.OutrosMarcaImpressora,
                    OutrosModelo = configuracaoImpressoraDados.OutrosModeloImpressora,
                    Impressoras = ObterImpressorasConhecidas()
                },
                ConfiguracaoProxy = new ConfiguracaoProxyModel()
                {
                    Ativo = configuracaoProxy.Ativo,
                    EnderecoServidor = configuracaoProxy.EnderecoServidor,
                    Usuario = configuracaoProxy.Usuario,
                    Senha = CryptHelper.Descriptografar(configuracaoProxy.Senha)
                },
                Id = configuracao.Id,
                TipoAmbiente = (int)configuracao.TipoAmbiente,
                TipoGeracaoCodigoProduto = configuracao.TipoGeracaoCodigoProduto,
                OffsetMilissegundosEmRelacaoBrasilia = configuracao.OffsetMilisegundosEmRelacaoBrasilia,
                QuantidadeDiasHistoricoBackup = configuracao.QuantidadeDiasHistoricoBackup,
                PortasCOM = ObterPortasCOM(configuracao),
                ImpressorasDisponiveis = ObterImpressoras()
            };

            // Certificate fields are filled only when one is stored. The file name is a fixed
            // label, not the uploaded name, and the password goes back to the form decrypted.
            if (certificado != null)
            {
                retorno.DataExpiracaoCertificado = certificado.DataExpiracao;
                retorno.NomeArquivoCertificado = "certificado.pfx";
                retorno.SenhaCertificado = CryptHelper.Descriptografar(certificado.Senha);
            }

            return retorno;
        }

        /// <summary>
        /// Example: if the system reports COM1 and COM3 and the saved serial printer uses an
        /// unplugged COM5, the result is COM1, COM3, COM5, so the form can still show the saved
        /// choice. The names are sorted as strings, so COM10 comes before COM2.
        /// </summary>
        public IList<string> ObterPortasCOM(Dominio.Configuracoes.Entidades.Configuracao configuracao = null)
        {
            var listaConfiguracoes = SerialPort.GetPortNames().ToList();
            AdicionarPortaConfigurada(configuracao, listaConfiguracoes);
            return listaConfiguracoes.OrderBy(porta => porta).ToList();
        }

        private static void AdicionarPortaConfigurada(Dominio.Configuracoes.Entidades.Configuracao configuracao, List<string> listaConfiguracoes)
        {
            // Only a serial printer's port is added, and never twice.
            if (configuracao != null && configuracao.ConfiguracaoImpressoraDados.UsaComunicacaoSerial && !listaConfiguracoes.Contains(configuracao.ConfiguracaoImpressoraDados.Porta))
            {
                listaConfiguracoes.Add(configuracao.ConfiguracaoImpressoraDados.Porta);
            }
        }

        /// <summary>
        /// If listing installed printers fails, the exception is sent through RaygunVarejo.Enviar
        /// and logged, and an empty list is returned so the screen still loads.
        /// </summary>
        public IList<string> ObterImpressoras()
        {
            try
            {
                return PrinterSettings.InstalledPrinters.Cast<string>()
                    .OrderBy(nome => nome)
                    .ToList();
            }
            catch (Exception exception)
            {
                RaygunVarejo.Enviar(exception, new Hashtable());
                logger.Error("Não foi possível obter a lista de impressoras.", exception);
                return new string[0];
            }
        }

        /// <summary>
        /// Each call asks listaImpressoras again; nothing is kept here.
        /// </summary>
        public IList<ImpressoraMarca> ObterImpressorasConhecidas()
        {
            return listaImpressoras.BuscarImpressoras();
        }

        /// <summary>
        /// Returns null for an unknown brand id.
        /// </summary>
        public ImpressoraMarca ObterMarcaDeImpressoraPorId(int marcaId)
        {
            return listaImpressoras.BuscarImpressoras().FirstOrDefault(impressora => impressora.Id == marcaId);
        }

        /// <summary>
        /// First throws InvalidOperationException for an unknown brand id, while an unknown model
        /// id within a known brand gives null.
        /// </summary>
        public ImpressoraModelo ObterModeloDeImpressoraPorId(int marcaId, int modeloId)
        {
            return listaImpressoras.BuscarImpressoras().First(marca => marca.Id == marcaId).Modelos
                .FirstOrDefault(modelo => modelo.Id == modeloId);
        }

        /// <summary>
        /// Same check NotificarConfiguracaoMarketing uses to pick its event.
        /// </summary>
        public bool PossuiCertificado()
        {
            return repositorioCertificados.ObterCertificadoAtual() != null;
        }
    }
}
