/*
 * Decides whether a consumer note falls under rules that apply from a fixed cutoff date.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml
{
    using System;
    using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;

    public static class InformacoesPacoteLiberacao
    {
        public static readonly DateTime InicioVigenciaPL008g = new DateTime(2015, 12, 1);

        public static bool JahFoiLiberadoPL_008g(TNFev2 nfce)
        {
            // Any tpAmb other than 1 passes regardless of date; with 1, dhEmi must be at or after
            // the cutoff, midnight included.
            if (nfce.infNFe.ide.tpAmb != 1)
                return true;
            return nfce.infNFe.ide.dhEmi >= InicioVigenciaPL008g;
        }
    }
}
