namespace Belririx.Core.Dominio.Entidades
{
    /// <summary>
    /// Entidade para representar um usuário.
    /// </summary>
    public class Usuario : Entidade
    {
        public virtual string Login { get; set; }
        public virtual string Senha { get; set; }
    }
}
