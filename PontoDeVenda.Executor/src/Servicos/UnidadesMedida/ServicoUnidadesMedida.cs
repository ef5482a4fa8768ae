/*
 * Application service for units of measure. It converts between UnidadeMedida entities and
 * UnidadeMedidaModel, and reads and saves them through IRepositorioUnidadesMedida. Each insert is
 * counted in the metrics manager. A unit is deleted only after the products repository confirms
 * that no product uses it.
 */
using System.Collections.Generic;
using System.Linq;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.UnidadesMedida;
using PontoDeVenda.Executor.Models;
using PontoDeVenda.Executor.Models.UnidadesMedida;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Executor.Servicos.UnidadesMedida
{
    public class ServicoUnidadesMedida
    {
        private readonly IRepositorioUnidadesMedida repositorio;
        private readonly IRepositorioProdutos repositorioProdutos;
        private readonly IGerenciadorMetricas gerenciadorMetricas;


        public ServicoUnidadesMedida(IRepositorioUnidadesMedida repositorio, IRepositorioProdutos repositorioProdutos, IGerenciadorMetricas gerenciadorMetricas)
        {
            this.repositorio = repositorio;
            this.repositorioProdutos = repositorioProdutos;
            this.gerenciadorMetricas = gerenciadorMetricas;
        }
        
        public IList<UnidadeMedidaModel> BuscarTodos()
        {
            var modelDominio = repositorio.BuscarTodos();

            var model = modelDominio.Select(MontarModel).ToList();

            return model;
        }

        public UnidadeMedidaModel BuscarUnidadeMedida(long id)
        {
            var modelDominio = repositorio.BuscarPorId(id);

            var model = MontarModel(modelDominio);

            return model;
        }

        public long InserirUnidadeMedida(UnidadeMedidaModel unidadeMedidaModel)
        {
            // Only Descricao is taken from the model, so any Id the caller sends is ignored on
            // insert.
            var unidadeMedida = new UnidadeMedida
            {
                Descricao = unidadeMedidaModel.Descricao
            };

            // The Id returned below is read after Salvar, so it depends on the repository filling
            // the new entity's Id while saving.
            repositorio.Salvar(unidadeMedida);

            // The metric is counted only after Salvar returns; if saving throws, nothing is
            // counted.
            gerenciadorMetricas.Contar("Cadastro.UnidadeDeMedida");

            return unidadeMedida.Id;
        }

        public void EditarUnidadeMedida(long idUnidadeMedida, UnidadeMedidaModel unidadeMedidaModel)
        {
            // The stored entity is loaded and only its Descricao is overwritten, so the target row
            // comes from idUnidadeMedida, never from the model's Id.
            var unidadeMedida = repositorio.BuscarPorId(idUnidadeMedida);
            
            unidadeMedida.Descricao = unidadeMedidaModel.Descricao;
            
            repositorio.Salvar(unidadeMedida);
        }

        public void ExcluirUnidadeMedida(long idUnidadeMedida)
        {
            // The usage check runs before any delete, so a unit referenced by a product is left
            // untouched and the caller gets the exception below instead.
            var idUnidadeMedidaEstaEmUso = repositorioProdutos.AUnidadeMedidaEstahSendoUtilizada(idUnidadeMedida);

            if (idUnidadeMedidaEstaEmUso)
            {
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico("Não é possível excluir este registro porque o mesmo está em uso no cadastro de Produtos"));
            }

            repositorio.Excluir(idUnidadeMedida);
        }

        /// <summary>
        /// Static and side-effect free so it can be passed as a method group to Select in
        /// BuscarTodos.
        /// </summary>
        private static UnidadeMedidaModel MontarModel(UnidadeMedida unidadeMedida)
        {
            return new UnidadeMedidaModel
            {
                Id = unidadeMedida.Id,
                Descricao = unidadeMedida.Descricao
            };
        }
    }
}
