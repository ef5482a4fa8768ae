using System;

namespace PrintService.ImpressaoGDI.Comunicacao
{
    /// <summary>
    /// Interface dos métodos que vão configurar, inicializar e fazer a comunicação com as impressoras seriais
    /// </summary>
    public interface ISerialCommHelper
    {
        /// <summary>
        /// Inicializar a Impressora em específico
        /// </summary>
        /// <param name="portName">Nome da porta de comunicação Serial</param>
        /// <param name="baudRate">Configurar a velocidade na qual vai realizar a comunicação</param>
        /// <param name="parity">Bit de Paridade configurado na impressora na qual está sendo configurada</param>
        /// <param name="stopBits">Bit de parado configurado na impressora na qual está sendo configurada</param>
        /// <param name="byteSize">Quantidade de bits de dados por byte na comunicação</param>
        void Init(string portName, int baudRate, byte parity, byte stopBits, byte byteSize);

        /// <summary>
        /// Deinicializar a Impressora, em caso de erro, por exemplo quando o usuário remova o cabo de comunicação
        /// </summary>
        void UnInit();

        /// <summary>
        /// Flag que verifica a validade da inicialização
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Escrever dados para a impressora
        /// </summary>
        /// <param name="data">Conteudo a ser escrito</param>
        /// <param name="size">Quantidade de bytes a serem escritos</param>
        /// <returns>Retorna o resultado da escrita</returns>
        /// <exception cref="InvalidOperationException">Lançado se a impressora não está inicializada</exception>
        /// <exception cref="PortAccessDeniedException">Porta de comunicação não tem a permissão necessária</exception>
        int Write(byte[] data, int size);

        /// <summary>
        /// Escrever dados para a impressora, calculando automaticamente o tamanho do conteudo mediante passagem de 
        /// array de bytes
        /// </summary>
        /// <param name="data">Conteúdo a ser impresso</param>
        /// <returns>Retorna o resultado da escrita</returns>
        /// <exception cref="InvalidOperationException">Lançado se a impressora não está inicializada</exception>
        /// <exception cref="PortAccessDeniedException">Porta de comunicação não tem a permissão necessária</exception>
        int Write(byte[] data);
    }
}
