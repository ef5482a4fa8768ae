/*
 * Maps the configuration to CONFIGURACAO, flattening the printer and proxy settings into prefixed
 * columns of the same row. Note numbering, issuing environment, clock offset and peripheral
 * settings therefore live in one entity. GeradorNumeracaoNota, MigradorAmbienteEmissao and
 * AtualizadorOffsetHorarioBrasilia each load it, change their part and save it back.
 */
using PontoDeVenda.Dominio.Configuracoes.Enums;
using PontoDeVenda.Dominio.Impressao;
using Varejo.BancoDados;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Configuracoes.Entidades
{
    public class ConfiguracaoMap : MapeamentoBase<Configuracao>
    {
        public ConfiguracaoMap()
            : base("CONFIGURACAO")
        {
            Map(c => c.Serie, "SERIE").Not.Nullable();
            // This is the counter that GeradorNumeracaoNota consumes and saves back in the same
            // transaction that stores the numbered sale.
            Map(c => c.ProximoNumero, "PROXIMO_NUMERO").Not.Nullable();
            // Both CSC columns are nullable, with widths of 6 and 36 characters.
            Map(c => c.IdCsc, "ID_CSC").Length(6);
            Map(c => c.Csc, "CSC").Length(36);
            // Required. MigradorAmbienteEmissao switches it to Producao.
            Map(c => c.TipoAmbiente, "TIPO_AMBIENTE").CustomType<AmbienteEmissao>().Not.Nullable();
            Map(c => c.QuantidadeDiasHistoricoBackup, "QUANTIDADE_DIAS_HISTORICO_BACKUP");
            Map(c => c.TipoGeracaoCodigoProduto, "TIPO_GERACAO_CODIGO_PRODUTO").CustomType<TipoGeracaoCodigoProduto>();
            // Written by AtualizadorOffsetHorarioBrasilia in milliseconds, kept to four decimal
            // places.
            Map(c => c.OffsetMilisegundosEmRelacaoBrasilia, "OFFSET_MILISEGUNDOS_BRASILIA").Precision(19).Scale(4);

            // FormaImpressao, Marca, Modelo and the serial flag are always set, so a saved printer
            // configuration never loads as null.
            Component(c => c.ConfiguracaoImpressoraDados, i =>
            {
                i.Map(x => x.FormaImpressao, "IMPRESSORA_FORMA_IMPRESSAO").CustomType<FormaImpressao>();
                i.Map(x => x.QuantidadeCaracteresPorLinha, "IMPRESSORA_CARACTERES_POR_LINHA");
                i.Map(x => x.Porta, "IMPRESSORA_PORTA").Length(60);
                i.Map(x => x.NomeImpressora, "IMPRESSORA_NOME").Length(255);
                i.Map(x => x.UsaComunicacaoSerial, "IMPRESSORA_USA_SERIAL");
                i.Map(x => x.BitsDados, "IMPRESSORA_BITS_DADOS");
                i.Map(x => x.BitsParada, "IMPRESSORA_BITS_PARADA").CustomType<TipoBitParada>();
                i.Map(x => x.BitsPorSegundo, "IMPRESSORA_BITS_POR_SEGUNDO");
                i.Map(x => x.Paridade, "IMPRESSORA_PARIDADE").CustomType<TipoParidade>();
                i.Map(x => x.Marca, "IMPRESSORA_MARCA");
                i.Map(x => x.Modelo, "IMPRESSORA_MODELO");
                i.Map(x => x.OutrosMarcaImpressora, "IMPRESSORA_OUTROS_MARCA").Length(60);
                i.Map(x => x.OutrosModeloImpressora, "IMPRESSORA_OUTROS_MODELO").Length(60);
            });

            // Unlike the printer block, every proxy column is nullable. A row where all of them
            // are null loads with Proxy null, which NHibernate does for empty components.
            Component(c => c.Proxy, p =>
            {
                p.Map(x => x.Ativo, "PROXY_ATIVO");
                p.Map(x => x.EnderecoServidor, "PROXY_ENDERECO_SERVIDOR").Length(255);
                p.Map(x => x.Usuario, "PROXY_USUARIO").Length(100);
                p.Map(x => x.Senha, "PROXY_SENHA").Length(500);
            });
        }
    }
}
