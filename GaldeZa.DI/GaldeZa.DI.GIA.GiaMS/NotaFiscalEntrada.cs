/*
 * Writes one record-21 line for each distinct group of the movements returned by SomenteCredito on
 * ParametroGiaMs.Movimentos. Movements are grouped on six values, and each group's ValorContabil
 * amounts are summed into the line's total. The eight field objects are reused and overwritten for
 * every group before AppendLine writes them.
 */
using System.Linq;
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class NotaFiscalEntrada : RegistroGiaMs
    {
        private readonly AlphaGiaMs _nfeNumeroNota = new AlphaGiaMs("Gia_NfeNumeroNota", 8);
        private readonly AlphaGiaMs _nfeSerieNota = new AlphaGiaMs("Gia_NfeSerieNota", 3);
        private readonly NumericoGiaMs _nfeSequenciaNota = new NumericoGiaMs("Gia_NfeSequenciaNota", 4, true, true, 0);
        private readonly NumericoDataGiaMs _nfeDataNota = new NumericoDataGiaMs("Gia_NfeDataNota");
        private readonly AlphaGiaMs _nfeUfNota = new AlphaGiaMs("Gia_NfeUfNota", 2);
        private readonly AlphaGiaMs _nfeInscEstRemetente = new AlphaGiaMs("Gia_NfeInscEstRemetente", 9);
        private readonly AlphaGiaMs _nfeCnpj = new AlphaGiaMs("Gia_NfeCnpj", 14);
        private readonly NumericoGiaMs _nfeValorTotalNota = new NumericoGiaMs("Gia_NfeValorTotalNota", 13);
        public NotaFiscalEntrada() : base("21")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_nfeNumeroNota);
            AddField(_nfeSerieNota);
            AddField(_nfeSequenciaNota);
            AddField(_nfeDataNota);
            AddField(_nfeUfNota);
            AddField(_nfeInscEstRemetente);
            AddField(_nfeCnpj);
            AddField(_nfeValorTotalNota);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentosGiaMs = ParametroGiaMs.Movimentos.SomenteCredito();
            // The anonymous-type key compares all six properties, so movements that differ in any
            // one of them, even only in the date, land on separate lines. With no movements the
            // loop writes nothing.
            var movimentosAgrupados = movimentosGiaMs.GroupBy(c => new { c.Serial, c.SeriesStr, c.DocDoc, c.Estado, c.InscrEstadual, c.Cnpj });
            foreach (var item in movimentosAgrupados)
            {
                _nfeNumeroNota.Value = item.Key.Serial;
                _nfeSerieNota.Value = item.Key.SeriesStr;
                _nfeSequenciaNota.Value = 0;
                _nfeDataNota.Value = item.Key.DocDoc;
                _nfeUfNota.Value = item.Key.Estado;
                _nfeInscEstRemetente.Value = item.Key.InscrEstadual;
                _nfeCnpj.Value = item.Key.Cnpj;
                // For example, two movements with the same key and ValorContabil 100.00 and 50.25
                // produce one line with a total of 150.25.
                _nfeValorTotalNota.Value = item.Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
            }
        }
    }
}
