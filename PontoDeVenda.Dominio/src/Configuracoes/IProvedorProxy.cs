/*
 * Proxy settings (user, password and server address), returned together as one IInformacoesProxy
 * by a provider.
 */
namespace PontoDeVenda.Dominio.Configuracoes
{
    public interface IInformacoesProxy
    {
        string Usuario { get; }
        string Senha { get; }
        string EnderecoServidor { get; }
    }

    public interface IProvedorProxy
    {
        IInformacoesProxy ObterConfiguracoesProxy();
    }
}
