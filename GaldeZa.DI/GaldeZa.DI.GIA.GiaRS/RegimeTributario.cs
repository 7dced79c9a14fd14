/*
 * Same names and values as the PR regime enum, but a separate type, so converting between the two
 * needs a cast.
 */
using GaldeZa.DI.Helpers.Enum;

namespace GaldeZa.DI.GIA.GiaRS
{
    public enum TipoRegimeTributarioEnumRs
    {
        [EnumDescription(0)]
        Outros = 0,
        [EnumDescription(1)]
        MicroempresaseEmpresasdePequenoPorte = 1,
    }
}
