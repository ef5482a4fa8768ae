/*
 * The configuration must exist, since it is used without a null check. The caller supplies the
 * unit of work, and this class only runs its step inside it.
 */
using Belririx.Repositorios;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;

namespace PontoDeVenda.Dominio.EmissaoNFCe.ControleNumeracao
{
    /// <summary>
    /// Gives the sale the configured series and the next number, and moves the counter on in the
    /// same transaction.
    /// </summary>
    internal class GeradorNumeracaoNota : IGeradorNumeracaoNota
    {
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IRepositorioVendas repositorioVendas;

        public GeradorNumeracaoNota(IRepositorioConfiguracao repositorioConfiguracao, IRepositorioVendas repositorioVendas)
        {
            this.repositorioConfiguracao = repositorioConfiguracao;
            this.repositorioVendas = repositorioVendas;
        }

        public void AtualizarNumeracao(Venda venda, IUnitOfWork unitOfWork)
        {
            // The configuration is loaded inside the transaction, so the number is read and
            // advanced within the same unit of work that saves it.
            unitOfWork.ExecutarEmTransacao(() =>
            {
                var configuracao = repositorioConfiguracao.ObterConfiguracao();
                venda.Nota.Serie = configuracao.Serie;
                // Both saves run in the same ExecutarEmTransacao call, so the consumed number and
                // the sale carrying it are written together.
                venda.Nota.Numero = configuracao.ConsumirProximoNumero();

                repositorioConfiguracao.SalvarConfiguracao(configuracao);
                repositorioVendas.Salvar(venda);
            });
        }
    }
}
