/*
 * Writes records of type "33", one for each destination code from 1 to 4 that has quantity in a
 * group of invoice items. Each record gives the input's total quantity, its quantity for that
 * destination, and optional TEC and TIPI justifications with rates. The public Append checks the
 * four QtdDest sums of the group and calls AppendRegistroPorCodDestino for each positive one, so
 * one call writes between zero and four records. The field objects are shared instance state, and
 * every record rewrites all of them. The params-based Append override throws, leaving the typed
 * overload as the only entry point.
 */
using System;
using System.Linq;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro33 : RegistroDCI
    {
        private readonly AlphaDCI FILLER01 = new AlphaDCI("FILLER01", 3);
        private readonly AlphaDCI CD_INT_INSUMO = new AlphaDCI("CD_INT_INSUMO", 15);
        private readonly NumericoDCI QT_TOT_INS_EST = new NumericoDCI("QT_TOT_INS_EST", 14, true, true, 5);
        private readonly AlphaDCI CD_LOCAL_DESTINO = new AlphaDCI("CD_LOCAL_DESTINO", 1);
        private readonly AlphaDCI TX_JUSTI_II_DIF_TEC = new AlphaDCI("TX_JUSTI_II_DIF_TEC", 253);
        private readonly NumericoDCI PC_ALIQ_II_DIF_TEC = new NumericoDCI("PC_ALIQ_II_DIF_TEC", 5, true, true, 2);
        private readonly AlphaDCI TX_JUSTI_IPI_DIF_TIPI = new AlphaDCI("TX_JUSTI_IPI_DIF_TIPI", 253);
        private readonly NumericoDCI PC_ALIQ_IPI_DIF_TIPI = new NumericoDCI("PC_ALIQ_IPI_DIF_TIPI", 5, true, true, 2);
        private readonly NumericoDCI QT_INSUMO_LOC_DEST = new NumericoDCI("QT_INSUMO_LOC_DEST", 14, true, true, 5);

        public Registro33() : base("33")
        {
            NotIncludeLineDelimiter = true;

            AddFields();
        }

        private void AddFields()
        {
            AddField(FILLER01);
            AddField(CD_INT_INSUMO);
            AddField(QT_TOT_INS_EST);
            AddField(CD_LOCAL_DESTINO);
            AddField(TX_JUSTI_II_DIF_TEC);
            AddField(PC_ALIQ_II_DIF_TEC);
            AddField(TX_JUSTI_IPI_DIF_TIPI);
            AddField(PC_ALIQ_IPI_DIF_TIPI);
            AddField(QT_INSUMO_LOC_DEST);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) // Not need
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Destinations are tested in the fixed order 1, 2, 3, 4. For example, a group whose
        /// QtdDest1 sum is 0 but whose QtdDest3 sum is 5 yields one record, for destination 3. A
        /// sum of zero or less writes nothing for that destination.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, DCIInvoiceItem insumo, System.Linq.IGrouping<object, DCIInvoiceItem> itensAgrupados)
        {
            if (itensAgrupados.Sum(c => c.QtdDest1) > 0)
                AppendRegistroPorCodDestino(stringBuilder, insumo, itensAgrupados, 1);
            if ((itensAgrupados.Sum(c => c.QtdDest2)) > 0)
                AppendRegistroPorCodDestino(stringBuilder, insumo, itensAgrupados, 2);
            if ((itensAgrupados.Sum(c => c.QtdDest3)) > 0)
                AppendRegistroPorCodDestino(stringBuilder, insumo, itensAgrupados, 3);
            if ((itensAgrupados.Sum(c => c.QtdDest4)) > 0)
                AppendRegistroPorCodDestino(stringBuilder, insumo, itensAgrupados, 4);
        }

        private void AppendRegistroPorCodDestino(IStringBuilder stringBuilder, DCIInvoiceItem insumo, System.Linq.IGrouping<object, DCIInvoiceItem> itensAgrupados, int codDestino)
        {
            FILLER01.Value = "000";
            CD_INT_INSUMO.Value = insumo.CodigoProduto.Length > 15 ? insumo.CodigoProduto.Substring(0, 15) : insumo.CodigoProduto;
            // The total multiplies this item's QuantidadeEstatistica by QuantidadeComercial summed
            // over the whole group, whatever the destination. For example, factor 2 with
            // commercial quantities 3 and 4 gives 14. The value is the same on every record
            // written by one call.
            QT_TOT_INS_EST.Value = insumo.QuantidadeEstatistica * itensAgrupados.Sum(c => c.QuantidadeComercial);
            CD_LOCAL_DESTINO.Value = codDestino;
            // When DiferenteTEC is false, the justification becomes empty and the rate 0. The TIPI
            // pair below follows the same rule with DiferenteTIPI.
            TX_JUSTI_II_DIF_TEC.Value = insumo.DiferenteTEC ? insumo.FundamentacaoTEC : string.Empty;
            PC_ALIQ_II_DIF_TEC.Value = insumo.DiferenteTEC ? insumo.AliquotaII : 0;
            TX_JUSTI_IPI_DIF_TIPI.Value = insumo.DiferenteTIPI ? insumo.FundamentacaoTIPI : string.Empty;
            PC_ALIQ_IPI_DIF_TIPI.Value = insumo.DiferenteTIPI ? insumo.AliquotaIPI : 0;
            // Only items whose CodDestino equals the current code are counted. For example, factor
            // 2 with items (destination 1, qty 3) and (destination 2, qty 4) gives 6 for
            // destination 1 and 8 for destination 2.
            QT_INSUMO_LOC_DEST.Value = insumo.QuantidadeEstatistica * itensAgrupados.Where(c => c.CodDestino == codDestino).ToList().Sum(c => c.QuantidadeComercial);

            AppendLine(stringBuilder);
        }
    }
}
