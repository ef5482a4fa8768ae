namespace Belririx.Core.Dominio.Entidades
{
    /// <summary>
    /// Entidade para entidades que tenha uma string como identificador único
    /// </summary>
    public class EntidadeString : IEntidade<string>
    {
        /// <summary>
        /// Recupera o Id da entidade.
        /// </summary>
        public virtual string Id { get; protected set; }

        /// <summary>
        /// Retorna o calculo de hashcode para a entidade.
        /// </summary>
        /// <returns>Retorna o hashcode da entidade.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = this.GetType().GetHashCode();
                return hashCode * HashMultiplier ^ (Id == null ? 0 : Id.GetHashCode());
            }
        }

        /// <summary>
        /// Verifica a igualdade de duas entidades.
        /// </summary>
        /// <param name="obj">Objeto para comparação.</param>
        /// <returns>Returna true caso sejam iguais, ou false caso contrário.</returns>
        public override bool Equals(object obj)
        {
            var compareTo = obj as EntidadeString;

            // The cast picks the reference comparison, since no == is overloaded for this type.
            if (compareTo == (EntidadeString)null)
            {
                return false;
            }

            // A transient entity is equal only to itself, through the reference check
            // first.
            if (ReferenceEquals(this, compareTo))
            {
                return true;
            }

            return HasSameNonDefaultIdAs(compareTo);
        }

        /// <summary>
        /// Verifica se a entidade é transiente.
        /// </summary>
        /// <returns>Retorna true caso seja transiente, ou false caso contrário.</returns>
        public virtual bool IsTransient()
        {
            return Id == null;
        }

        private const int HashMultiplier = 31;
        private bool HasSameNonDefaultIdAs(IEntidade<string> compareTo)
        {
            return !IsTransient() && !compareTo.IsTransient() && Id.Equals(compareTo.Id);
        }
    }


}
