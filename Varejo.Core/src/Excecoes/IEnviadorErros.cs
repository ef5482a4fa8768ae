namespace Varejo.Core.Excecoes
{
    using System.Collections;
    using System;

    /// <summary>
    /// Envia erros para serem rastreados
    /// </summary>
    public interface IEnviadorErros
    {
        /// <summary>
        /// Enviar uma execao pra ser armazenada no servidor de monitoramento de erros
        /// </summary>
        /// <param name="excecao">excecao a ser enviada</param>
        /// <param name="dadosErro">dados extras a serem enviados. Podem ser uma query, url, parametros e qualquer coisa que seja relevante</param>
        /// <param name="tags">nomes que permitem agrupar tipos de erros. Ex "Exportacao", "Login"</param>
        void Enviar(Exception excecao, IDictionary dadosErro, params string[] tags);
    }
}
