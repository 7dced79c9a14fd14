/*
 * Writes one D761 line with the total ValorFcpIcms of the movements a parent register hands in; an
 * empty list writes a zero total.
 */
using GaldeZa.DI.Sped.Campos;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD761 : Registro, IRegistroMovimentoFilho
    {

        /// <summary>
        /// Unlike D731, this register takes no fiscal store.
        /// </summary>
        public RegistroD761() : base("D761")
        {

            AddFields();
        }

        #region Ctor

        private readonly Numerico _valorFcpIcms = new Numerico("VL_FCP_OP", 18);
        #endregion

        /// <summary>
        /// Throws, so output comes only from the list overload, which a parent calls once per
        /// group.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            decimal valorFCPIcms = movimentos.Sum(c => c.ValorFcpIcms);

            _valorFcpIcms.Value = valorFCPIcms;

            AppendLine(stringBuilder);



        }

        #region Extensibilidade

        private void AddFields()
        {
            AddField(_valorFcpIcms);
        }

        #endregion

        private static readonly string[] ModelosRegistroD761 = { "62" };
    }
}
