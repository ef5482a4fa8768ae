/*
 * Load states a manifest can have: valid, incomplete or not loaded.
 */
namespace PrintService.Impressao.ObjetosDeValor
{
    public enum StatusManifesto
    {
        Valido,
        Incompleto,
        NaoCarregado
    }
}
