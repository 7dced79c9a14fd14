/*
 * Three production codes numbered 1 to 3; the default 0 matches none of them.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1390
{
    public enum CodProducaoEnum
    {
        AlcoolEtilicoHidratadoCarburante = 1,
        AlcoolEtilicoAnidroCarburante = 2,
        Acucar = 3
    }
}
