/*
 * General flags plus a web services port that has a default value.
 */
using System;

namespace Belririx.Config.Dominio
{
    [Serializable]
    public class ConfigGeral
    {
        private int? portaWebServices;
        
        public int PortaWebServices
        {
            get
            {
                if (portaWebServices.HasValue)
                    return portaWebServices.Value;
                // Returns 8090 until a value is assigned; after that the stored value is returned,
                // even if it is zero.
                return 8090;
            }
            set { portaWebServices = value; }
        }

        public bool UtilizaArquivamentoEmBanco { get; set; }

        public bool UtilizaBoleto { get; set; }

        public bool UtilizaRetornoPorWebServices { get; set; }

    }
}
