/*
 * Operations an InformacaoImpressaoDLL step can request. Serializable, so steps carrying it can be
 * serialized.
 */
using System;

namespace PrintService.Dominio.Entidades.DLL
{
    [Serializable]
    public enum Acao
    {
        EscreverTexto,
        CortarPapel,
        AvancarLinha,
        ImprimirQrcode,
        ImprimirCodigoDeBarras,
        Centralizar,
        RemoverCentralizacao,
        ImprimirImagem
    }
}
