/*
 * Response saying whether registration data has pending issues, with a text list describing each
 * one.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.ControleCadastral
{
    public class PendenciasCadastroResponseModel
    {
        public bool ExistemPendencias { get; set; }

        public IList<string> ListaPendencias { get; set; }
    }
}
