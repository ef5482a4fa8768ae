/*
 * The contract that ServicoIntegracaoGalnovan sends through: entities one at a time, where a false
 * result makes Integrar stop, or in bulk, plus metrics and a blocking-data lookup by CNPJ.
 */
using Belririx.Core.Dominio.Entidades;
using Newtonsoft.Json;
using PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades;
using System.Collections.Generic;

namespace PontoDeVenda.IntegracaoGalnovan.Envio
{
    internal interface IServicoEnvioDadosGalnovan
    {
        void Enviar<TEntidade>(IEnumerable<TEntidade> entidades) where TEntidade : class;

        bool Enviar<TEntidade>(TEntidade entidade) where TEntidade : class;
        
        void EnviarMetrica(MetricasViewModel metricas);

        DadosBloqueioViewModel ObterDadosBloqueio(long cnpj);
    }
}
