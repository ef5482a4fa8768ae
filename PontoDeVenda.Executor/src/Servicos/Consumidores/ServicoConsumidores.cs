/*
 * Searches, creates, edits, reads and deletes consumers through a consumer repository, with a
 * location repository supplying address municipality and country and a metrics manager counting
 * sign-ups. A filtered search tries an exact CPF/CNPJ match, then a paged name match, then a
 * foreign-document match. Each helper appends into one shared list and returns the total used for
 * paging. Create and edit share one mapper that writes request data onto the entity, then reject a
 * duplicate CPF/CNPJ before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belririx.Core._4._0.Extensions;
using PontoDeVenda.Dominio.Consumidores;
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using PontoDeVenda.Dominio.Localizacao;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Executor.Models.Consumidores;
using Varejo.Core.Excecoes;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Servicos.Consumidores
{
    public class ServicoConsumidores
    {
        private readonly IRepositorioConsumidor repositorioConsumidores;
        private readonly IRepositorioLocalizacao repositorioLocalizacao;
        private readonly IGerenciadorMetricas gerenciadorMetricas;

        public ServicoConsumidores(IRepositorioConsumidor repositorioConsumidores,
            IRepositorioLocalizacao repositorioLocalizacao,
            IGerenciadorMetricas gerenciadorMetricas)
        {
            this.repositorioConsumidores = repositorioConsumidores;
            this.repositorioLocalizacao = repositorioLocalizacao;
            this.gerenciadorMetricas = gerenciadorMetricas;
        }

        /// <summary>
        /// The returned total is the full count behind the result (all consumers, all with the
        /// name, or 1), not the length of the returned array.
        /// </summary>
        public BuscarConsumidoresResponseModel BuscarConsumidores(BuscarConsumidoresRequestModel model)
        {
            var qtdTotalConsumidores = 0L;
            var consumidores = new List<Consumidor>();
            
            // A blank or whitespace-only filter lists everyone, so Pagina and
            // QuantidadeItensPorPagina must have values, as .Value throws on null.
            if (!FiltroFoiInformado(model))
            {
                qtdTotalConsumidores = BuscarComPaginacao(model.Pagina.Value, model.QuantidadeItensPorPagina.Value, consumidores);
            }
            else
            {
                // Each later search runs only when the earlier one reported 0, so a filter
                // matching a CPF/CNPJ never reaches the name search, and the page fields are read
                // only if the name search runs.
                qtdTotalConsumidores = BuscarPorCpfOuCnpj(model.Filtro, consumidores);

                if (qtdTotalConsumidores == 0L)
                {
                    qtdTotalConsumidores = BuscarPorNomeComPaginacao(model.Pagina.Value, model.QuantidadeItensPorPagina.Value, model.Filtro, consumidores);
                }

                if (qtdTotalConsumidores == 0L)
                {
                    qtdTotalConsumidores = BuscarPorIdEstrangeiro(model.Filtro, consumidores);
                }
            }

            return new BuscarConsumidoresResponseModel{
                Consumidores = consumidores.Select(CriarConsumidorResumido).ToArray(),
                QuantidadeConsumidoresEncontrados = qtdTotalConsumidores
            };
        }

        private static bool FiltroFoiInformado(BuscarConsumidoresRequestModel model)
        {
            return !string.IsNullOrWhiteSpace(model.Filtro);
        }

        /// <summary>
        /// Adds the requested page to the shared list and returns the count of all consumers, so
        /// the caller can work out the number of pages.
        /// </summary>
        private long BuscarComPaginacao(int pagina, int quantidadeItensPagina, List<Consumidor> consumidores)
        {
            IList<Consumidor> consumidoresBanco = repositorioConsumidores.BuscarComPaginacao(pagina, quantidadeItensPagina);
            consumidores.AddRange(consumidoresBanco);

            return repositorioConsumidores.ContarConsumidores();
        }

        public CriarConsumidorResponseModel CriarConsumidor(SalvarConsumidorRequestModel model)
        {
            // The address starts out empty because the mapper writes into Endereco's properties
            // and needs an instance.
            var consumidor = new Consumidor{Endereco = new Endereco()};
            MapearRequestModelParaConsumidor(model, consumidor);

            // Foreign consumers, whose CpfCnpj the mapper has just cleared, skip the duplicate
            // check; the check runs after mapping so it sees the stripped number.
            if (consumidor.CpfCnpj.HasValue && repositorioConsumidores.JahExisteUmConsumidorCadastrado(consumidor.CpfCnpj.Value))
            {
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico(string.Format("Já existe um consumidor cadastrado com o CPF/CNPJ {0}", consumidor.CpfCnpj.FormatarCpfOuCnpjParaExibicao())));
            }

            var id = repositorioConsumidores.SalvarConsumidor(consumidor);

            // Counted only after the save returns, so a duplicate rejection adds nothing to the
            // metric.
            gerenciadorMetricas.Contar("Cadastro.Consumidor");
            
            return new CriarConsumidorResponseModel{IdConsumidor = id};
        }

        public void EditarInformacoesDoConsumidor(long id, SalvarConsumidorRequestModel model)
        {
            // The loaded entity is changed in place by the mapper, and the duplicate check uses
            // the overload that also receives this consumer's id.
            var consumidor = repositorioConsumidores.BuscarPorId(id);
            MapearRequestModelParaConsumidor(model, consumidor);
            
            if (consumidor.CpfCnpj.HasValue && repositorioConsumidores.JahExisteUmConsumidorCadastrado(id, consumidor.CpfCnpj.Value))
            {
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico(string.Format("Já existe um consumidor cadastrado com o CPF/CNPJ {0}", consumidor.CpfCnpj.FormatarCpfOuCnpjParaExibicao())));
            }

            repositorioConsumidores.SalvarConsumidor(consumidor);
        }

        private long BuscarPorCpfOuCnpj(string filtro, IList<Consumidor> consumidores)
        {
            filtro = filtro.RemoverCaracteresNaoNumericos();
            // If the cleaned filter does not parse as a long, no lookup runs and 0 is returned,
            // sending the caller on to the name search; a hit always counts as 1.
            if (long.TryParse(filtro, out long filtroLong))
            {
                Consumidor consumidorBanco = repositorioConsumidores.BuscarPorCpfOuCnpj(filtroLong);
                if (consumidorBanco != null)
                {
                    consumidores.Add(consumidorBanco);
                    return 1;
                }
            }
            return 0;
        }

        private long BuscarPorNomeComPaginacao(int pagina, int quantidadeItensPagina, string filtro, List<Consumidor> consumidores)
        {
            // Rows are added only when the page has any; the total then comes from a separate
            // count by name, not from the rows added.
            IList<Consumidor> consumidoresBanco = repositorioConsumidores.BuscarPorNomeComPaginacao(pagina, quantidadeItensPagina, filtro);

            if (consumidoresBanco.Any())
            {
                consumidores.AddRange(consumidoresBanco);
                return repositorioConsumidores.ObterQuantidadeDeConsumidoresComNome(filtro);
            }
            
            return 0;
        }
        
        private long BuscarPorIdEstrangeiro(string filtro, List<Consumidor> consumidores)
        {
            // Uses the raw filter without stripping, matching how the mapper stores the foreign
            // document exactly as sent.
            Consumidor consumidorBancoIdEstrangeiro = repositorioConsumidores.BuscarPorIdEstrangeiro(filtro);
            if (consumidorBancoIdEstrangeiro != null)
            {
                consumidores.Add(consumidorBancoIdEstrangeiro);
                return 1;
            }

            return 0;
        }

        private ConsumidorResumido CriarConsumidorResumido(Consumidor consumidor)
        {
            // Shows the padded, formatted CPF/CNPJ when present, otherwise the foreign id, which
            // may be null.
            string documento = consumidor.CpfCnpj.HasValue ? consumidor.CpfCnpj.FormatarCpfOuCnpjComZerosAEsquerda() : consumidor.IdEstrangeiro;

            return new ConsumidorResumido
            {
                Id = consumidor.Id,
                Nome = consumidor.Nome,
                Documento = documento
            };
        }

        /// <summary>
        /// Every mapped field is overwritten from the request, so a field left empty in an edit
        /// clears the stored value. model.Endereco must not be null.
        /// </summary>
        private void MapearRequestModelParaConsumidor(SalvarConsumidorRequestModel model, Consumidor consumidor)
        {
            consumidor.Email = model.Email;
            consumidor.Nome = model.Nome;
            consumidor.Telefone = model.Telefone;
            consumidor.DataUltimaEdicao = DateTime.Now;
            consumidor.Endereco.Bairro = model.Endereco.Bairro;
            consumidor.Endereco.CEP = !string.IsNullOrWhiteSpace(model.Endereco.Cep) ? model.Endereco.Cep.RemoverCaracteresNaoNumericos().ToInteger() : null;
            consumidor.Endereco.Complemento = model.Endereco.Complemento;
            consumidor.Endereco.Logradouro = model.Endereco.Logradouro;
            consumidor.Endereco.Numero = model.Endereco.Numero;

            // Each branch clears the other identifier, so switching a consumer between foreign and
            // domestic never leaves a stale CPF/CNPJ or foreign id behind.
            if (model.EhEstrangeiro)
            {
                consumidor.CpfCnpj = null;
                consumidor.IdEstrangeiro = model.Documento;
                // Foreign consumers always get the foreign municipality and state EX, and
                // CodigoPais must have a value.
                Municipio municipioEstragneiro = repositorioLocalizacao.BuscarMunicipioEstrangeiro();

                consumidor.Endereco.Estado = Estado.EX;
                consumidor.Endereco.Municipio = municipioEstragneiro;
                Pais paisEstrangeiro = repositorioLocalizacao.ObterPais(model.Endereco.CodigoPais.Value);
                consumidor.Endereco.Pais = paisEstrangeiro;
            }
            else
            {
                // After the existing stripping, Convert.ToInt64 throws FormatException when no
                // digits remain and OverflowException beyond long's range, which stops the save.
                consumidor.IdEstrangeiro = null;
                // Punctuation is stripped as in the search, so a formatted CPF/CNPJ is stored as
                // its number.
                consumidor.CpfCnpj = Convert.ToInt64(model.Documento.RemoverCaracteresNaoNumericos());

                consumidor.Endereco.Estado = model.Endereco.EstadoEnum;
                // The municipality is replaced only when a code is sent; otherwise the address
                // keeps the one it already has.
                if (model.Endereco.CodigoMunicipio.HasValue)
                {
                    var municipio = repositorioLocalizacao.ObterMunicipio(model.Endereco.CodigoMunicipio.Value);
                    consumidor.Endereco.Municipio = municipio;
                }
                Pais paisBrasil = repositorioLocalizacao.ObterPaisBrasil();
                consumidor.Endereco.Pais = paisBrasil;
            }
        }

        public ConsumidorResponseModel ObterConsumidor(long id)
        {
            var consumidor = repositorioConsumidores.BuscarPorId(id);
            if (consumidor != null)
            {
                return CriarRespostaObterConsumidor(consumidor);
            }

            // Null when no consumer has the id, leaving the not-found handling to the caller.
            return null;
        }

        public void ExcluirConsumidor(long id)
        {
            repositorioConsumidores.Excluir(id);
        }

        public long ObterTotalConsumidores()
        {
            return repositorioConsumidores.ContarConsumidores();
        }

        private ConsumidorResponseModel CriarRespostaObterConsumidor(Consumidor consumidor)
        {
            var resposta = new ConsumidorResponseModel
            {
                Nome = consumidor.Nome,
                EhEstrangeiro = consumidor.CpfCnpj == null,
                Documento = consumidor.CpfCnpj != null ? consumidor.CpfCnpj.FormatarCpfOuCnpjComZerosAEsquerda() : consumidor.IdEstrangeiro,
                Email = consumidor.Email,
                Telefone = consumidor.Telefone != null ? consumidor.Telefone.ToString() : null
            };
            
            // Address data is sent only when an address exists, and each nested code is null when
            // its municipality, country or state is missing.
            if (consumidor.Endereco != null)
            {
                resposta.Endereco = new EnderecoModel
                {
                    Logradouro = consumidor.Endereco.Logradouro,
                    Numero = consumidor.Endereco.Numero,
                    Complemento = consumidor.Endereco.Complemento,
                    Cep = consumidor.Endereco.CEP?.ToString(),
                    Bairro = consumidor.Endereco.Bairro,
                    CodigoMunicipio = consumidor.Endereco.Municipio != null ? consumidor.Endereco.Municipio.Codigo : null as int?,
                    CodigoPais = consumidor.Endereco.Pais != null ? consumidor.Endereco.Pais.Codigo : null as int?,
                    CodigoEstado = consumidor.Endereco.Estado != null ? (int) consumidor.Endereco.Estado : null as int?
                };
            }
            
            return resposta;
        }
    }
}
