/*
 * Three stock-holding indicators numbered 0 to 2; the default is
 * PropriedadeDoInformanteEmSeuPoder.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public enum IndicadorEstoqueEnum
    {
        PropriedadeDoInformanteEmSeuPoder = 0,
        PropriedadeDoInformateEmPosseDeTerceiros = 1,
        PropriedadeDeTerceirosEmPosseDoInformante = 2

    }
}
