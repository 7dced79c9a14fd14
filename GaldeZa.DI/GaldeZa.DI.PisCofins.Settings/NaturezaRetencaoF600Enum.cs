namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Indicador de natureza da retenção na fonte (registro F600, IND_NAT_RET).</summary>
    public enum NaturezaRetencaoF600Enum
    {
        RetencaoOrgaosAutarquiasFundacoesFederais = 1,
        RetencaoOutrasEntidadesAdministracaoPublicaFederal = 2,
        RetencaoPessoasJuridicasDireitoPrivado = 3,
        RecolhimentoSociedadeCooperativa = 4,
        RetencaoFabricanteMaquinasVeiculos = 5,
        OutrasRetencoes = 99
    }
}
