using Belririx.Core.Erro;

namespace Belririx.Core.Exceptions.BelririxCommons
{
    using System;

    public class SerializacaoException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Kept apart from the error so handlers can read the failing type name without parsing the
        /// message.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Cria uma exceção do tipo SerializacaoException.
        /// </summary>
        /// <param name="innerException">Exceção que serviu de base para esta</param>
        /// <param name="typeName">Tipo que gerou o erro na Serializacao. Ex: Tipo do objeto ou o nome da chave da propriedade ex: NFe.EncryptionKey</param>
        public SerializacaoException(Exception innerException, string typeName)
            : base(ErroBelririxCommonsFactory.ErroNaSerializacao(innerException, typeName))
        {
            // Set after base construction, so it stays null if error validation throws.
            this.TypeName = typeName;
        }
    }
}
