/*
 * Holds the schema version string used for each message type of one layout, for example "3.10" for
 * nFe and "1.00" for enviEvento in the layout 3 set. ConfiguracaoVersaoPacote creates two of these
 * and shares each across several packages.
 */
using System;

namespace NotaConsumidor.Dominio.PacoteXmlSchema 
{
    public class ConfiguracaoVersaoSchema
    {
        /// <summary>
        /// The parameters follow a different order from the properties, with enviEvento before
        /// procCancNFe. The shown callers pass them by name, which keeps values from landing in the
        /// wrong property.
        /// </summary>
        public ConfiguracaoVersaoSchema(String atuCadEmiDFe, String cabecMsg, String cadEmiDFe, String consReciNFe, String consSitNFe, String consStatServ, String enviNFe, String nFe, String inutNFe, String cancNFe, String enviEvento, String procCancNFe, String consCad)
        {
            this.AtuCadEmiDFe = atuCadEmiDFe;
            this.CabecMsg = cabecMsg;
            this.CadEmiDFe = cadEmiDFe;
            this.ConsReciNFe = consReciNFe;
            this.ConsSitNFe = consSitNFe;
            this.ConsStatServ = consStatServ;
            this.EnviNFe = enviNFe;
            this.NFe = nFe;
            this.InutNFe = inutNFe;
            this.CancNFe = cancNFe;
            this.EnviEvento = enviEvento;
            this.ProcCancNFe = procCancNFe;
            this.ConsCad = consCad;
        }

        public String AtuCadEmiDFe { get; set; }
 
        public String CabecMsg { get; set; } 
        
        public String CadEmiDFe { get; set; }
        
        public String ConsReciNFe { get; set; }
        
        public String ConsSitNFe { get; set; }
        
        public String ConsStatServ { get; set; }
        
        public String EnviNFe { get; set; }
        
        public String NFe { get; set; }
        
        public String InutNFe { get; set; }
        
        public String CancNFe { get; set; }
        
        public String ProcCancNFe { get; set; }
        
        public String ConsCad { get; set; }
        
        public String EnviEvento { get; set; }
    }
}
