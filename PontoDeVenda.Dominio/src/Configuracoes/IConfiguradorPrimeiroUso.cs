/*
 * First-use setup contract that registers dependencies and configures the point of sale with a
 * chosen product-code generation type.
 */
using PontoDeVenda.Dominio.Configuracoes.Enums;

namespace PontoDeVenda.Dominio.Configuracoes
{
    public interface IConfiguradorPrimeiroUso
    {
        void CadastrarDependencias();
        void Configurar(TipoGeracaoCodigoProduto tipoGeracaoCodigoProduto);
    }
}
