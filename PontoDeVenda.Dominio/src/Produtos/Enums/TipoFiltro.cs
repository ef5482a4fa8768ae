namespace PontoDeVenda.Dominio.Produtos.Enums
{
    public enum TipoFiltro
    {
        Todos = 0,
        CodigoDeBarras = 1,
        CodigoDoProduto = 2,
        Referencia = 3,
        Descricao = 4
    }
}
