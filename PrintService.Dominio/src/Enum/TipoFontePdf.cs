using Belririx.Core.Atributos;

namespace PrintService.Dominio.Enum
{
	/// <summary>
	/// StringValue holds the PDF base font name; the summaries give the Windows font it stands for.
	/// </summary>
	public enum TipoFontePdf
	{
		/// <summary>
		/// Arial
		/// </summary>
		[StringValue("Helvetica")]
		Helvetica,
		/// <summary>
		/// Arial Negrito
		/// </summary>
		[StringValue("Helvetica-Bold")]
		HelveticaBold,
		/// <summary>
		/// Courier
		/// </summary>
		[StringValue("Courier")]
		Courier,
		/// <summary>
		/// Courier Negrito
		/// </summary>
		[StringValue("Courier-Bold")]
		CourierBold,
		/// <summary>
		/// Times New Roman
		/// </summary>
		[StringValue("Times-Roman")]
		TimesRoman,
		/// <summary>
		/// Times New Roman Negrito
		/// </summary>
		[StringValue("Times-Bold")]
		TimesBold
	}
}
