namespace PontoDeVenda.Dominio.Configuracoes
{
    /// <summary>
    /// The configured proxy when it is active; null otherwise. The password stays as stored.
    /// </summary>
    internal class ProvedorProxy : IProvedorProxy
    {
        private readonly IRepositorioConfiguracao repositorioConfiguracao;

        public ProvedorProxy(IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        public IInformacoesProxy ObterConfiguracoesProxy()
        {
            var proxy = repositorioConfiguracao.ObterConfiguracao()?.Proxy;
            return proxy != null && proxy.Ativo ? proxy : null;
        }
    }
}
