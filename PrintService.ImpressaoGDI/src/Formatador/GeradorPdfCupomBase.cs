using System;

namespace PrintService.ImpressaoGDI.Formatador
{
	/// <summary>
	/// Base for cupom PDF generators; derived types produce the bytes and can use the formatter set
	/// by Inicializar.
	/// </summary>
	public abstract class GeradorPdfCupomBase<TDadosImpressao> : IGeradorPdfCupom<TDadosImpressao> where TDadosImpressao : Dispositivo.IDadosImpressaoCupom
	{
		/// <summary>
		/// Um dos formatadores de Texto para PDF
		/// </summary>
		protected IFormatadorTextoParaPDF formatadorTexto;

		/// <summary>
		/// Gera o PDF do cupom a partir do objeto de dados de impressão fornecido
		/// </summary>
		/// <param name="dadosImpressao">Dados a serem impressos</param>
		/// <returns>Matriz de bytes do conteúdo do PDF</returns>
		public abstract Byte[] GerarPDF(TDadosImpressao dadosImpressao);

		/// <summary>
		/// Inicializa um dos formatadores para a geração do PDF
		/// </summary>
		/// <param name="formatadorTexto">Formatador do texto do cupom</param>
		public virtual void Inicializar(IFormatadorTextoParaPDF formatadorTexto)
		{
			// Stores the formatter without checking it; it stays null until Inicializar is called.
			this.formatadorTexto = formatadorTexto;
		}
	}
}
