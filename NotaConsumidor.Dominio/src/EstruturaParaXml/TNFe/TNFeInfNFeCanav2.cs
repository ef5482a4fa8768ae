/*
 * Models a monthly record with a season and a reference, lists of daily quantities and of
 * deductions, and nullable quantity and money totals. Each total is stored as a decimal? and
 * reaches XML through a string companion: quantities with ten decimals, amounts with two, both
 * using the CultureEnUS number format. A matching Specified flag, read by XmlSerializer, omits the
 * element while the total is null, so the empty string the getter returns then is never written.
 * The forDia and deduc lists become repeated elements in place, with no wrapper element.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using Belririx.Core.Constante;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeCanav2 {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string safra {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ref", Order=2)]
        public string @ref {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("forDia", Order=3)]
        public List<TNFeInfNFeCanaForDiav2> forDia {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? qTotMes {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("qTotMes", Order=4)]
        public string qTotMesString {
            get {
                // Example: 1500 gives 1500.0000000000; a value with more than ten decimals is
                // rounded.
                return this.qTotMes.HasValue ? this.qTotMes.Value.ToString("###0.0000000000", Constantes.CultureEnUS.NumberFormat) : string.Empty;
            }
            set {
                // Throws on null or empty text, so a qTotMes element read back must hold a number.
                this.qTotMes = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qTotMesStringSpecified {
            get {
                // Null total means the qTotMes element is left out.
                return qTotMes != null;
            }
            // Empty because the flag follows qTotMes; any value assigned is ignored.
            set {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? qTotAnt {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("qTotAnt", Order=5)]
        public string qTotAntString {
            get {
                // Same ten-decimal format as qTotMesString, e.g. 0 gives 0.0000000000.
                return this.qTotAnt.HasValue ? this.qTotAnt.Value.ToString("###0.0000000000", Constantes.CultureEnUS.NumberFormat) : string.Empty;
            }
            set {
                // Throws on empty or non-numeric text.
                this.qTotAnt = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qTotAntStringSpecified {
            get {
                // Null total means the qTotAnt element is left out.
                return qTotAnt != null;
            }
            set {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? qTotGer {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("qTotGer", Order=6)]
        public string qTotGerString {
            get {
                // Same ten-decimal format as the other quantity totals.
                return this.qTotGer.HasValue ? this.qTotGer.Value.ToString("###0.0000000000", Constantes.CultureEnUS.NumberFormat) : string.Empty;
            }
            set {
                // Throws on empty or non-numeric text.
                this.qTotGer = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qTotGerStringSpecified {
            get {
                // Null total means the qTotGer element is left out.
                return qTotGer != null;
            }
            set {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("deduc", Order=7)]
        public List<TNFeInfNFeCanaDeducv2> deduc {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vFor {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vFor", Order=8)]
        public string vForString {
            get {
                // Two decimals and no group separator, e.g. 12345.678 gives 12345.68 and 0.5 gives
                // 0.50.
                return this.vFor.HasValue ? this.vFor.Value.ToString("###0.00", Constantes.CultureEnUS.NumberFormat) : string.Empty;
            }
            set {
                // Text must use the CultureEnUS decimal mark or parsing fails.
                this.vFor = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vForStringSpecified {
            get {
                // Null amount means the vFor element is left out.
                return vFor != null;
            }
            set {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vTotDed {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vTotDed", Order=9)]
        public string vTotDedString {
            get {
                // Same two-decimal format as vForString.
                return this.vTotDed.HasValue ? this.vTotDed.Value.ToString("###0.00", Constantes.CultureEnUS.NumberFormat) : string.Empty;
            }
            set {
                // Throws on empty or non-numeric text.
                this.vTotDed = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vTotDedStringSpecified {
            get {
                // Null amount means the vTotDed element is left out.
                return vTotDed != null;
            }
            set {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vLiqFor {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vLiqFor", Order=10)]
        public string vLiqForString {
            get {
                // Same two-decimal format as vForString, e.g. 100 gives 100.00.
                return this.vLiqFor.HasValue ? this.vLiqFor.Value.ToString("###0.00", Constantes.CultureEnUS.NumberFormat) : string.Empty;
            }
            set {
                // Throws on empty or non-numeric text.
                this.vLiqFor = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vLiqForStringSpecified {
            get {
                // Null amount means the vLiqFor element is left out.
                return vLiqFor != null;
            }
            // Empty because the flag follows vLiqFor; any value assigned is ignored.
            set {
            }
        }
    }
}
