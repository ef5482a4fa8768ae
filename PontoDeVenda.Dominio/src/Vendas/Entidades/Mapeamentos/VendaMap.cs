/*
 * Maps the sale to the VENDA table. The row holds the sale and note statuses, the emission
 * environment, the flags read by the automatic reissue and cancel/unusable jobs, and the totals.
 * The note and consumer copies are stored as columns of the sale's row. Items, payments,
 * non-authorization reasons and cancellations are mapped as child collections keyed by VENDA_ID.
 * The only reference to another row is VendaOrigem.
 */
namespace PontoDeVenda.Dominio.Vendas.Entidades.Mapeamentos
{
    using Varejo.BancoDados;
    using Varejo.Core.Ambiente;

    public class VendaMap : MapeamentoBase<Venda>
    {
        /// <summary>
        /// This repeats the name passed to the base constructor, so the two must change together.
        /// </summary>
        public const string NomeTabela = "VENDA";

        public VendaMap() : base("VENDA")
        {
            // Both status columns are required. The finished-sale filter and the issued-note
            // counts query them directly.
            Map(v => v.Status, "STATUS").CustomType<StatusVenda>().Not.Nullable();
            Map(v => v.StatusNFCe, "STATUS_NFCE").CustomType<StatusNotaConsumidor>().Not.Nullable();
            Map(v => v.AmbienteEmissao, "AMBIENTE_EMISSAO").CustomType<AmbienteEmissao>().Not.Nullable();
            Map(v => v.EmissaoEmContingencia, "EMISSAO_EM_CONTINGENCIA").Not.Nullable();
            // This column is nullable, and a sale with no finalization date never matches the
            // period filters.
            Map(v => v.DataFinalizacao, "DATA_FINALIZACAO");
            Map(v => v.DataAutorizacao, "DATA_AUTORIZACAO");
            Map(v => v.ValorTotal, "VALOR_TOTAL").Precision(15).Scale(2).Not.Nullable();
            Map(v => v.ValorDescontoAplicado, "VALOR_DESCONTO_APLICADO").Precision(15).Scale(2);
            Map(v => v.ValorTroco, "VALOR_TROCO").Precision(15).Scale(2);
            // This is stored as a number so BuscadorVendas can compare it with the digits parsed
            // from the typed document.
            Map(v => v.DocumentoDestacadoNota, "DOCUMENTO_DESTACADO_NOTA");
            Map(v => v.EmailDestacadoNota, "EMAIL_DESTACADO_NOTA").Length(60);
            Map(v => v.InformacoesAdicionais, "INFORMACOES_ADICIONAIS").Length(2000);
            // Read by ObterIdsVendasComReemissaoAutomaticaAgendada, while the next flag is read by
            // ObterVendasComCancelamentoOuInutilizacaoAgendados.
            Map(v => v.ReemitirAutomaticamente, "REEMITIR_AUTOMATICAMENTE").Not.Nullable();
            Map(v => v.TentarCancelarOuInutilizarAutomaticamente, "TENTAR_CANCELAR_OU_INUTILIZAR").Not.Nullable();
            Map(v => v.Integrada, "INTEGRADA").Not.Nullable();

            // The sale this one comes from. It is optional, so most sales leave it empty.
            References(v => v.VendaOrigem)
                .Column("VENDA_ORIGEM_ID")
                .ForeignKey("VENDA_VENDA_ORIGEM_FK")
                .Nullable();

            // The note lives in the sale's row; an open sale has all of these empty.
            Component(v => v.Nota, n =>
            {
                n.Map(x => x.Chave, "NOTA_CHAVE").Length(44);
                n.Map(x => x.Serie, "NOTA_SERIE");
                n.Map(x => x.Numero, "NOTA_NUMERO");
                n.Map(x => x.DataHoraEmissao, "NOTA_DATA_HORA_EMISSAO");
                // A non-null value here is how RepositorioVendas picks the sales that have an
                // authorization file.
                n.Map(x => x.IdArquivoAutorizacao, "NOTA_ARQUIVO_AUTORIZACAO_ID");
                n.Map(x => x.TotalTributos, "NOTA_TOTAL_TRIBUTOS").Precision(15).Scale(2);
                n.Map(x => x.MensagemFinal, "NOTA_MENSAGEM_FINAL").Length(2000);
                n.Map(x => x.UrlConsultaSefaz, "NOTA_URL_CONSULTA_SEFAZ").Length(255);
                n.Map(x => x.UrlConsultaNFCe, "NOTA_URL_CONSULTA_NFCE").Length(1000);
                n.Component(x => x.ProtocoloAutorizacao, p =>
                {
                    p.Map(x => x.NumeroProtocolo, "NOTA_NUMERO_PROTOCOLO").Length(20);
                    // The authorization time is kept as text of up to 30 characters, not as a date
                    // column.
                    p.Map(x => x.DataHoraAutorizacao, "NOTA_DATA_HORA_AUTORIZACAO").Length(30);
                });
            });

            // The consumer is a copy taken into the sale; no consumer leaves these empty.
            Component(v => v.Consumidor, c =>
            {
                c.Map(x => x.Id, "CONSUMIDOR_ID");
                c.Map(x => x.Nome, "CONSUMIDOR_NOME").Length(60);
                c.Map(x => x.CpfCnpj, "CONSUMIDOR_CPF_CNPJ");
                c.Map(x => x.Email, "CONSUMIDOR_EMAIL").Length(60);
                c.Map(x => x.Telefone, "CONSUMIDOR_TELEFONE");
                // The foreign id is compared as text, as typed, by the document search.
                c.Map(x => x.IdEstrangeiro, "CONSUMIDOR_ID_ESTRANGEIRO").Length(20);
                c.Component(x => x.Endereco, e =>
                {
                    e.Map(x => x.Logradouro, "CONSUMIDOR_LOGRADOURO").Length(60);
                    e.Map(x => x.Numero, "CONSUMIDOR_NUMERO").Length(60);
                    e.Map(x => x.Bairro, "CONSUMIDOR_BAIRRO").Length(60);
                    e.Map(x => x.Complemento, "CONSUMIDOR_COMPLEMENTO").Length(60);
                    e.Map(x => x.NomeMunicipio, "CONSUMIDOR_NOME_MUNICIPIO").Length(60);
                    e.Map(x => x.SiglaUF, "CONSUMIDOR_SIGLA_UF").Length(2);
                    e.Map(x => x.NomePais, "CONSUMIDOR_NOME_PAIS").Length(60);
                    e.Map(x => x.CEP, "CONSUMIDOR_CEP");
                    e.Map(x => x.CodigoMunicipio, "CONSUMIDOR_CODIGO_MUNICIPIO");
                    e.Map(x => x.CodigoUF, "CONSUMIDOR_CODIGO_UF");
                    e.Map(x => x.CodigoPais, "CONSUMIDOR_CODIGO_PAIS");
                });
            });

            // Items and payments are kept in the order they were added.
            HasMany(v => v.Itens)
                .KeyColumn("VENDA_ID")
                .Inverse()
                .Cascade.AllDeleteOrphan()
                .OrderBy("ID");

            // With Inverse, the child's own reference writes VENDA_ID. With AllDeleteOrphan, an
            // item or payment taken out of the collection is deleted when the sale is saved.
            HasMany(v => v.Pagamentos)
                .KeyColumn("VENDA_ID")
                .Inverse()
                .Cascade.AllDeleteOrphan()
                .OrderBy("ID");

            // Plain Cascade.All does not delete orphans, so reasons and cancellations removed from
            // the collection stay in their tables.
            HasMany(v => v.MotivosNaoAutorizacao)
                .KeyColumn("VENDA_ID")
                .Inverse()
                .Cascade.All()
                .OrderBy("ID");

            HasMany(v => v.Cancelamentos)
                .KeyColumn("VENDA_ID")
                .Inverse()
                .Cascade.All()
                .OrderBy("ID");
        }
    }
}
