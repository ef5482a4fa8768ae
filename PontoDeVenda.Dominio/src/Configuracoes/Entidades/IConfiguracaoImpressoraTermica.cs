/*
 * Read-only thermal printer settings: print form, characters per line as a nullable int, port,
 * printer name and whether serial communication is used.
 */
using PontoDeVenda.Dominio.Impressao;

namespace PontoDeVenda.Dominio.Configuracoes.Entidades
{
    public interface IConfiguracaoImpressoraTermica
    {
        FormaImpressao FormaImpressao { get; }
        int? QuantidadeCaracteresPorLinha { get; }
        string Porta { get; }
        string NomeImpressora { get; }
        bool UsaComunicacaoSerial { get; }
    }
}
