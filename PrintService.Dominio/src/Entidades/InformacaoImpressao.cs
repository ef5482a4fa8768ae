/*
 * InformacaoImpressao describes one element to be printed: its content, position and size, plus
 * font, alignment, rotation, colour and barcode or QR settings. Elements are built with the
 * internal constructor, which fills in defaults, and the Setar methods then change single
 * properties, as InformacaoImpressaoFactory does. For serialization, GetObjectData writes every
 * property under fixed key names and the protected constructor reads the same keys back. Position
 * and size are also written a second time under prefixed names, which the reader ignores.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.Serialization;
using PrintService.Dominio.Enum;

namespace PrintService.Dominio.Entidades
{
	/// <summary>
	/// Serialization is custom but keeps the auto-property backing-field names. Payloads written
	/// with default field serialization therefore still deserialize.
	/// </summary>
	[Serializable()]
	public class InformacaoImpressao : ISerializable
	{
		/// <summary>
		/// Held as object, so its meaning depends on TipoConteudo. GetObjectData writes it
		/// unchanged, so whatever it holds must be serializable by the formatter in use.
		/// </summary>
		public object Conteudo { get; set; }
		public float PosicaoX { get; set; }
		public float PosicaoY { get; set; }
		public float TamanhoFonte { get; set; }
		public TipoConteudoImpressao TipoConteudo { get; set; }
		public TipoFontePdf TipoFonte { get; set; }
		public TipoCodigoBarras TipoCodigoBarras { get; set; }
		public AlinhamentoConteudoImpressao AlinhamentoConteudo { get; set; }
		public NivelCorrecaoErroQrCode NivelCorrecaoErroQrCode { get; set; }
		/// <summary>
		/// This is only the name of a text encoding kept as a string, such as the ISO-8859-1 the QR
		/// factory uses. It stays null for elements that never call SetarEncoding.
		/// </summary>
		public string Encoding { get; set; }
		public float Rotacao { get; set; }
		public float Altura { get; set; }
		public float Largura { get; set; }
		/// <summary>
		/// Colour components are plain ints and are never range-checked. They stay 0 unless
		/// SetarRGB is called.
		/// </summary>
		public int ValorRed { get; set; }
		public int ValorGreen { get; set; }
		public int ValorBlue { get; set; }

		// The special constructor is used to deserialize values.
		protected InformacaoImpressao(SerializationInfo info, StreamingContext context)
		{
			// Content comes back as the object that was written (text, Base64 image text or another object).
			Conteudo = info.GetValue("<Conteudo>k__BackingField", typeof(object));
			// SerializationInfo.GetValue throws a SerializationException when a key is missing, so
			// a payload that lacks any one of these keys fails to deserialize as a whole.
			TamanhoFonte = (float)info.GetValue("<TamanhoFonte>k__BackingField", typeof(float));
			TipoConteudo = (TipoConteudoImpressao)info.GetValue("<TipoConteudo>k__BackingField", typeof(TipoConteudoImpressao));
			TipoFonte = (TipoFontePdf)info.GetValue("<TipoFonte>k__BackingField", typeof(TipoFontePdf));
			TipoCodigoBarras = (TipoCodigoBarras)info.GetValue("<TipoCodigoBarras>k__BackingField", typeof(TipoCodigoBarras));
			AlinhamentoConteudo = (AlinhamentoConteudoImpressao)info.GetValue("<AlinhamentoConteudo>k__BackingField", typeof(AlinhamentoConteudoImpressao));
			Rotacao = (float)info.GetValue("<Rotacao>k__BackingField", typeof(float));
			// GetInt32 converts the stored value to int, so ValorRed written as 200 reads back as
			// 200.
			ValorRed = info.GetInt32("<ValorRed>k__BackingField");
			ValorGreen = info.GetInt32("<ValorGreen>k__BackingField");
			ValorBlue = info.GetInt32("<ValorBlue>k__BackingField");

			// Only the unprefixed position keys are read here. The
			// InformacaoImpressaoPDFPoint-prefixed copies written by GetObjectData are skipped.
			PosicaoX = (float)info.GetValue("<PosicaoX>k__BackingField", typeof(float));
			PosicaoY = (float)info.GetValue("<PosicaoY>k__BackingField", typeof(float));

			Largura = (float)info.GetValue("<Largura>k__BackingField", typeof(float));
			Altura = (float)info.GetValue("<Altura>k__BackingField", typeof(float));

			NivelCorrecaoErroQrCode = (NivelCorrecaoErroQrCode)info.GetValue("<NivelCorrecaoErroQrCode>k__BackingField", typeof(NivelCorrecaoErroQrCode));
			Encoding = info.GetString("<Encoding>k__BackingField");
		}

		/// <summary>
		/// Leaves every property at its type default: null content, zero sizes and every enum at
		/// its zero value. These differ from the Courier, size 7 and left-alignment defaults set by
		/// the internal constructor.
		/// </summary>
		public InformacaoImpressao()
		{
		}

		/// <summary>
		/// Defaults applied here are Courier, size 7, left alignment and no rotation. Factory
		/// methods override only what they need.
		/// </summary>
		internal InformacaoImpressao(object conteudo, float posicaoX, float posicaoY, TipoConteudoImpressao tipoConteudoImpressao)
		{
			Conteudo = conteudo;
			PosicaoX = posicaoX;
			PosicaoY = posicaoY;
			TipoConteudo = tipoConteudoImpressao;
			TipoFonte = TipoFontePdf.Courier;
			TamanhoFonte = 7;
			AlinhamentoConteudo = AlinhamentoConteudoImpressao.Esquerda;
			Rotacao = 0;
		}

		/// <summary>
		/// Every key read by the deserializing constructor must be written here, and vice versa.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("<Conteudo>k__BackingField", Conteudo);
			info.AddValue("<TamanhoFonte>k__BackingField", TamanhoFonte);
			info.AddValue("<TipoConteudo>k__BackingField", TipoConteudo);
			info.AddValue("<TipoFonte>k__BackingField", TipoFonte);
			info.AddValue("<TipoCodigoBarras>k__BackingField", TipoCodigoBarras);
			info.AddValue("<AlinhamentoConteudo>k__BackingField", AlinhamentoConteudo);
			info.AddValue("<Rotacao>k__BackingField", Rotacao);
			info.AddValue("<ValorRed>k__BackingField", ValorRed);
			info.AddValue("<ValorGreen>k__BackingField", ValorGreen);
			info.AddValue("<ValorBlue>k__BackingField", ValorBlue);

			info.AddValue("<PosicaoX>k__BackingField", PosicaoX);
			info.AddValue("<PosicaoY>k__BackingField", PosicaoY);

			info.AddValue("<Largura>k__BackingField", Largura);
			info.AddValue("<Altura>k__BackingField", Altura);

			info.AddValue("<NivelCorrecaoErroQrCode>k__BackingField", NivelCorrecaoErroQrCode);
			info.AddValue("<Encoding>k__BackingField", Encoding);

			// Positions and sizes are also written under the InformacaoImpressaoPDFPoint-prefixed
			// names, so readers that expect those keys still find them.
			info.AddValue("InformacaoImpressaoPDFPoint+<PosicaoX>k__BackingField", PosicaoX);
			info.AddValue("InformacaoImpressaoPDFPoint+<PosicaoY>k__BackingField", PosicaoY);
			info.AddValue("InformacaoImpressaoPDFPoint+<Largura>k__BackingField", Largura);
			info.AddValue("InformacaoImpressaoPDFPoint+<Altura>k__BackingField", Altura);
		}

		/// <summary>
		/// None of the Setar methods validate their input. Each overwrites exactly one property, or
		/// three in SetarRGB, so calling them in any order gives the same result.
		/// </summary>
		public void SetarTipoFonte(TipoFontePdf tipoFonte)
		{
			TipoFonte = tipoFonte;
		}

		public void SetarTamanhoFonte(float tamanhoFonte)
		{
			TamanhoFonte = tamanhoFonte;
		}

		public void SetarAlinhamentoConteudo(AlinhamentoConteudoImpressao alinhamentoConteudo)
		{
			AlinhamentoConteudo = alinhamentoConteudo;
		}

		public void SetarRotacao(float rotacao)
		{
			Rotacao = rotacao;
		}

		public void SetarAltura(float altura)
		{
			Altura = altura;
		}

		public void SetarLargura(float largura)
		{
			Largura = largura;
		}

		/// <summary>
		/// Values outside 0 to 255, including negatives, are stored as given.
		/// </summary>
		public void SetarRGB(int valorRed, int valorGreen, int valorBlue)
		{
			ValorRed = valorRed;
			ValorGreen = valorGreen;
			ValorBlue = valorBlue;	
		}

		public void SetarTipoCodigoBarras(TipoCodigoBarras tipoCodigoBarras)
		{
			TipoCodigoBarras = tipoCodigoBarras;
		}

		public void SetarNivelCorrecaoErroQrCode(NivelCorrecaoErroQrCode nivelCorrecaoErroQrCode)
		{
			NivelCorrecaoErroQrCode = nivelCorrecaoErroQrCode;
		}

		/// <summary>
		/// Null is accepted and is written as null by GetObjectData.
		/// </summary>
		public void SetarEncoding(string encoding)
		{
			Encoding = encoding;
		}
	}
}
