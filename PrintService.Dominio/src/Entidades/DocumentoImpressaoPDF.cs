/*
 * Carries one PDF as Base64 text. The parameterless constructor leaves ConteudoPDFBase64 null
 * until it is set.
 */
using System;

namespace PrintService.Dominio.Entidades
{
	[Serializable]
	public class DocumentoImpressaoPDF
	{
		public string ConteudoPDFBase64
		{
			get; set;
		}

        public DocumentoImpressaoPDF()
        {
        }

        public DocumentoImpressaoPDF(string conteudoPdfBase64)
		{
            ConteudoPDFBase64 = conteudoPdfBase64;
        }
    }
}
