/*
 * Query input that wraps the key string in ChaveNFCe once and pairs it with the target
 * environment; private setters keep both fixed after construction.
 */
using System;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.ObjetosDeValor;

namespace NotaConsumidor.ConsultaNota.ObjetosDeValor
{
    public class DadosConsultaNota
    {
        public DadosConsultaNota(String chave, TipoAmbiente tipoAmbiente)
        {
            ChaveNFCe = new ChaveNFCe(chave);
            TipoAmbiente = tipoAmbiente;
        }
        public ChaveNFCe ChaveNFCe { get; private set; }
        public TipoAmbiente TipoAmbiente { get; private set; }
    }
}
