/*
 * Configuration repository over the generic CRUD base for Configuracao. It adds a read and a save
 * of the current configuration, a read of its product-code generation type (nullable, so it can be
 * absent), and a check for whether the PDV was configured.
 */
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.Configuracoes.Enums;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Configuracoes
{
    public interface IRepositorioConfiguracao : IRepositorioCrud<PontoDeVenda.Dominio.Configuracoes.Entidades.Configuracao>
    {
        Configuracao ObterConfiguracao();
        void SalvarConfiguracao(Configuracao configuracao);
        TipoGeracaoCodigoProduto? ObterTipoDeGeracaoCodigoProduto();
        bool PDVFoiConfigurado();
    }
}
