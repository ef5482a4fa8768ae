/*
 * String constants whose values equal their own names, so each parameter key is spelled in one
 * place.
 */
namespace PontoDeVenda.Executor
{
    public static class ParametrosCabecalho
    {
        public const string IdInterfaceVenda = "IdInterfaceVenda";
        public const string TokenAcesso = "TokenAcesso";
        public const string UsuarioGerente = "UsuarioGerente";
        public const string SenhaGerente = "SenhaGerente";
    }
}
