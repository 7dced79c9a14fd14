/*
 * Declares the D420 record: the Registro base is built with code "D420", and there are field
 * objects for COD_MUN_ORIG, VL_SERV, VL_BC_ICMS and VL_ICMS. As an IRegistroMovimentoPai it
 * exposes a RegistroFilhos list that the caller assigns.
 */
using System.Collections.Generic;
using GaldeZa.Dominio;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD420 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// The municipality code is seven digits wide. The three value fields share width 18 and
        /// the same numeric settings.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN_ORIG", 7, true);
        private readonly Numerico _valorServico = new Numerico("VL_SERV", 18, false, false, 2);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _icms = new Numerico("VL_ICMS", 18, false, false, 2);

        public RegistroD420()
            : base("D420")
        {
           
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
