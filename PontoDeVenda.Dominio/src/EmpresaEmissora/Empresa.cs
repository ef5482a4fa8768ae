using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    /// <summary>
    /// The single issuing company. Integrada starts false, so a new company counts as not yet sent.
    /// </summary>
    public class Empresa : Entidade, IEntidadeIntegracao
    {
        /// <summary>
        /// CNPJ of the configured company, loaded once at start-up.
        /// </summary>
        public static long CnpjConfigurado { get; set; }

        public virtual long Cnpj { get; set; }

        public virtual string RazaoSocial { get; set; }

        public virtual string NomeFantasia { get; set; }

        public virtual string InscricaoEstadual { get; set; }

        public virtual CodigoRegimeTributario CodigoRegimeTributario { get; set; }

        public virtual Segmentos Segmento { get; set; }

        public virtual ContatoEmpresa Contato { get; set; }

        public virtual EnderecoEmpresa Endereco { get; set; }

        public virtual DadosContabilidade DadosContabilidade { get; set; }

        /// <summary>
        /// Null until block data has been stored for the company.
        /// </summary>
        public virtual DadosBloqueio DadosBloqueio { get; set; }

        public virtual bool Integrada { get; set; }
    }
}
