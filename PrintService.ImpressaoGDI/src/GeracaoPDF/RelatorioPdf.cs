/*
 * Owns a Root.Reports Report with a PDF formatter, plus the font used for text. It exports the
 * report as bytes or as a stream by saving it to a temporary file. ObterPropriedadesFonte creates
 * the font properties lazily, and AtualizarFonte replaces them. The bold, italic and underline
 * setters change the current properties, so one of those two methods must run first; until then
 * fontePropriedades is null.
 */
using System.Drawing;
using System.IO;
using Root.Reports;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
	internal class RelatorioPdf : IRelatorioPdf
	{
		private readonly Report relatorio;
		private FontDef fonte;
		private FontProp fontePropriedades;

		public bool FonteNegrito
		{
			set { fontePropriedades.bBold = value; }
		}

		public bool FonteItalico
		{
			set { fontePropriedades.bItalic = value; }
		}

		public bool FonteSublinhado
		{
			set { fontePropriedades.bUnderline = value; }
		}

		public RelatorioPdf()
		{
			var report = new Report(new PdfFormatter());
			relatorio = report;
		}

		private void Excluir(string nomeArquivo)
		{
			if (File.Exists(nomeArquivo))
			{
				try
				{
					File.Delete(nomeArquivo);
				}
				catch
				{
					throw new System.Exception("Não foi possível atualizar o relatório. Verfique se o arquivo não está sendo utilizado.");
				}
			}
		}

		public Report ObterRelatorio()
		{
			return relatorio;
		}

		public FontProp ObterPropriedadesFonte()
		{
			if (fonte == null)
			{
				fonte = new FontDef(relatorio, FontDef.StandardFont.Courier);
				// Default when no font was set: Courier, size 3.4, black.
				fontePropriedades = new FontProp(fonte, 3.4, Color.Black);
			}

			return fontePropriedades;
		}

		public void AtualizarFonte(TipoFonteEnum tipoFonte, double tamanhoFonte, Color corFonte)
		{
			// TipoFonteEnum values are cast directly to the library's standard font enum, so their
			// numeric values must line up.
			fonte = new FontDef(relatorio, (FontDef.StandardFont)tipoFonte);
			AtualizarPropriedadesFonte(tamanhoFonte, corFonte);
		}

		public void AtualizarFonte(string nomeFonte, double tamanhoFonte, Color corFonte)
		{
			fonte = new FontDef(relatorio, nomeFonte);
			AtualizarPropriedadesFonte(tamanhoFonte, corFonte);
		}

		private void AtualizarPropriedadesFonte(double tamanhoFonte, Color corFonte)
		{
			fontePropriedades = new FontProp(fonte, tamanhoFonte, corFonte);
		}

		public void Salvar(string nomeArquivo)
		{
			// Any existing file is deleted first. If that fails, the save stops with an Exception
			// asking the user to check that the file is not in use.
			Excluir(nomeArquivo);

			relatorio.Save(nomeArquivo);
		}

		public byte[] ObterBytes()
		{
			// Each call uses its own temp file name, so concurrent calls do not share a file.
			const string nomeArquivo = @"relatorio_belririx_temp.pdf";
			var caminhoArquivo = Path.GetTempPath() + System.Guid.NewGuid().ToString("N") + "_" + nomeArquivo;

			Salvar(caminhoArquivo);
         var bytes = File.ReadAllBytes(caminhoArquivo);
         // The temporary file is removed after reading, and ObterStream wraps these same bytes in
         // a new MemoryStream.
         Excluir(caminhoArquivo);
         return bytes;
		}

		public Stream ObterStream()
		{
			var bytes = ObterBytes();
			return new MemoryStream(bytes);
		}
	}
}
