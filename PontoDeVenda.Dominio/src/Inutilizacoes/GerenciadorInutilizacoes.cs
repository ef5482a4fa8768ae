/*
 * Voids invoice numbers with the tax authority and records the outcome. A manual request builds a
 * new record and sends it with the configured environment and the company's CNPJ, then marks the
 * record accepted or failed. For an unused sale number, the authority's answer already exists and
 * is only recorded; on acceptance the sale is also marked voided. On either path an accepted
 * answer's XML is compressed and stored first, so its file id is already set when the record is
 * saved.
 */
using Belririx.Core.Dominio.Servicos.Xml;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using Varejo.BancoDados;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Inutilizacoes
{
    /// <summary>
    /// Voids number ranges with the tax authority. Every request is recorded; Homologada tells
    /// whether the authority accepted it, and its XML is kept (compressed) when it did.
    /// </summary>
    internal class GerenciadorInutilizacoes : IGerenciadorInutilizacoes
    {
        private readonly IRepositorioInutilizacoes repositorioInutilizacoes;
        private readonly IClienteInutilizacaoSefaz clienteInutilizacaoSefaz;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IRepositorioVendas repositorioVendas;
        private readonly IArmazenadorArquivosCompactados armazenadorArquivosCompactados;
        private readonly ICompactadorDescompactador compactadorDescompactador;

        public GerenciadorInutilizacoes(IRepositorioInutilizacoes repositorioInutilizacoes, IClienteInutilizacaoSefaz clienteInutilizacaoSefaz,
            IRepositorioConfiguracao repositorioConfiguracao, IRepositorioEmpresa repositorioEmpresa, IRepositorioVendas repositorioVendas,
            IArmazenadorArquivosCompactados armazenadorArquivosCompactados, ICompactadorDescompactador compactadorDescompactador)
        {
            this.repositorioInutilizacoes = repositorioInutilizacoes;
            this.clienteInutilizacaoSefaz = clienteInutilizacaoSefaz;
            this.repositorioConfiguracao = repositorioConfiguracao;
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioVendas = repositorioVendas;
            this.armazenadorArquivosCompactados = armazenadorArquivosCompactados;
            this.compactadorDescompactador = compactadorDescompactador;
        }

        /// <summary>
        /// Passes the page and size unchanged to the repository, so page numbering is the
        /// repository's.
        /// </summary>
        public ResultadoConsultaPaginada<Inutilizacao> BuscarInutilizacoesPaginadas(int pagina, int quantidadeItensPorPagina)
        {
            return repositorioInutilizacoes.BuscarTodosPaginados(pagina, quantidadeItensPorPagina);
        }

        public Inutilizacao InutilizarNumeracao(string motivo, int serie, int numeracaoInicio, int numeracaoFim)
        {
            var inutilizacao = new Inutilizacao(motivo, serie, numeracaoInicio, numeracaoFim);
            // The environment comes from the stored configuration and the CNPJ from the company
            // record, never from the caller.
            var resultado = clienteInutilizacaoSefaz.SolicitarInutilizacaoDeNumeracao(new DadosInutilizacao
            {
                AmbienteEmissao = repositorioConfiguracao.ObterConfiguracao().TipoAmbiente,
                Motivo = motivo,
                Cnpj = repositorioEmpresa.ObterEmpresa().Cnpj,
                Serie = serie,
                NumeracaoInicio = numeracaoInicio,
                NumeracaoFim = numeracaoFim
            });

            // On acceptance the XML is stored first and its file id, null when no XML came back,
            // goes to Homologar; on rejection the authority's reason is kept instead.
            if (resultado.Sucesso)
                inutilizacao.Homologar(ArmazenarXml(resultado.Xml));
            else
                inutilizacao.FalhaNaHomologacao(resultado.Motivo);

            repositorioInutilizacoes.Salvar(inutilizacao);
            // The entity returned is the one just saved, with its outcome already set.
            return inutilizacao;
        }

        /// <summary>
        /// The authority has already answered here, so this method only records that answer and
        /// makes no call to the authority.
        /// </summary>
        public void GerarInutilizacaoParaNumeracaoNaoUtilizada(Venda venda, IDadosNotaNaoUtilizada dadosInutilizacao, IResultadoInutilizacao resultadoInutilizacao)
        {
            // The range covers a single number, with that number as both start and end; number 57
            // gives start 57 and end 57. The sale is linked to the record.
            var inutilizacao = new Inutilizacao(dadosInutilizacao.Motivo, dadosInutilizacao.Serie, dadosInutilizacao.Numero, dadosInutilizacao.Numero, venda);

            if (resultadoInutilizacao.Sucesso)
            {
                inutilizacao.Homologar(ArmazenarXml(resultadoInutilizacao.Xml));
                // The sale is marked voided and saved before the record, and only when the
                // authority accepted; a rejection leaves the sale untouched.
                venda.Inutilizar();
                repositorioVendas.Salvar(venda);
            }
            else
            {
                inutilizacao.FalhaNaHomologacao(resultadoInutilizacao.Motivo);
            }

            repositorioInutilizacoes.Salvar(inutilizacao);
        }

        private long? ArmazenarXml(System.Xml.XmlDocument xml)
        {
            // A null document yields a null id, so an accepted answer without XML is recorded with
            // no file.
            if (xml == null)
                return null;

            var arquivo = new Arquivo(compactadorDescompactador.CompactarXml(xml));
            armazenadorArquivosCompactados.Armazenar(arquivo);
            // The id is read from the file object after Armazenar, so it is whatever the store
            // left on that object.
            return arquivo.Id;
        }

        /// <summary>
        /// Carries the request fields to the authority client; a new instance is built for each
        /// request and is not kept.
        /// </summary>
        private class DadosInutilizacao : IDadosInutilizacao
        {
            public AmbienteEmissao AmbienteEmissao { get; set; }
            public string Motivo { get; set; }
            public long Cnpj { get; set; }
            public int Serie { get; set; }
            public int NumeracaoInicio { get; set; }
            public int NumeracaoFim { get; set; }
        }
    }
}
