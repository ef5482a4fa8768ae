/*
 * Builds the list of pending setup messages for a module by asking repositories whether company
 * data, units of measure, retail transactions and products exist. The company check runs for every
 * module type. Unit and transaction checks are added for Produto and Venda, and Venda also
 * requires products. Each call queries the repositories afresh and returns a new list, empty when
 * nothing is pending.
 */
using PontoDeVenda.Dominio.Configuracoes;
using System.Collections.Generic;
using PontoDeVenda.Dominio.ControleCadastral.Enums;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;

namespace PontoDeVenda.Dominio.ControleCadastral
{
    public class VerificadorCadastrosPendentes : IVerificadorCadastrosPendentes
    {
        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IRepositorioProdutos repositorioProdutos;
        private readonly IRepositorioTransacoesVarejo repositorioTransacoesVarejo;
        private readonly IRepositorioUnidadesMedida repositorioUnidadesMedida;

        public VerificadorCadastrosPendentes(
            IRepositorioEmpresa repositorioEmpresa,
            IRepositorioConfiguracao repositorioConfiguracao,
            IRepositorioProdutos repositorioProdutos,
            IRepositorioTransacoesVarejo repositorioTransacoesVarejo,
            IRepositorioUnidadesMedida repositorioUnidadesMedida)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioConfiguracao = repositorioConfiguracao;
            this.repositorioProdutos = repositorioProdutos;
            this.repositorioTransacoesVarejo = repositorioTransacoesVarejo;
            this.repositorioUnidadesMedida = repositorioUnidadesMedida;
        }

        /// <summary>
        /// Messages are appended in a fixed order: company, units, transactions, products. For
        /// Venda with nothing set up, that gives four entries in that order.
        /// </summary>
        public List<string> VerificarPendencias(TipoCadastro tipoModulo)
        {
            var pendencias = new List<string>();

            if (!repositorioEmpresa.ExisteEmpresaConfigurada())
                pendencias.Add("Cadastrar os dados da empresa.");

            // TransacaoDeVarejo and Configuracao have no case, so they get only the company check
            // above.
            switch (tipoModulo)
            {
                case TipoCadastro.Produto:
                    VerificarPendenciasDeProduto(pendencias);
                    break;

                // Venda gets the product prerequisites plus a product-existence check. With
                // company, units and transactions present but no products, it yields just
                // "Cadastrar produtos.".
                case TipoCadastro.Venda:
                    VerificarPendenciasDeProduto(pendencias);
                    if (!repositorioProdutos.ExistemProdutosCadastrados())
                        pendencias.Add("Cadastrar produtos.");
                    break;
            }

            return pendencias;
        }

        /// <summary>
        /// Shared by Produto and Venda; it appends to the caller's list instead of returning a new
        /// one, so the order of calls decides message order.
        /// </summary>
        private void VerificarPendenciasDeProduto(List<string> pendencias)
        {
            if (!repositorioUnidadesMedida.ExisteUnidadeDeMedidaCadastrada()) 
                pendencias.Add("Cadastrar as unidade de medida.");
            if (!repositorioTransacoesVarejo.ExisteTransacaoDeVarejoCadastrada()) 
                pendencias.Add("Cadastrar as transações de varejo.");
        }
    }
}
