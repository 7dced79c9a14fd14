using System;

namespace GaldeZa.DI.DIMP.Dominio
{
    public static class ExtensoesDIMPExcrituração
    {
        /// <summary>
        /// True only when the version code is absent from VersaoAnteriorRegistro0002 and
        /// CodigoFinalidade equals 9.
        /// </summary>
        public static bool EhServicoWhiteLabelEVersaoMaiorQue9(this DIMPEscrituracao escrituracao)
        {
            //O campo SERVIÇO passou a se chamar FINALIDADE.
            return ConstantesDIMP.VersaoAnteriorRegistro0002.Contains(escrituracao.CodigoVersao) == false && escrituracao.CodigoFinalidade == 9;  
        }
    }
}
