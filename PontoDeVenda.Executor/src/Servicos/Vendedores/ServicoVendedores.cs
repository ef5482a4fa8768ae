/*
 * Maps salespeople between the repository entity and VendedorModel, storing the CPF as a number
 * and giving it back as formatted text. Insertion and editing both strip non-digit characters and
 * convert the result with Convert.ToInt64. Only insertion records a metric.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Belririx.Core._4._0.Extensions;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Dominio.Vendedores;
using PontoDeVenda.Executor.Models.Vendedores;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Servicos.Vendedores
{
    public class ServicoVendedores
    {
        private readonly IRepositorioVendedores repositorioVendedores;
        private readonly IGerenciadorMetricas gerenciadorMetricas;

        public ServicoVendedores(IRepositorioVendedores repositorioVendedores, IGerenciadorMetricas gerenciadorMetricas)
        {
            this.repositorioVendedores = repositorioVendedores;
            this.gerenciadorMetricas = gerenciadorMetricas;
        }

        public IList<VendedorModel> BuscarVendedores()
        {
            var vendedores = repositorioVendedores.BuscarTodos().Select(CriarViewModel).ToArray();
            return vendedores;
        }

        /// <summary>
        /// id.Value throws InvalidOperationException when no id is given.
        /// </summary>
        public VendedorModel BuscarVendedor(long? id)
        {
            var vendedor = repositorioVendedores.BuscarPorId(id.Value);
            var viewModel = CriarViewModel(vendedor);
            
            return viewModel;
        }

        /// <summary>
        /// After non-digit characters are stripped, an empty result makes Convert.ToInt64 throw
        /// FormatException, and too many digits throw OverflowException. The metric is counted only
        /// after Salvar returns.
        /// </summary>
        public void InserirVendedor(VendedorModel novoVendedor)
        {
            var cpfLimpo = novoVendedor.Cpf.RemoverCaracteresNaoNumericos();
            var vendedor = new Vendedor(novoVendedor.Nome, Convert.ToInt64(cpfLimpo));
            repositorioVendedores.Salvar(vendedor);
            gerenciadorMetricas.Contar("Cadastro.Vendedor");
        }

        public void EditarVendedor(long idVendedor, VendedorModel vendedorModel)
        {
            var vendedor = repositorioVendedores.BuscarPorId(idVendedor);
            vendedor.Nome = vendedorModel.Nome;
            // Formatting characters are stripped as on insertion.
            vendedor.Cpf = Convert.ToInt64(vendedorModel.Cpf.RemoverCaracteresNaoNumericos());
            repositorioVendedores.Salvar(vendedor);
        }

        public void ExcluirVendedor(long idVendedor)
        {
            repositorioVendedores.Excluir(idVendedor);
        }

        /// <summary>
        /// Storing the CPF as a long drops leading zeros. Display text is therefore rebuilt with
        /// FormatarCpfOuCnpjComZerosAEsquerda, not from any stored string.
        /// </summary>
        private static VendedorModel CriarViewModel(Vendedor vendedor)
        {
            return new VendedorModel
                       {
                           Id = vendedor.Id,
                           Nome = vendedor.Nome,
                           Cpf = vendedor.Cpf.FormatarCpfOuCnpjComZerosAEsquerda()
                       };
        }
    }
}
