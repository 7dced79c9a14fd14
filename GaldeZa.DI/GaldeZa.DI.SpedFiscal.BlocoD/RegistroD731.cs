/*
 * Writes one D731 line with the sum of ValorFcpIcms over the movements a parent register hands in,
 * such as one D730 group.
 */
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD731 : Registro, IRegistroMovimentoFilho
    {
        readonly IFiscalStore _fiscalStore;
        public RegistroD731(IFiscalStore fiscalStore)
            : base("D731")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }



        #region Ctor

        private readonly Numerico _valorFcpIcms = new Numerico("VL_FCP_OP", 18);
        #endregion


        /// <summary>
        /// This overload writes nothing; output comes only from the list overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }


        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // An empty list still writes a line, with a zero total.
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

        private static readonly string[] ModelosRegistroD731 = { "62" };
    }
}
