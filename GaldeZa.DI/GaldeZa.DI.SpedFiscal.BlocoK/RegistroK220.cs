/*
 * Writes K220 lines for the period's other movements. Movements that share a date, origin item and
 * destination item are merged into one line whose quantities are the sums of the merged entries.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK220: Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoData _dtMov = new NumericoData("DT_MOV", true);
        private readonly Alpha _codItemOri = new Alpha("COD_ITEM_ORI", 60, false);
        private readonly Alpha _codItemDest = new Alpha("COD_ITEM_DEST", 60, false);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _qtdOri = new GaldeZa.DI.Sped.Campos.Numerico("QTD_ORI", 18, true, false, 3);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _qtdDest = new GaldeZa.DI.Sped.Campos.Numerico("QTD_DEST", 18, true, false, 3);

        public RegistroK220(IFiscalStore fiscalStore) : base("K220")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dtMov);
            AddField(_codItemOri);
            AddField(_codItemDest);
            AddField(_qtdOri);
            AddField(_qtdDest);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // GroupBy on an anonymous key compares the date and both item codes by value and
            // yields groups in order of first appearance; an empty list writes nothing.
            foreach(var blocoK in _fiscalStore.BlocoKPeriodo.OutrasMovimentacoes.GroupBy(g => new {g.DataMovimentacao, g.CodigoItemDestino, g.CodigoItemOrigem}))
            {
                _dtMov.Value = blocoK.Key.DataMovimentacao;
                _codItemOri.Value = blocoK.Key.CodigoItemOrigem;
                _codItemDest.Value = blocoK.Key.CodigoItemDestino;
                // Example: two movements on the same day from item A to item B, with 2 and 3
                // moved, give one line with QTD_ORI 5; QTD_DEST sums the destination quantities
                // the same way.
                _qtdOri.Value = blocoK.Sum(x => x.QuantidadeMovimentada);
                _qtdDest.Value = blocoK.Sum(x => x.QtdMovimentadaItemDestino);
                AppendLine(stringBuilder);
            }
        }
    }
}
