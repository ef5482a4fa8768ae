/*
 * Base class for entities identified by a Guid. An entity counts as transient while its Id still
 * holds the empty Guid.
 */
using System;
using IEntidadeGuid = Belririx.Core.Dominio.Entidades.IEntidade<System.Guid>;

namespace Belririx.Core._4._0.Dominio
{
    [Serializable]
    public abstract class EntidadeGuid : IEntidadeGuid
    {
        /// <summary>
        /// Obtém o identificador único da entidade
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual Guid Id { get; protected set; }

        public virtual bool IsTransient()
        {
            // default(Guid) is Guid.Empty, so this returns true until a subclass assigns a real
            // value through the protected setter.
            return Id.Equals(default(Guid));
        }
    }
}
