using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades;

namespace PontoDeVenda.IntegracaoGalnovan.Envio
{
    /// <summary>
    /// Serviço responsável por enviar os dados do PDV para o GALNOVAN.
    /// </summary>
    internal class ServicoEnvioDadosGalnovan : IServicoEnvioDadosGalnovan
    {
        private readonly IComunicadorHttp comunicadorHttp;
        private const string EnviarMetricaUrl = "apigateway/integracoes/v1/metricas/criar";

        public ServicoEnvioDadosGalnovan(IComunicadorHttp comunicadorHttp)
        {
            this.comunicadorHttp = comunicadorHttp;
        }

        /// <summary>
        /// Localização do recurso dos serviços GALNOVAN para envio da entidade.
        /// </summary>
        private static readonly IDictionary<System.Type, string> UrisEntidades = new Dictionary<System.Type, string>
        {
            {typeof (ConsumidorGalnovanViewModel), "apigateway/integracoes/v1/participante/criar"},
            {typeof (EmpresaGalnovanViewModel), "apigateway/integracoes/v1/empresa/criar"},
            {typeof (ProdutoGalnovanViewModel), "apigateway/integracoes/v1/produto/criar"},
            {typeof (TransacaoGalnovanViewModel), "apigateway/integracoes/v1/transacao/criar"},
            {typeof (VendaGalnovanViewModel), "apigateway/integracoes/v1/venda/criar"},
            {typeof (VendedorGalnovanViewModel), "apigateway/integracoes/v1/vendedor/criar"}
        };

        /// <summary>
        /// Envia as entidades especificadas.
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da entidade a ser enviada.</typeparam>
        /// <param name="entidades">Entidades a serem enviadas.</param>
        public void Enviar<TEntidade>(IEnumerable<TEntidade> entidades) where TEntidade : class
        {
            // Items go one at a time and their results are ignored, so a failing item can hold up
            // the rest for minutes.
            foreach (var item in entidades)
            {
                Enviar(item);
            }
        }

        /// <summary>
        /// Envia a entidade especificada.
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da entidade a ser enviada.</typeparam>
        /// <param name="entidade">Entidade a ser enviada.</param>
        /// <returns>Retorna true caso consiga enviar a entidade com sucesso ou false em caso de erro.</returns>
        public bool Enviar<TEntidade>(TEntidade entidade) where TEntidade : class
        {
            return Enviar(entidade, 3);
        }

        /// <summary>
        /// Envia a entidade especificada.
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da entidade a ser enviada.</typeparam>
        /// <param name="entidade">Entidade a ser enviada.</param>
        /// <param name="tentativasRestantes">Quantidade de tentativas restantes para tentar enviar a entidade.</param>
        /// <returns>Retorna true caso consiga enviar a entidade com sucesso ou false em caso de erro.</returns>
        private bool Enviar<TEntidade>(TEntidade entidade, int tentativasRestantes) where TEntidade : class
        {
            // The count drops before each try and retries go on while it is still zero or more, so
            // starting at 3 gives four attempts in all: 3→2, 2→1, 1→0, 0→-1.
            tentativasRestantes--;
            // The key is the compile-time type argument, not the object's runtime type; a type not
            // in UrisEntidades throws KeyNotFoundException before any request is made.
            var uri = UrisEntidades[typeof(TEntidade)];
            var status = comunicadorHttp.Enviar(uri, entidade);
            if (status == HttpStatusCode.OK)
            {
                return true;
            }

            // Forbidden ends at once with no retry, unlike every other status that is not OK.
            if (status == HttpStatusCode.Forbidden)
            {
                return false;
            }

            if (tentativasRestantes >= 0)
            {
                // This blocks the calling thread; with four attempts there can be three waits, up
                // to 15 minutes for one entity.
                Thread.Sleep(System.TimeSpan.FromMinutes(5));
                return Enviar(entidade, tentativasRestantes);
            }

            return false;
        }

        public void EnviarMetrica(MetricasViewModel metricas)
        {
            // Metrics are sent once; the status is ignored and there is no retry.
            comunicadorHttp.Enviar(EnviarMetricaUrl, metricas);
        }

        /// <summary>
        /// O método Obter dados bloqueio.
        /// </summary>
        /// <param name="cnpj">O parâmetro cnpj.</param>
        /// <returns>Retorna a validação do acesso</returns>
        public DadosBloqueioViewModel ObterDadosBloqueio(long cnpj)
        {
            var retornoApi = RetornarDadosBloqueio(cnpj);

            // Null or blank here means either the request failed or the body was empty; callers
            // get null in both cases.
            if (string.IsNullOrWhiteSpace(retornoApi))
            {
                return null;
            }

            try
            {
                const string formatoData = "dd/MM/yyyy HH:mm:ss";
                return JsonConvert.DeserializeObject<DadosBloqueioViewModel>(retornoApi, new IsoDateTimeConverter { DateTimeFormat = formatoData });
            }
            catch
            {
                // A body that does not parse also gives null, so callers cannot tell it apart from
                // a failed request.
                return null;
            }
        }

        private string RetornarDadosBloqueio(long cnpj)
        {
            HttpWebResponse resposta = null;
            try
            {
                resposta = comunicadorHttp.Obter("apigateway/integracoes/v1/empresa/obterDadosBloqueio", new Dictionary<string, string> { { "cnpj", cnpj.ToString() } });

                string resultado = null;
                using (var sr = new StreamReader(resposta.GetResponseStream(), Encoding.GetEncoding("utf-8")))
                {
                    resultado = sr.ReadToEnd();
                    sr.Close();
                }

                return resultado;
            }
            catch
            {
                // Any exception, from the request or from reading the stream, becomes null instead
                // of reaching the caller.
                return null;
            }
            finally
            {
                // The response is closed in finally so its connection is released on both the
                // success and the error path.
                if (resposta != null)
                {
                    resposta.Close();
                    resposta.Dispose();
                }
            }
        }
    }
}
