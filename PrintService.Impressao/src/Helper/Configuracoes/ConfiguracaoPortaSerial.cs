/*
 * Parses the settings string once, in the constructor, into read-only properties. ToString writes
 * them back as text.
 */
using System;

namespace PrintService.Impressao.Helper.Configuracoes
{
    /// <summary>
    /// Serial settings carried in one string, "porta,velocidade,paridade,bitsParada,bitsDados", e.g.
    /// "COM4,9600,0,1,8"; parts left out keep the values of that example.
    /// </summary>
    public class ConfiguracaoPortaSerial
    {
        public string FormatoConteudoConfiguracao
        {
            get { return "porta,velocidade,paridade,bitsParada,bitsDados"; }
        }

        public string Porta { get; private set; }
        public int baudRate { get; private set; }
        public byte party { get; private set; }
        public byte stopBits { get; private set; }
        public byte bytesSize { get; private set; }

        public ConfiguracaoPortaSerial(string configuracao)
        {
            // A null string becomes empty and gives one empty part, so Porta is empty and the rest
            // take their defaults. Example: "COM3,19200" gives COM3, 19200, 0, 1, 8.
            var partes = (configuracao ?? string.Empty).Split(',');

            Porta = partes[0].Trim();
            // Parts go through int.Parse and byte.Parse, so an empty part, as in "COM3,,1",
            // throws. So does non-numeric text, or 300 for a byte.
            baudRate = partes.Length > 1 ? int.Parse(partes[1]) : 9600;
            party = partes.Length > 2 ? byte.Parse(partes[2]) : (byte)0;
            stopBits = partes.Length > 3 ? byte.Parse(partes[3]) : (byte)1;
            bytesSize = partes.Length > 4 ? byte.Parse(partes[4]) : (byte)8;
        }

        public override string ToString()
        {
            return String.Format("Porta: {0}, velocidade: {1}, paridade: {2}, bits de parada: {3}, bits de dados: {4}", Porta, baudRate, party, stopBits, bytesSize);
        }
    }
}
