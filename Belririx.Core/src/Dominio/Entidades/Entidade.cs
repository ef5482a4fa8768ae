using System;
using System.Xml.Serialization;

namespace Belririx.Core.Dominio.Entidades
{
    /// <summary>
    /// Entidade base para uma entidade que possua um número Id como identificador
    /// </summary>
    [Serializable]
    public class Entidade : IEntidade<long>
    {
        /// <summary>
        /// Representa o Id da entidade.
        /// </summary>
        [XmlIgnore]
        public virtual long Id { get; protected set; }

        /// <summary>
        /// Implementa o comparador de igualdade da classe.
        /// </summary>
        /// <param name="obj">Objeto para comparação.</param>
        /// <returns>Retorna true caso os objetos sejam iguais, caso contrário false.</returns>
        public override bool Equals(object obj)
        {
            // A null or non-Entidade object becomes null here and is handled in the next steps.
            var compareTo = obj as Entidade;

            // The casts to object force a reference comparison, since the overloaded == would call
            // Equals again.
            if ((object)this == (object)compareTo)
            {
                return true;
            }

            // The cast to Entidade selects the overloaded ==, which goes through Object.Equals and
            // is null-safe.
            if (compareTo == (Entidade)null)
            {
                return false;
            }

            // Two transient entities are equal only when they are the same reference; Id 0 never
            // counts as a match.
            if (HasSameNonDefaultIdAs(compareTo))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recupera o calculo de hashCode para a entidade.
        /// </summary>
        /// <returns>Um número que corresponde ao hashcode da entidade.</returns>
        public override int GetHashCode()
        {
            // Once computed, the hash never changes, even if the Id is assigned later. This keeps
            // a transient entity findable in a hash set after it is saved.
            if (cachedHashcode.HasValue)
            {
                return cachedHashcode.Value;
            }

            if (IsTransient())
            {
                // A transient entity uses the reference hash, consistent with Equals treating it
                // by reference.
                cachedHashcode = base.GetHashCode();
            }
            else
            {
                unchecked
                {
                    // Mixing in the type keeps entities of different types that share an Id apart;
                    // Equals itself does not compare types.
                    var hashCode = this.GetType().GetHashCode();
                    cachedHashcode = hashCode * HashMultiplier ^ Id.GetHashCode();
                }
            }

            // Tecnicamente, um número de hash pode ser 0, mas, caso contrário, esse código irá
            // prosseguir e calcular o hash a cada momento como um calculo inútil.
            return cachedHashcode.Value;
        }

        /// <summary>
        /// Verifica se a entidade é transiente, ou seja, não foi salva no banco.
        /// </summary>
        /// <returns>Retorna se a entidade é transiente.</returns>
        public virtual bool IsTransient()
        {
            // Id 0 (default(long)) means not yet persisted.
            return Id.Equals(default(long));
        }

        private int? cachedHashcode;
        private const int HashMultiplier = 31;

        private bool HasSameNonDefaultIdAs(IEntidade<long> compareTo)
        {
            return !IsTransient() && !compareTo.IsTransient() && Id.Equals(compareTo.Id);
        }

        /// <summary>
        /// Comparador de igualdade para a classe.
        /// </summary>
        /// <param name="left">Entidade esquerda da comparação.</param>
        /// <param name="right">Entidade direita da comparação.</param>
        /// <returns>Retorna true caso sejam iguais, ou false caso contrário.</returns>
        public static bool operator ==(Entidade left, Entidade right)
        {
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Comparador de desigualdade para a classe.
        /// </summary>
        /// <param name="left">Entidade esquerda da comparação.</param>
        /// <param name="right">Entidade direita da comparação.</param>
        /// <returns>Retorna false caso sejam iguais, ou true caso contrário.</returns>
        public static bool operator !=(Entidade left, Entidade right)
        {
            return !Object.Equals(left, right);
        }
    }
}
