/*
 * Service responsibility codes run from 1 to 7 with no zero member, so an unset field holds 0,
 * which names no value.
 */
namespace GaldeZa.DI.DES_BH.Enuns
{
    public enum StEspResponsabilidaddeEnum
    {
        ExclusivamentePrestacaoDeServicos = 1,

        PrestacaoDeServicosDeducao = 2,

        ConstrucaoCivil = 3,

        AgenciamentoDeTurismoAdministracaodeFundos = 4,

        PropagandaPublicidadeIntermediacao = 5,

        PropagandaPublicidadeIntermediacaoIsento = 6,

        NaoIncidenciaReembolsoRepasse = 7
    }
}
