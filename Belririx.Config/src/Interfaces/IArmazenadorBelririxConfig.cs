using Belririx.Config.Dominio;

namespace Belririx.Config.Interfaces
{
    /// <summary>
    /// Interface para salvar e carregar informações de configurações de um sistema.
    /// </summary>
    public interface IArmazenadorBelririxConfig
    {
        /// <summary>
        /// Salva o objeto de configuração do Belririx no diretório do executável ou então do diretório de ProgramData do sistema operacional.
        /// </summary>
        /// <param name="belririxConfig">Objeto que representa as configurações do Belririx, que vai ser salvo.</param>
        /// <param name="isSalvarDiretorioExecucaoServico">Se for true salva no diretório do executável, caso contrário, salva no diretório de ProgramData do sistema operacional.</param>
        void Salvar(BelririxConfig belririxConfig, bool isSalvarDiretorioExecucaoServico);

        /// <summary>
        /// Carrega a configuração de acordo com a existência do arquivo de configurações.
        /// Verifica primeiro no diretório do executável, caso exista, o diretório do executáevel será considerado nas futuras chamadas, caso contrário será
        /// considerado o diretório de ProgramData do sistema operacional.
        /// </summary>
        /// <returns>Retorna o objeto de configuração do Belririx.</returns>
        BelririxConfig Carregar();
    }
}
