/*
 * Summarises outgoing, non-cancelled movements of model 59 by equipment serial number and date.
 * Each line gives the lowest and highest document serial of that day as the range, and the group
 * is then passed to the child records. Profiles A and C produce nothing.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC860 : Registro
    {
        private readonly Alpha _codModelo = new Alpha("COD_MOD", 2, false, false, null);
        private readonly Alpha _numSerieSat = new Alpha("NR_SAT", 9, false, false, null);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_DOC", true);
        private readonly Numerico _numDocIni = new Numerico("DOC_INI", 6, false, false, 0);
        private readonly Numerico _numDocFin = new Numerico("DOC_FIN", 6, false, false, 0);

        private readonly IFiscalStore _fiscalStore;

        public RegistroC860(IFiscalStore fiscalStore) : base("C860")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codModelo);
            AddField(_numSerieSat);
            AddField(_dataEmissao);
            AddField(_numDocIni);
            AddField(_numDocFin);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // This record skips profiles A and C, while C800 skips B and C.
            if (_fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilA || _fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilC)
                return;

            var movimentosSaida = _fiscalStore.Movimentos.SomenteSaidas();
            var movimentosNaoCancelados = movimentosSaida.SomenteNaoCancelados();
            var movimentosModelos = movimentosNaoCancelados.SomenteModelos("59").ToList();

            // Gives one line per model, equipment serial and DocLanc date, so two equipment
            // serials on the same day give two lines.
            var movimentosAgrupados = movimentosModelos.GroupBy(c => new
            {
                c.Model,
                c.NumeroSerieEquipamento,
                c.DocLanc
            });


            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                _codModelo.Value = movimentoAgrupado.Key.Model;
                _dataEmissao.Value = movimentoAgrupado.Key.DocLanc;
                _numSerieSat.Value = movimentoAgrupado.Key.NumeroSerieEquipamento;
                // DOC_INI and DOC_FIN are the minimum and maximum serials; for example, 101, 105
                // and 103 give a range of 101 to 105, and gaps inside the range are not reported.
                _numDocIni.Value = movimentoAgrupado.Min(c => c.Serial);
                _numDocFin.Value = movimentoAgrupado.Max(c => c.Serial);

                AppendLine(stringBuilder);
                // Children receive this group, so their totals cover the same equipment and day.
                AppendFilhos(stringBuilder, movimentoAgrupado);
            }
        }
    }
}
