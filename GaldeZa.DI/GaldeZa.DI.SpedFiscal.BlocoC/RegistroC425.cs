/*
 * Builds one C425 item line whose six fields are filled from outside through SetFields and written
 * in the order AddFields registers them. It reads no data source of its own. Both Append overloads
 * ignore their extra arguments and write a single line from whatever values the fields hold at
 * that moment, so the caller must call SetFields before each Append.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC425 : Registro, IRegistroFilho
    {
        /// <summary>
        /// Fields are public, so a caller can also set values one by one, but the line layout still
        /// follows the registration order in AddFields.
        /// </summary>
        public readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        public readonly Numerico _qtde = new Numerico("QTD", 18, true, false, 3);
        public readonly Alpha _unidade = new Alpha("UNID", 6);
        public readonly Numerico _valorItem = new Numerico("VL_ITEM", 18, false, false, 2);
        public readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        public readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);

        public RegistroC425() :
            base("C425")
        {
            AddFields();
        }

        /// <summary>
        /// Moving a call here changes the column order of the written line.
        /// </summary>
        private void AddFields()
        {
            AddField(_codItem);
            AddField(_qtde);
            AddField(_unidade);
            AddField(_valorItem);
            AddField(_valorPis);
            AddField(_valorCofins);
        }

        /// <summary>
        /// Values persist between calls, so a second Append without a new SetFields repeats the
        /// previous line.
        /// </summary>
        public void SetFields(string itemcode, string unidade, decimal quantidade, decimal valoritem, decimal valorpis, decimal valorcofins)
        {
            _codItem.Value = itemcode;
            _unidade.Value = unidade;
            _qtde.Value = quantidade;
            _valorItem.Value = valoritem;
            _valorPis.Value = valorpis;
            _valorCofins.Value = valorcofins;
        }



        /// <summary>
        /// The registros sequence is never read; only the current field values are written.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros) => AppendLine(stringBuilder);

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }
    }
}
