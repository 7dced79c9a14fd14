namespace GaldeZa.DI.DES_BH.Enuns
{
    /// <summary>
    /// 0 is Cancelada, so a field never assigned reads as cancelled. Two member names contain
    /// accented letters.
    /// </summary>
    public enum TipoNegocioEnum
    {
        Cancelada = 0, //Cancelada
        ExclusivamentePrestacaodeServicos = 1, //Exclusivamente prestação de serviços
        PrestacaodeServicosDeducao = 2, //Prestação de serviços + dedução
        PrestacaodeServiçosReembolsoRepasse = 3, //Prestação de Serviços + reembolso ou repasse de despesaa
        ExclusivamenteReembolsoRepasse = 4, //Exclusivamente reembolso ou repasse de despesa
        VendasdeMercadoriasTransporteIntermunicipal = 5, //Venda(s) de mercadoria(s) - transporte intermunicipal
        PrestacaoDeServicosVendadeMercadoriasTransporteIntermunicipal = 6, //Prestação de serviço(s) + Venda(s) de mercadoria(s) - transporte intermunicipal
        DevolucaoSimplesRemessaEntrada = 7, //Devolução - simples remessa - entrada
        NãoIncidencia = 8 //Não incidência
    }
}
