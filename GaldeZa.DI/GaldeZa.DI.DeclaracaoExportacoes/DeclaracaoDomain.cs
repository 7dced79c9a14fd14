/*
 * Numeric codes for export declaration type, transport document kind and export nature. The
 * declaration and nature enums start at 0, so their first member is the default value.
 */
using GaldeZa.DI.DeclaracaoExportacoes.Dominio.Entidades;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public enum DeclaracaoExportacaoTipoEnum
    {
        DeclaracaoExportacao = 0,
        DeclaracaoSimplificadaExportacao = 1,
        DeclaracaoUnicaExportacao = 2
    }



    /// <summary>
    /// Codes skip 5, 15, 21 to 90 and 94 to 98, so an int cast to this enum may match no member.
    /// Check with Enum.IsDefined before relying on it.
    /// </summary>
    public enum TipoConhecimentoEnum
    {
        AWB = 1,
        MAWB = 2,
        HAWB = 3,
        COMAT = 4,
        REXPRESSAS = 6,
        ETIQREXPRESSAS = 7,
        HREXPRESSAS = 8,
        AV7 = 9,
        BL = 10,
        MBL = 11,
        HBL = 12,
        CRT = 13,
        DSIC = 14,
        COMATBL = 16,
        RWB = 17,
        HRWB = 18,
        TIFDTA = 19,
        CP2 = 20,
        NAOIATA = 91,
        MNAOIATA = 92,
        HNAOIATA = 93,
        OUTROS = 99
    }

    public enum NaturezaEnum
    {
        ExportacaoDireta = 0,
        ExportacaoIndireta = 1
    }


}
