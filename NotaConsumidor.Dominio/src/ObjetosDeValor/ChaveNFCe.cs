/*
 * Represents a 44-digit NFC-e access key, either parsed from a string or built from its fields.
 * Parsing checks the length, then slices fixed-width numeric fields out of the key. Building
 * zero-pads the fields into 43 digits, computes a modulo-11 check digit and appends it, drawing a
 * random eight-digit code when none is given.
 */
using System;
using System.Security.Cryptography;
using Belririx.Core._4._0.Extensions;
using Belririx.Core.Dominio.Servicos.Criptografia;

namespace NotaConsumidor.Dominio.ObjetosDeValor
{
    internal class ChaveInvalidaException : Exception
    {
        public ChaveInvalidaException(string chave) : base(string.Format("A chave '{0}' é inválida.", chave))
        {
        }
    }

    public class ChaveNFCe
    {
        public ChaveNFCe(string chaveNFCe)
        {
            // Only the length is checked here. Non-numeric fields are rejected later by the field
            // readers, and the stored check digit is read rather than recalculated.
            if (!chaveNFCe.HasValue() || chaveNFCe.Length != 44)
            {
                throw new ChaveInvalidaException(chaveNFCe);
            }

            Chave = chaveNFCe;
            CalculaValoresDaChave();
        }

        public ChaveNFCe(int codigoUf, DateTime dhEmissao, long cnpjEmissor, int modelo, int serie, int numero, int tipoEmissao)
        {
            var codigoAleatorio = GerarCodigoAleatorio();

            CalcularChave(codigoUf, dhEmissao, cnpjEmissor, modelo, serie, numero, tipoEmissao, codigoAleatorio);
        }

        private static int GerarCodigoAleatorio()
        {
            var bytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            // The remainder lies in 0..99999998, so it always fits the eight-digit field; for
            // example, a raw value of 100000000 yields 1.
            return (int)(BitConverter.ToUInt32(bytes, 0) % 99999999u);
        }

        public ChaveNFCe(int codigoUf, DateTime dhEmissao, long cnpjEmissor, int modelo, int serie, int numero, int tipoEmissao, int codigoNumerico)
        {
            CalcularChave(codigoUf, dhEmissao, cnpjEmissor, modelo, serie, numero, tipoEmissao, codigoNumerico);
        }

        private void CalcularChave(int codigoUf, DateTime dhEmissao, long cnpjEmissor, int modelo, int serie, int numero, int tipoEmissao, int codigoNumerico)
        {
            var calculadorDigitoVerificador = new CalculadorDigitoVerificador();
            CodigoUF = codigoUf;
            // Only the two-digit year and the month enter the key; for example, month 3 parses to
            // 3 and is padded back to 03 by D2.
            AnoEmissao = int.Parse(dhEmissao.ToString("yy"));
            MesEmissao = int.Parse(dhEmissao.ToString("MM"));
            CnpjEmissor = cnpjEmissor;
            Modelo = modelo;
            Serie = serie;
            Numero = numero;
            TipoEmissao = tipoEmissao;
            CodigoNumerico = codigoNumerico;
            // The format widths sum to 43 digits. D specifiers only pad with zeros, so each value
            // must fit its width for the key to keep its layout.
            DigitoVerificador = calculadorDigitoVerificador.CalculaDigitoModulo11(string.Format("{0:D2}{1:D2}{2:D2}{3:D14}{4:D2}{5:D3}{6:D9}{7:D1}{8:D8}",
                CodigoUF, AnoEmissao, MesEmissao, CnpjEmissor, Modelo, Serie, Numero, TipoEmissao, CodigoNumerico));

            // Appending the check digit as the 44th character gives the same layout that
            // CalculaValoresDaChave reads back.
            Chave = string.Format("{0:D2}{1:D2}{2:D2}{3:D14}{4:D2}{5:D3}{6:D9}{7:D1}{8:D8}{9:D1}",
                CodigoUF, AnoEmissao, MesEmissao, CnpjEmissor, Modelo, Serie, Numero, TipoEmissao, CodigoNumerico, DigitoVerificador);
        }

        /// <summary>
        /// Offsets and widths mirror the format in CalcularChave: UF at 0, year at 2, month at 4,
        /// CNPJ at 6 for 14 digits, model at 20, series at 22, number at 25, emission type at 34,
        /// code at 35 and check digit at 43.
        /// </summary>
        private void CalculaValoresDaChave()
        {
            CodigoUF = LerCampoIntNaChave(0, 2);
            AnoEmissao = LerCampoIntNaChave(2, 2);
            MesEmissao = LerCampoIntNaChave(4, 2);
            CnpjEmissor = LerCampoLongNaChave(6, 14);
            Modelo = LerCampoIntNaChave(20, 2);
            Serie = LerCampoIntNaChave(22, 3);
            Numero = LerCampoIntNaChave(25, 9);
            TipoEmissao = LerCampoIntNaChave(34, 1);
            CodigoNumerico = LerCampoIntNaChave(35, 8);
            DigitoVerificador = LerCampoIntNaChave(43, 1);
        }

        public int CodigoUF { get; private set; }
        public int AnoEmissao { get; private set; }
        public int MesEmissao { get; private set; }
        public long CnpjEmissor { get; private set; }
        public int Modelo { get; private set; }
        public int Serie { get; private set; }
        public int Numero { get; private set; }
        public int TipoEmissao { get; private set; }
        public int CodigoNumerico { get; private set; }
        public int DigitoVerificador { get; private set; }
        public string Chave { get; private set; }

        /// <summary>
        /// Throws ChaveInvalidaException when the slice does not convert to a number, so a key with
        /// letters in any field fails construction.
        /// </summary>
        private int LerCampoIntNaChave(int indiceInicial, int indiceFinal)
        {
            var campo = Chave.SafeSubstring(indiceInicial, indiceFinal).ToInteger();
            if (!campo.HasValue)
            {
                throw new ChaveInvalidaException(Chave);
            }

            return campo.Value;
        }

        private long LerCampoLongNaChave(int indiceInicial, int indiceFinal)
        {
            var campo = Chave.SafeSubstring(indiceInicial, indiceFinal).ToLong();
            if (!campo.HasValue)
            {
                throw new ChaveInvalidaException(Chave);
            }

            return campo.Value;
        }

        public override string ToString()
        {
            return Chave;
        }
    }
}
