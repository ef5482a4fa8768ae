/*
 * Holds a print job as an ordered list of InformacaoImpressaoDLL entries under the Identificacao
 * inherited from EntidadeImpressao. Both constructors start with an empty list, so Adicionar can
 * append without a null check unless LinhasConteudo is later replaced through its public setter.
 */
using System;
using System.Collections.Generic;

namespace PrintService.Dominio.Entidades.DLL
{
    [Serializable]
    public class DocumentoImpressaoDLL : EntidadeImpressao
    {
        public const string IdentificadorRabbit = "documento_impressao_dll";

        public List<InformacaoImpressaoDLL> LinhasConteudo { get; set; }

        public DocumentoImpressaoDLL()
        {
            LinhasConteudo = new List<InformacaoImpressaoDLL>();
        }

        public DocumentoImpressaoDLL(string identificacaoDocumento)
        {
            Identificacao = identificacaoDocumento;
            LinhasConteudo = new List<InformacaoImpressaoDLL>();
        }

        public void Adicionar(InformacaoImpressaoDLL informacao)
        {
            LinhasConteudo.Add(informacao);
        }

        public override string ToString()
        {
            return "Identificação: " + Identificacao;
        }
    }
}
