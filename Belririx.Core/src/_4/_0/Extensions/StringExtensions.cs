using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Security.Cryptography;
using System.Globalization;
using System.Drawing;
using System.Net.NetworkInformation;
using Belririx.Core.Extensions;
using ZXing;
using ZXing.Common;

namespace Belririx.Core._4._0.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Fixed en-US number format, so "1234.56" parses with a dot decimal separator regardless
        /// of the machine culture.
        /// </summary>
        public static readonly CultureInfo CultureEnUs = new CultureInfo("en-us");
        private const DateTimeStyles Styles = DateTimeStyles.None;

        /// <summary>
        /// Null gives null; an empty or malformed string still throws FormatException from
        /// decimal.Parse.
        /// </summary>
        public static decimal? ParseNumberFormatNullable(this String valor)
        {
            return (valor == null) ? (decimal?)null : decimal.Parse(valor, StringExtensions.CultureEnUs.NumberFormat);
        }

        /// <summary>
        /// Exact format with no fraction or offset, e.g. "2023-05-01T10:20:30"; anything else
        /// throws FormatException.
        /// </summary>
        public static DateTime ParseDataSefaz(this String valor)
        {
            return DateTime.ParseExact(valor, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static decimal ParseNumberFormat(this String valor)
        {
            return decimal.Parse(valor, StringExtensions.CultureEnUs.NumberFormat);
        }

        /// <summary>
        /// Left-pads with zeros to 14 characters; null or empty becomes fourteen zeros. Longer
        /// input is returned unchanged, not cut.
        /// </summary>
        public static string FormatarCNPJParaXml(this string valor)
        {
            return string.IsNullOrEmpty(valor) ? string.Empty.PadLeft(14, '0') : valor.PadLeft(14, '0');
        }
        /// <summary>
        /// Converte um valor string em um valor em um value de enumerador
        /// o valor da string não pode estar definido no nome do value do enumerador
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns></returns>
        public static T ToEnumStringValue<T>(this string input) where T : struct, IConvertible, IFormattable, IComparable
        {
            Type tipo = typeof(T);
            // Matches against each member's string value, not its name, ignoring case; the first
            // match wins when values repeat.
            foreach (Enum item in Enum.GetValues(tipo))
            {
                if (item.ObterValorString().Equals(input, StringComparison.CurrentCultureIgnoreCase))
                    return (T)(object)item;
            }
            // No member matched, so the caller gets an exception rather than a default value.
            throw new ArgumentException(string.Format("Não foi possível converter o string value {0} para enum {1}", input, tipo.Name));
        }

        public static Guid? ToGuid(this string stringValue)
        {
            Guid id;
            return Guid.TryParse(stringValue, out id) ? id : (Guid?)null;
        }

        /// <summary>
        /// Entries that are not valid GUIDs are dropped silently, so "a,&lt;guid&gt;" yields one
        /// item. Null or blank input yields an empty list.
        /// </summary>
        public static IList<Guid> ToGuids(this string stringValue, char separador = ',')
        {
            var ids = string.IsNullOrWhiteSpace(stringValue)
                ? new List<Guid?>()
                : stringValue.Split(separador).Select(valor => valor.ToGuid()).ToList();

            return ids.Where(x => x.HasValue).Select(x => x.Value).ToList();
        }

        /// <summary>
        /// Devolve a string remova qualquer caracter que não seja número e converte para Long
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        public static long SomenteNumerosLong(this String stringValue)
        {
            // Throws when no digits remain, since an empty string does not convert, and throws
            // OverflowException past long range.
            return Convert.ToInt64(RemoverCaracteresNaoNumericos(stringValue, false));
        }

        /// <summary>
        /// Devolve a string remova qualquer caracter que não seja número e converte para int.
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        public static int SomenteNumerosInt(this String stringValue)
        {
            // Same as the long version but overflows beyond int range, e.g. an 11-digit phone
            // number.
            return Convert.ToInt32(RemoverCaracteresNaoNumericos(stringValue, false));
        }

        /// <summary>
        /// Converte o valor em um inteiro e retorna nulo caso o valor não exista ou não seja um inteiro valido
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        public static int? ToInteger(this String stringValue)
        {
            int number;
            return int.TryParse(stringValue, out number) ? number : (int?)null;
        }

        /// <summary>
        /// Converte o valor em um long e retorna nulo caso o valor não exista ou não seja um long valido
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        public static long? ToLong(this String stringValue)
        {
            long number;
            return long.TryParse(stringValue, out number) ? number : (long?)null;
        }

        /// <summary>
        /// Devolve a string remova qualquer caracter que não seja número
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        public static string RemoverCaracteresNaoNumericos(this String stringValue, bool retornarNuloSeStringEmpty = false)
        {
            if (stringValue == null) return null;
            var valorNumerico = Regex.Replace(stringValue, @"[^\d]", string.Empty);
            // With the flag set, input without digits gives null instead of an empty string.
            return (retornarNuloSeStringEmpty && string.IsNullOrEmpty(valorNumerico)) ? null : valorNumerico;
        }

        ///<summary>
        /// Equivalente ao Substring tradicional, porem, caso a string seja menor que o tamanho limite, retorna a string inteira
        ///</summary>
        ///<param name="input"></param>
        ///<param name="length"></param>
        ///<returns></returns>
        public static string SafeSubstring(this string input, int length)
        {
            return SafeSubstring(input, 0, length);
        }

        ///<summary>
        /// Equivalente ao Substring tradicional, porem, caso o startIndex mais o length sejam menores que o tamanho da entrada,
        /// retorna apenas a string referente a esse determinado indice e length, do contrário, retorna a string desde o indice
        /// fornecido até o ultimo elemento.
        ///</summary>
        ///<param name="input"></param>
        ///<param name="startIndex"></param>
        ///<param name="length"></param>
        ///<returns></returns>
        public static string SafeSubstring(this string input, int startIndex, int length)
        {
            if (null == input)
                return null;

            // Fits entirely, e.g. "abcdef" with (1,3) gives "bcd".
            if (input.Length >= startIndex + length)
                return input.Substring(startIndex, length);

            // Falls back to the tail, e.g. "abc" with (1,10) gives "bc"; a start at or past the
            // end gives empty. A negative start or length still throws.
            return input.Length > startIndex
                ? input.Substring(startIndex)
                : string.Empty;
        }

        public static DateTime? ToDateTime(this string input)
        {
            DateTime dateTime;
            // Parsed with pt-BR date rules, so "01/02/2023" is 1 February, not 2 January.
            var validDate = DateTime.TryParse(input, CultureInfo.GetCultureInfo("pt-BR").DateTimeFormat, DateTimeStyles.None, out dateTime);
            if (!validDate)
                return null;

            return dateTime;
        }

        public static decimal? ToDecimal(this string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return null;

            // Commas become dots before parsing as en-US, so "1,5" reads as 1.5. With
            // NumberStyles.Any, "1.234,56" becomes "1.234.56" and fails, giving null.
            input = input.Replace(',', '.');
            decimal numberDecimal;
            var valueValid = decimal.TryParse(input, NumberStyles.Any, new CultureInfo("en-US"), out numberDecimal);
            if (!valueValid)
                return null;

            return numberDecimal;
        }

        public static decimal ToDecimalOrDefault(this string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return decimal.Zero;

            // Non-blank text that does not parse also gives zero.
            return input.ToDecimal() ?? decimal.Zero;
        }

        public static T? ToEnum<T>(this string input) where T : struct
        {
            T id;
            // Case-insensitive match on names; numeric strings are accepted by Enum.TryParse even
            // when no member has that value.
            return Enum.TryParse(input, true, out id) ? id : (T?)null;
        }

        public static bool ToBool(this string input)
        {
            if (input == null)
                return false;

            // Loose check: any text containing "true" in any case counts, and everything else,
            // including "0", is false.
            return input.Equals("1") || input.ToLowerInvariant().Contains("true");
        }

        public static bool? ToBoolean(this string input)
        {
            if (input == null)
                return null;

            // Strict, unlike ToBool: only 1/0/true/false in any case; anything else gives null.
            input = input.ToLowerInvariant();
            if (input == "1" || input == "true")
                return true;

            if (input == "0" || input == "false")
                return false;

            return null;
        }

        /// <summary>
        /// Retorna a string de entrada utilizando quebras de linha html "<br/>" no local onde antes havia a quebraDeLinhaAscii.
        /// Após converter para html, exibir o valor da string em tela utilizando o comando Html.Raw do Razor.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string FormatarParaQuebraDeLinhaHtml(this string input)
        {
            // Keeps the original newline and appends the tag after it, so "a\nb" becomes
            // "a\n<br/>b".
            return input == null ? "" : input.Replace("\n", "\n<br/>");
        }

        /// <summary>
        /// Retorna a string truncada de acordo com o tamanho especificado.
        /// </summary>
        /// <param name="input">String de entrada</param>
        /// <param name="tamanho">Tamanho limite...</param>
        /// <returns></returns>
        public static string TamanhoTruncado(this string input, int tamanho)
        {
            return input.SafeSubstring(0, tamanho);
        }

        /// <summary>
        /// Monta string removendo todas as quebras de linha.
        /// Compativel com o padrão ASCII e Unicode.
        /// </summary>
        /// <param name="input">String de entrada</param>
        /// <returns></returns>
        public static string RemoverQuebrasDeLinha(this string input)
        {
            // Covers CRLF, lone CR and LF; line breaks are removed, not turned into spaces.
            return input == null ? null : Regex.Replace(input, @"\r\n?|\n", string.Empty);
        }

        public static string RemoverTabulacoes(this string input)
        {
            // Each tab becomes one space instead of being removed.
            return input == null ? null : Regex.Replace(input, @"\t", " ");
        }

        /// <summary>
        /// Monta string removendo todos os espaços em branco.
        /// Compativel com o padrão ASCII e Unicode.
        /// </summary>
        /// <param name="input">String de entrada</param>
        /// <returns></returns>
        public static string RemoverEspacosEmBranco(this string input)
        {
            return input == null ? null : Regex.Replace(input, @"\s+", string.Empty);
        }

        /// <summary>
        /// Monta string removendo os caracteres diferentes de ASCII.
        /// </summary>
        /// <param name="input">String de entrada</param>
        /// <returns></returns>
        public static string RemoverCaracteresNaoASCII(this string input)
        {
            return input == null ? null : Regex.Replace(input, @"[^\u0000-\u007F]", string.Empty);
        }

        /// <summary>
        /// Monta string removendo os acentos.
        /// </summary>
        /// <param name="input">String de enntrada</param>
        /// <returns></returns>
        public static string RemoverAcentos(this string input)
        {
            if (input == null) return null;
            // FormD splits accented letters into base letter plus combining mark, so dropping
            // NonSpacingMark chars turns "ação" into "acao".
            var normalizedString = input.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();
            foreach (char c in normalizedString)
            {
                var unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(c);
                if (unicodeCategory != UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(c);
                }
            }
            // Recomposes whatever combined characters remain.
            return (stringBuilder.ToString().Normalize(NormalizationForm.FormC));
        }

        /// <summary>
        /// Monta a string, Valida se a string(input) nao excede o tamanho(tamanho)
        /// </summary>
        /// <param name="input">String de entrada</param>
        /// <param name="tamanho">Tamnho maximo permitido da string(input)</param>
        /// <returns></returns>
        public static string TamanhoValidado(this string input,int tamanho)
        {
            // Null passes through; exactly tamanho characters is allowed.
            if(input != null && input.Length > tamanho)
                throw new ArgumentException(string.Format("Tamanho da string {0} excedeu o limite de {1} caractere(s).",input,tamanho));

            return input;
        }

        /// <summary>
        /// Separa um string em vários string a partir de intervalos e concatena-las novamente em um string único, inserindo a expressao separador entre elas
        /// </summary>
        /// <param name="valor">Valor a ser separado</param>
        /// <param name="separador">Caracter separador, o mesmo será inserido entre os substrings para separação entre eles</param>
        /// <param name="intervaloSeparacao">De quanto em quanto caracteres a expressao deve separar o conteúdo</param>
        /// <returns></returns>
        public static string SepararString(this string valor, string separador, int intervaloSeparacao)
        {
            //separar a string em vários substrings de tamanho definido em intervaor, e concatena-los novamente em um string único inserindo
            //entre eles as quebras separador.
            var qtdeDeSeparacoes = (int)Math.Ceiling((float)valor.Length / (float)intervaloSeparacao);
            var indiceUltimoElemento = qtdeDeSeparacoes - 1;
            // Size of the last group; it equals the full interval when the length divides evenly.
            var qtdeCaracteresIncompleta = valor.Length - (intervaloSeparacao * indiceUltimoElemento);

            var adicionar = new StringBuilder();

            for (int i = 0; i < qtdeDeSeparacoes; i++)
            {
                var qtde = (i == indiceUltimoElemento && qtdeCaracteresIncompleta > 0) ? qtdeCaracteresIncompleta : intervaloSeparacao;
                // The separator goes only between groups, never after the last one.
                adicionar.Append(valor.Substring((intervaloSeparacao * i), qtde) + (i < indiceUltimoElemento ? separador : string.Empty));
            }

            return adicionar.ToString();
        }

        /// <summary>
        /// Retorna os 22 primeiro caracteres de uma chave de 44 caracteres
        /// </summary>
        /// <param name="valor">Chave que possui 44 dígitos</param>
        /// <returns></returns>
        public static string PrimeiraParteDaChave(this string valor)
        {
            // Anything other than 44 characters returns a message text instead of throwing, so
            // callers must not treat the result as a key.
            return (valor.Length == 44) ?
                valor.Substring(0, 22) :
                $"Conteúdo da chave '{valor}' não contém 44 caracteres e não pode ser obtida a primeira parte! Verifique se o conteúdo é uma chave válida";
        }

        /// <summary>
        /// Retorna os 22 últimos caracteres de uma chave com 44 caracteres
        /// </summary>
        /// <param name="valor">Chave que possui 44 dígitos</param>
        /// <returns></returns>
        public static string SegundaParteDaChave(this string valor)
        {
            // Characters 22 to 43 of the key; the wrong-length case also returns a message text.
            return (valor.Length == 44) ?
            valor.Substring(22, 22) :
            $"Conteúdo da chave '{valor}' não contém 44 caracteres e não pode ser obtida a segunda parte! Verifique se o conteúdo é uma chave válida";
        }

        /// <summary>
        /// Método de extensão que valida se uma determinada string não é null ou vazia
        /// </summary>
        /// <param name="valor"></param>
        /// <returns>Retorna true caso a string não esteja nem nula nem vazia, caso contrário retorna false</returns>
        public static bool HasValue(this String valor)
        {
            return !string.IsNullOrEmpty(valor);
        }

        /// <summary>
        /// Retorna um valor null caso o método seja utilizado por uma string vazia
        /// </summary>
        /// <param name="valor"></param>
        /// <returns>Retorna um valor null caso o método seja utilizado por uma string vazia, senão, retorna a própria string</returns>
        public static string ToNullIfEmpty(this String valor)
        {
            // Unlike HasValue, whitespace-only text also counts as empty here.
            return string.IsNullOrWhiteSpace(valor) ? null : valor;
        }



        /// <summary>
        /// Método de extensão que reecebe no padrão:"#U00a0036#U00a050,00#U00a050,00"e retorna um byte[]
        /// ordenado conforme valores Ascii na string na sequência.
        /// </summary>
        /// <param name="valor">String no formato "#U00a0036#U00a050,00#U00a050,00". Valores entre "#": OS códigos Ascii de 0-255.</param>
        /// <returns>Código Ascii no padrão byte[]</returns>
        /// <exception cref="InvalidOperationException">Caso o código Ascii exceda o limite máximo permitido: De 0 a 255.</exception>
        public static byte[] ToASCIICodesByteArray(this string valor)
        {
            // Output is never longer than the input because each code of up to three digits
            // collapses to one byte; the array is trimmed at the end.
            var asciiCodeStringBuilder = new StringBuilder(valor.Length);
            var byteResult = new byte[valor.Length];
            var marker = false;
            var i = 0;
            var maximoIterator = valor.Length - 1;
            for (var iterator = 0; iterator <= maximoIterator; iterator++)
            {
                // A '#' as the final character is written as itself, unless it closes a pending code.
                if (valor[iterator] == '#' && iterator == maximoIterator && asciiCodeStringBuilder.Length == 0)
                    byteResult[i++] = (byte)valor[iterator];

                if (!marker && valor[iterator] == '#')
                {
                    marker = true;
                }
                else if (marker && Char.IsDigit(valor[iterator]))
                {
                    // At most three digits per code; a fourth consecutive digit throws.
                    if (asciiCodeStringBuilder.Length < 3)
                        asciiCodeStringBuilder.Append(valor[iterator]);
                    else
                        throw new InvalidOperationException("Códigos ASCII com mais de três dígitos são inválidos.");
                }
                else if (marker && valor[iterator] == '#' && asciiCodeStringBuilder.Length > 0)
                {
                    // "#65#" emits byte 65 and stays in marker mode, so "#65#66" yields bytes 65
                    // and 66.
                    byteResult[i++] = ObterAsciiCode(asciiCodeStringBuilder);
                }
                else
                {
                    if (marker && asciiCodeStringBuilder.Length > 0)
                    {
                        byteResult[i++] = ObterAsciiCode(asciiCodeStringBuilder);
                        marker = false;
                    }

                    if (marker && asciiCodeStringBuilder.Length == 0)
                    {
                        // A '#' followed by a non-digit is kept as the literal '#' character,
                        // whose code is 35.
                        byteResult[i++] = 35;
                        marker = false;
                    }

                    // Plain characters are copied as their char value truncated to a byte.
                    if (i < byteResult.Length)
                        byteResult[i++] = (byte)valor[iterator];
                }
            }
            if (marker && asciiCodeStringBuilder.Length > 0)
                byteResult[i++] = ObterAsciiCode(asciiCodeStringBuilder);
            Array.Resize(ref byteResult, i);
            return byteResult;
        }

        /// <summary>
        /// Parses the collected digits, rejects values over 255, then clears the buffer for the
        /// next code.
        /// </summary>
        private static byte ObterAsciiCode(StringBuilder singleASCIICode)
        {
            var quantity = int.Parse(singleASCIICode.ToString());
            if (quantity > 255)
                throw new InvalidOperationException("Códigos ASCII devem estar entre 0 - 255.");

            singleASCIICode.Clear();
            return (byte)quantity;
        }

        public static String InteiroStringFormatadaParaXML(this string valor)
        {
            long number;
            // Input is trimmed before parsing; invalid input returns a message text instead of
            // throwing.
            return ((long.TryParse(valor.Trim(), out number)) ? number.FormatarParaXml() : string.Format("Num. Inteiro '{0}' inválido", valor));
        }

        public static String DecimalStringFormatadaParaXML(this string valor, byte quantidadeCasasDecimais = 2)
        {
            // Comma becomes dot so both decimal styles parse as en-US, e.g. "10,5" becomes 10.5
            // formatted with 2 places by default.
            var transformarVirgulaPonto = valor.Replace(',', '.');
            decimal numberDecimal;
            return ((decimal.TryParse(transformarVirgulaPonto, NumberStyles.Any, new CultureInfo("en-US"), out numberDecimal)) ? numberDecimal.FormatarParaXml(quantidadeCasasDecimais) : string.Format("Num. Decimal '{0}' inválido", valor));
        }

        /// <summary>
        /// Formata o telefone a ser impresso, utilizando o padrão de DDD entre parênteses, 
        /// hífen entre os quatro últimos dígitos e denota telefones públicos no código #33xx, onde xx podem ser variados capitais
        /// </summary>
        /// <param name="entrada"></param>
        /// <returns></returns>
        public static string FormatarTelefone(this string entrada)
        {
            if (entrada == null)
                return null;

            long telefoneNumerico;
            try
            {
                // Input without digits or too long for a long throws here, and the input is then
                // returned unformatted.
                telefoneNumerico = entrada.SomenteNumerosLong();
            }
            catch (Exception)
            {
                return entrada;
            }

            return Formatar(entrada.Trim(), telefoneNumerico);
        }

        private static string Formatar(string entrada, long telefoneNumerico)
        {
            // Leading zeros are lost in the conversion, so "011..." is counted without its zero;
            // DDDComecaCom0 restores it.
            var telefoneString = telefoneNumerico.ToString();
            var tamanho = telefoneString.Length;

            if (EhTelefonePublico(entrada))
            {
                // Numbers starting 0d00 are grouped 4-3-4. The leading zero disappears on the long
                // conversion, so it is put back in front.
                var telefonePublico = telefoneNumerico.ToString("#### ### ####");
                return telefonePublico.Insert(0, "0");
            }

            if (TelefoneComDDD(tamanho))
            {
                // 10 digits give (##)####-####; 11 digits give the 5-digit prefix form.
                var tamanho10Ou11Digitos = tamanho == 10 ? "(##)####-####" : "(##)#####-####";
                var resultado = telefoneNumerico.ToString(tamanho10Ou11Digitos);

                var dddComecaCom0 = DDDComecaCom0(entrada);

                return dddComecaCom0 ? resultado.Insert(1, "0") // o 1 corresponde à posição após o parêntesis fazendo com que hajam três dígitos para o DDD
                                     : resultado;
            }
            if (TeleFoneSemDDD(tamanho))
            {
                return telefoneNumerico.ToString(tamanho == 8 ? "####-####" : "#####-####");
            }
            // Any other digit count is returned as typed.
            return entrada;
        }

        private static bool TeleFoneSemDDD(int tamanho)
        {
            return tamanho == 8 || tamanho == 9;
        }

        private static bool TelefoneComDDD(int tamanho)
        {
            return tamanho == 10 || tamanho == 11;
        }

        private static bool DDDComecaCom0(string entrada)
        {
            return Regex.IsMatch(entrada, @"^\(?0\d\d\)?");
        }

        private static bool EhTelefonePublico(string entrada)
        {
            var telefoneSemEspacos = Regex.Replace(entrada, @"\s+", string.Empty);
            // Public numbers are exactly 11 characters with spaces removed, beginning 0, a digit,
            // then 00.
            return telefoneSemEspacos.Length == 11 && Regex.IsMatch(telefoneSemEspacos, @"^(0\d00)");
        }

        /// <summary>
        /// Gera um BItmap Qrcode, utilizado para impressao na aplicacao windows
        /// </summary>
        /// <param name="valor">string a ser gerado o qrcode</param>
        /// <param name="alturaEmPixels">Altura do qrcode</param>
        /// <param name="larguraEmPixels">Largura do qrcode</param>
        /// <param name="margemEmPixels">margem </param>
        /// <returns></returns>
        public static Bitmap ToBitmapQrCode(this string valor, int alturaEmPixels, int larguraEmPixels, int margemEmPixels)
        {
            return GerarBitMap(valor, alturaEmPixels, larguraEmPixels, margemEmPixels, BarcodeFormat.QR_CODE);
        }

        /// <summary>
        /// Gera um BItmap Qrcode, utilizado para impressao em Impressora térmica
        /// </summary>
        /// <param name="valor">string a ser gerado o qrcode</param>
        /// <returns></returns>
        public static Bitmap ToBitmapQrCodeParaImpressaoTermica(this string valor)
        {
            // Fixed 350x350 size with a 5-pixel margin.
            return GerarBitMap(valor, 350, 350, 5, BarcodeFormat.QR_CODE);
        }

        /// <summary>
        /// Gera um BItmap Qrcode, utilizado para impressao em Windows
        /// </summary>
        /// <param name="valor">string a ser gerado o qrcode</param>
        /// <returns></returns>
        public static Bitmap ToBitmapQrCodeParaImpressaoWindows(this string valor)
        {
            // Fixed 250x250 size with a 5-pixel margin.
            return GerarBitMap(valor, 250, 250, 5, BarcodeFormat.QR_CODE);
        }

        /// <summary>
        /// Gera um BItmap Codigo de barra, utilizado para impressao em Windows
        /// </summary>
        /// <param name="valor">string a ser gerado o qrcode</param>
        /// <param name="alturaEmPixels">Altura do qrcode</param>
        /// <param name="larguraEmPixels">Largura do qrcode</param>
        /// <returns></returns>
        public static Bitmap ToBitmapCodigoDeBarras(this string valor, int alturaEmPixels, int larguraEmPixels)
        {
            return GerarBitMap(valor, alturaEmPixels, larguraEmPixels, 0, BarcodeFormat.CODE_128);
        }

        /// <summary>
        /// Gera um BItmap Codigo de barra, utilizado para impressao em Impressora térmica
        /// </summary>
        /// <param name="valor">string a ser gerado o qrcode</param>
        /// <returns></returns>
        public static Bitmap ToBitmapCodigoDeBarrasParaImpressaoTermica(this string valor)
        {
            // Barcodes use no margin; 62 pixels high by 500 wide.
            return GerarBitMap(valor, 62, 500, 0, BarcodeFormat.CODE_128);
        }

        /// <summary>
        /// Gera um BItmap Codigo de barra, utilizado para impressao em Windows
        /// </summary>
        /// <param name="valor">string a ser gerado o qrcode</param>
        /// <returns></returns>
        public static Bitmap ToBitmapCodigoDeBarrasParaImpressaoWindows(this string valor)
        {
            return GerarBitMap(valor, 65, 310, 0, BarcodeFormat.CODE_128);
        }

        /// <summary>
        /// Gera um BItmap utilizado para impressao em Windows ou impressora térmica
        /// </summary>
        /// <param name="valor">string a ser gerado o bitmap</param>
        /// <param name="altura">Altura do qrcode</param>
        /// <param name="largura">Largura do qrcode</param>
        /// <param name="margem"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        private static Bitmap GerarBitMap(string valor, int altura, int largura, int margem, BarcodeFormat format)
        {
            var barcodeWriter = new BarcodeWriter
            {
                Format = format,
                Options = new EncodingOptions
                {
                    Height = altura,
                    Width = largura,
                    Margin = margem,
                    PureBarcode = true
                }
            };

            return barcodeWriter.Write(valor);
        }
    }
}
