/*
 * Writes C112 lines from the fiscal store's MovGnres entries through two entry points. The params
 * overload keeps only entries matching the parent C110's current DocEntry and ObjType. The list
 * overload groups every entry in the store and does not use the movements passed to it. In both,
 * entries that share all eight key fields become one line whose VL_DA is the sum of their values.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Comparidores;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC112 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codModelArrecadacao = new Alpha("COD_DA", 1, isMandatory: true);
        private readonly Alpha _uf = new Alpha("UF", 2, isMandatory: true);
        private readonly Alpha _numDocArrecadacao = new Alpha("NUM_DA", 255, false);
        private readonly Alpha _codAuteBancaria = new Alpha("COD_AUT", 255, false);
        private readonly Numerico _valor = new Numerico("VL_DA", 18, scale: 2);
        private readonly NumericoData _dataVencimento = new NumericoData("DT_VCTO", true);
        private readonly NumericoData _dataPagamento = new NumericoData("DT_PGTO", true);

        public RegistroC112(IFiscalStore fiscalStore) : base("C112")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codModelArrecadacao);
            AddField(_uf);
            AddField(_numDocArrecadacao);
            AddField(_codAuteBancaria);
            AddField(_valor);
            AddField(_dataVencimento);
            AddField(_dataPagamento);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var operacao = chaveRegistroSuperior[0];
            // chaveRegistroSuperior needs at least two items, with the parent RegistroC110 at
            // index 1. Any other type gives null through the as cast, and the filter below then
            // fails when it reads c110.DocEntry.
            var c110 = chaveRegistroSuperior[1] as RegistroC110;

            // The filter reads the parent's current properties, so this call is only correct right
            // after C110 has set DocEntry and ObjType for the line it just wrote.
            var gnres = _fiscalStore.MovGnres.Where(c => c.DocEntry == c110.DocEntry && c.ObjType == c110.ObjType);

            if (gnres == null)
                return;

            // Example: two entries with identical type, UF, number, authentication, due date and
            // payment date, with values 10.00 and 5.50, produce a single line with 15.50.
            var gnreOperacoes = gnres.GroupBy(c => new { c.ObjType, c.DocEntry, c.Tipo, c.UFFavorecida, c.NumeroGNRE, c.NumeroAutenticacao, c.Vencimento, c.DataGNRE });

            foreach (var gnre in gnreOperacoes)
            {
                _codModelArrecadacao.Value = gnre.Key.Tipo;
                _uf.Value = gnre.Key.UFFavorecida;
                _numDocArrecadacao.Value = gnre.Key.NumeroGNRE;
                _codAuteBancaria.Value = gnre.Key.NumeroAutenticacao;
                _valor.Value = gnre.Sum(c => c.Valor);
                _dataVencimento.Value = gnre.Key.Vencimento;
                _dataPagamento.Value = gnre.Key.DataGNRE;

                AppendLine(stringBuilder);
            }
        }
        public void Append(Sped.IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // There is no filter by document here, so every GNRE in the store is written, for all
            // documents at once.
            var gnreOperacoes = _fiscalStore.MovGnres.GroupBy(c => new { c.ObjType, c.DocEntry, c.Tipo, c.UFFavorecida, c.NumeroGNRE, c.NumeroAutenticacao, c.Vencimento, c.DataGNRE });

            foreach (var gnre in gnreOperacoes)
            {
                _codModelArrecadacao.Value = gnre.Key.Tipo;
                _uf.Value = gnre.Key.UFFavorecida;
                _numDocArrecadacao.Value = gnre.Key.NumeroGNRE;
                _codAuteBancaria.Value = gnre.Key.NumeroAutenticacao;
                _valor.Value = gnre.Sum(c => c.Valor);
                _dataVencimento.Value = gnre.Key.Vencimento;
                _dataPagamento.Value = gnre.Key.DataGNRE;

                AppendLine(stringBuilder);
            }
        }
    }
}
