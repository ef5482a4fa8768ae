/*
 * Maps a retail transaction into the record sent in the second phase. Its fiscal enums become
 * numbers and the CFOP becomes text.
 */
using PontoDeVenda.Dominio.TransacoesVarejo;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public class TransacaoGalnovanViewModel
    {
        public readonly long IdEntidade;

        public TransacaoGalnovanViewModel(TransacaoVarejo transacao, long cnpjEmpresa)
        {
            this.IdEntidade = transacao.Id;
            this.CnpjEmpresa = cnpjEmpresa;
            this.Nome = transacao.Nome;
            this.Sigla = transacao.Abreviatura;
            // CFOP is cast to int and then to string, so an enum member valued 5102 becomes
            // "5102".
            this.CFOP = ((int)transacao.CFOP).ToString();
            // Cst and Csosn are each carried as int? and stay null when unset.
            this.CstICMS = transacao.Cst != null ? (int?)transacao.Cst : null;
            this.CsosnICMS = transacao.Csosn != null ? (int?)transacao.Csosn : null;
        }

        public long CnpjEmpresa { get; set; }

        public string Nome { get; set; }

        public string Sigla { get; set; }

        public string CFOP { get; set; }

        public int? CstICMS { get; set; }

        public int? CsosnICMS { get; set; }
    }
}
