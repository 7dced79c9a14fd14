/*
 * DIAP origin and destination codes, one per named municipality, with gaps in the numbering and
 * 699 for none. The values are explicit, so only the listed numbers map to members.
 */
namespace GaldeZa.DI.DIAP.Settings
{
    public enum DiapOrigemDestinoEnum
    {
        Amapa = 601,
        Calcoene = 603,
        Macapa = 605,
        Mazagao = 607,
        Oiapoque = 609,
        VitoriaDoJari = 610,
        FerreiraGomes = 611,
        LaranjalDoJari = 613,
        Santana = 615,
        Tartarugalzinho = 617,
        Amapari = 663,
        SerraDoNavio = 665,
        CutiasDoAraguary = 667,
        ItaubalDoPiririm = 669,
        PortoGrande = 671,
        Pracuuba = 673,
        Nenhum = 699
    }
}
