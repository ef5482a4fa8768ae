/*
 * Splits trimmed text into two trimmed parts at a character count. When the cut falls inside a
 * word, it moves back to the last space before it.
 */
using System;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoStrings
{
    public class ManipuladorString
    {
        public static string[] Separar(string texto, int delimitador)
        {
            if (delimitador == 0)
                throw new Exception("Delimitador deve ser maior que zero.");

            texto = texto.Trim();

            if (texto.Length <= delimitador)
                return new[] { texto, string.Empty };

            string parte1 = texto.Substring(0, delimitador);
            string parte2 = texto.Substring(delimitador);

            // Example: "abc def ghi" with 5 first gives "abc d" and "ef ghi". The cut lies inside
            // a word, so it moves to the space at index 3, giving "abc" and "def ghi". A first
            // part with no space at all is cut mid-word.
            if (!parte1.EndsWith(" ") && !parte2.StartsWith(" ") && parte1.IndexOf(" ") != -1)
            {
                int segundaParteNovoInicio = parte1.LastIndexOf(" ");
                parte1 = texto.Substring(0, segundaParteNovoInicio);
                parte2 = texto.Substring(segundaParteNovoInicio);
            }

            return new[] { parte1.Trim(), parte2.Trim() };
        }
    }
}
