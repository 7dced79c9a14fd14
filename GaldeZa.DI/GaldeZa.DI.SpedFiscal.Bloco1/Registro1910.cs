/*
 * Child record 1910: each time its parent calls it, it writes one line with the store's DataInicio
 * and DataFinal, ignoring the rows passed in.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1910 : Registro, IRegistroFilho
    {
        #region Propriedades

        private readonly IFiscalStore _fiscalStore;

        private readonly NumericoData _datainicial = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);

        #endregion

        public Registro1910(IFiscalStore fiscalStore) : base("1910")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_datainicial);
            AddField(_dataFinal);

        }

        /// <summary>
        /// This override is empty; output comes only through the child overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Under Registro1900 this yields one 1910 line for each 1900 line written, all carrying
        /// the same period dates.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            _datainicial.Value = _fiscalStore.DataInicio;
            _dataFinal.Value = _fiscalStore.DataFinal;

            AppendLine(stringBuilder);
        }
    }
}
