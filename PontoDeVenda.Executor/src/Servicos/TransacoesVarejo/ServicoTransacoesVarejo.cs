/*
 * Manages retail transaction records, each with a CFOP, name, abbreviation and optional CSOSN and
 * CST. It lists and fetches them as models, and creates, edits and deletes them. Creation records
 * a metric and notifies the marketing service after saving. Deletion is refused while any product
 * still uses the transaction. Entities are mapped to models in one helper, which turns the enums
 * into integers.
 */
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Executor.Models.TransacoesVarejo;
using System.Collections.Generic;
using System.Linq;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Executor.Servicos.TransacoesVarejo
{
    public class ServicoTransacoesVarejo
    {
        private readonly IRepositorioTransacoesVarejo repositorioTransacoesVarejo;
        private readonly IRepositorioProdutos repositorioProdutos;
        private readonly IGerenciadorMetricas gerenciadorMetricas;
        private readonly IServicoMarketing servicoMarketing;

        public ServicoTransacoesVarejo
        (
            IRepositorioTransacoesVarejo repositorioTransacoesVarejo,
            IRepositorioProdutos repositorioProdutos,
            IGerenciadorMetricas gerenciadorMetricas,
            IServicoMarketing servicoMarketing
        )
        {
            this.repositorioTransacoesVarejo = repositorioTransacoesVarejo;
            this.repositorioProdutos = repositorioProdutos;
            this.gerenciadorMetricas = gerenciadorMetricas;
            this.servicoMarketing = servicoMarketing;
        }

        public TransacaoVarejoModel BuscarTransacaoVarejo(long id)
        {
            var transacao = this.repositorioTransacoesVarejo.BuscarPorId(id);
            // The single fetch and BuscarTodos share MontarModel, so single and list results have
            // the same shape.
            var model = MontarModel(transacao);

            return model;
        }

        public IList<TransacaoVarejoModel> BuscarTodos()
        {
            var transacoes = this.repositorioTransacoesVarejo.BuscarTodos();
            var models = transacoes.Select(MontarModel).ToList();

            return models;
        }

        public long InserirTransacaoVarejo(TransacaoVarejoModel transacaoVarejoModel)
        {
            // CfopEnum is required, since .Value throws when it is empty. CsosnEnum and CstEnum
            // are copied as they are, so either may stay null.
            var novaTrancacaoVarejo = new TransacaoVarejo
            {
                CFOP = transacaoVarejoModel.CfopEnum.Value,
                Nome = transacaoVarejoModel.Nome,
                Abreviatura = transacaoVarejoModel.Abreviatura,
                Csosn = transacaoVarejoModel.CsosnEnum,
                Cst = transacaoVarejoModel.CstEnum
            };

            // The id is read after Salvar, so it is the value the repository leaves on the entity.
            // The metric and the marketing call run only once the save returns without throwing.
            this.repositorioTransacoesVarejo.Salvar(novaTrancacaoVarejo);
            gerenciadorMetricas.Contar("Cadastro.TransacaoVarejo");
            servicoMarketing.TransacaoVarejoCadastrada();

            return novaTrancacaoVarejo.Id;
        }

        public void EditarTransacaoVarejo(long idTransacaoVarejo, TransacaoVarejoModel transacaoVarejoModel)
        {
            // Loads the stored record and overwrites every editable field, so a null CSOSN or CST
            // in the model clears the stored one.
            var transacaoVarejoExistente = this.repositorioTransacoesVarejo.BuscarPorId(idTransacaoVarejo);

            transacaoVarejoExistente.Nome = transacaoVarejoModel.Nome;
            transacaoVarejoExistente.CFOP = transacaoVarejoModel.CfopEnum.Value;
            transacaoVarejoExistente.Abreviatura = transacaoVarejoModel.Abreviatura;
            // Keeps null as null and otherwise casts the value to the entity's nullable enum type.
            transacaoVarejoExistente.Csosn = (transacaoVarejoModel.CsosnEnum == null) ? null : (CsosnICMS?)transacaoVarejoModel.CsosnEnum.Value;
            transacaoVarejoExistente.Cst = (transacaoVarejoModel.CstEnum == null) ? null : (CstICMS?)transacaoVarejoModel.CstEnum.Value;

            this.repositorioTransacoesVarejo.Salvar(transacaoVarejoExistente);
        }

        public void ExcluirTransacaoVarejo(long idTransacaoVarejo)
        {
            // The usage check runs before deleting, so a transaction still referenced by products
            // is never removed through this method. The caller gets an ErroVarejoException with a
            // generic error instead.
            if (this.repositorioProdutos.ATransacaoVarejoEstahSendoUtilizada(idTransacaoVarejo))
            {
                throw new ErroVarejoException(Varejo.Core.Excecoes.ErrosVarejo.ErroGenerico("Não é possível excluir este registro porque o mesmo está em uso no cadastro de Produtos"));                
            }

            this.repositorioTransacoesVarejo.Excluir(idTransacaoVarejo);
        }

        private static TransacaoVarejoModel MontarModel(TransacaoVarejo transacaoVarejo)
        {
            // Enums are exposed as their integer values, and a null CSOSN or CST stays null.
            // ExigeCodigoANP and ExigeCEST are copied from the entity, since the model sent to
            // Inserir and Editar never writes them.
            var model = new TransacaoVarejoModel
            {
                Id = transacaoVarejo.Id,
                Cfop = (int)transacaoVarejo.CFOP,
                Nome = transacaoVarejo.Nome,
                Abreviatura = transacaoVarejo.Abreviatura,
                Csosn = (transacaoVarejo.Csosn == null) ? null : (int?)transacaoVarejo.Csosn,
                Cst = (transacaoVarejo.Cst == null) ? null : (int?)transacaoVarejo.Cst,
                ExigeCodigoANP = transacaoVarejo.ExigeCodigoANP,
                ExigeCEST = transacaoVarejo.ExigeCEST
            };

            return model;
        }
    }
}
