/*
 * Fixed connection constants for a remote transfer location. The first is a format string whose
 * {0} placeholder takes one argument.
 */
namespace PrintService.Dominio
{
    internal static class DadosConexaoGalnovan
    {
        public const string FTP_GALNOVAN = "ftp://impressao.example/{0}";
        public const string USURIO_FTP_GALNOVAN = "impressao";
        public const string SENHA_FTP_GALNOVAN = "FTP_SENHA";
        public const string EnderecoBase = "/impressos";
    }
}
