using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Configuracoes.Enums;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Configuracoes.Entidades
{
    /// <summary>
    /// The point of sale's configuration: note series and next number, CSC, emission environment,
    /// printer and proxy.
    /// </summary>
    public class Configuracao : Entidade
    {
        protected Configuracao()
        {
        }

        public Configuracao(int serie, int proximoNumero, string idCsc, string csc, AmbienteEmissao tipoAmbiente,
            int? quantidadeDiasHistoricoBackup)
        {
            Serie = serie;
            ProximoNumero = proximoNumero;
            IdCsc = idCsc;
            Csc = csc;
            TipoAmbiente = tipoAmbiente;
            QuantidadeDiasHistoricoBackup = quantidadeDiasHistoricoBackup;
        }

        public virtual int Serie { get; protected set; }

        /// <summary>
        /// Number the next note of the series receives.
        /// </summary>
        public virtual int ProximoNumero { get; protected set; }

        public virtual string IdCsc { get; protected set; }

        public virtual string Csc { get; protected set; }

        public virtual AmbienteEmissao TipoAmbiente { get; protected set; }

        public virtual int? QuantidadeDiasHistoricoBackup { get; protected set; }

        /// <summary>
        /// Null until it is chosen; once chosen it is not changed.
        /// </summary>
        public virtual TipoGeracaoCodigoProduto? TipoGeracaoCodigoProduto { get; protected set; }

        /// <summary>
        /// Difference between the machine clock and Brasília time, in milliseconds.
        /// </summary>
        public virtual decimal? OffsetMilisegundosEmRelacaoBrasilia { get; protected set; }

        public virtual ConfiguracaoImpressoraDados ConfiguracaoImpressoraDados { get; set; }

        public virtual ConfiguracaoProxy Proxy { get; set; }

        public virtual void AlterarConfiguracaoImpressora(ConfiguracaoImpressoraDados configuracaoImpressoraDados)
        {
            ConfiguracaoImpressoraDados = configuracaoImpressoraDados;
        }

        public virtual void AtualizarCsc(string idCsc, string csc)
        {
            IdCsc = idCsc;
            Csc = csc;
        }

        public virtual void AtualizarSerie(int serie)
        {
            Serie = serie;
        }

        public virtual void AtualizarProximoNumero(int proximoNumero)
        {
            ProximoNumero = proximoNumero;
        }

        public virtual void AtualizarQuantidadeDiasArmazenamentoHistoricoBackup(int? quantidadeDiasHistoricoBackup)
        {
            QuantidadeDiasHistoricoBackup = quantidadeDiasHistoricoBackup;
        }

        public virtual void DefinirAmbienteDeExecucao(AmbienteEmissao tipoAmbiente)
        {
            TipoAmbiente = tipoAmbiente;
        }

        public virtual void DefinirTipoGeracaoCodigoProduto(TipoGeracaoCodigoProduto tipoGeracaoCodigoProduto)
        {
            TipoGeracaoCodigoProduto = tipoGeracaoCodigoProduto;
        }

        public virtual void AtualizarOffsetMilisegundosEmRelacaoBrasilia(decimal offsetMilisegundos)
        {
            OffsetMilisegundosEmRelacaoBrasilia = offsetMilisegundos;
        }

        /// <summary>
        /// Hands out the next number of the series and moves the counter on.
        /// </summary>
        public virtual int ConsumirProximoNumero()
        {
            return ProximoNumero++;
        }
    }
}
