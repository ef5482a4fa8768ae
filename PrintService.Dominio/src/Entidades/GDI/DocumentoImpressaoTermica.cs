/*
 * Collects the raw byte chunks of a thermal print job in insertion order under an Identificacao.
 * Adicionar appends each chunk unchanged.
 */
using System;
using System.Collections.Generic;

namespace PrintService.Dominio.Entidades.GDI
{
    [Serializable]
    public class DocumentoImpressaoTermica : EntidadeImpressao
    {
        public const string IdentificadorRabbit = "documento_impressao_termica";

        public IList<byte[]> LinhasConteudo { get; private set; }

        public DocumentoImpressaoTermica(string identificacaoDocumento)
        {
            Identificacao = identificacaoDocumento;
            LinhasConteudo = new List<byte[]>();
        }

        public void Adicionar(byte[] conteudo)
        {
            LinhasConteudo.Add(conteudo);
        }

        public override string ToString()
        {
            return $"Identificação: {Identificacao}";
        }
    }
}
