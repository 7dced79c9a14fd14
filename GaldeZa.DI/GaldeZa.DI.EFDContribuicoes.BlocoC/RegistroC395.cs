/*
 * Writes one C395 line per document group for the first establishment in the parent key. It uses
 * store movements kept by the model filter in modelos and by SomenteCredito. Groups are keyed on
 * model, participant, series, subseries, serial, both CSTs and DocLanc, so one document with
 * differing PIS or COFINS CSTs yields several lines. After each line the group is registered with
 * the store under "C395" and passed as a list to the child records, so their lines follow their
 * parent line.
 */
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC395 : Registro
    {
        private readonly IContribStore _storeContrib;
        private static readonly string[] modelos = new string[] { "02", "2E", "2D", "59" };
        /// <summary>
        /// The "02" given here is only an initial value, and Append replaces it with each group's
        /// model.
        /// </summary>
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isMandatory: true, value: "02");
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60);
        private readonly Alpha _serie = new Alpha("SER", 3, isMandatory: true);
        private readonly Alpha _subSerie = new Alpha("SUB_SER", 3);
        private readonly Numerico _numDocumento = new Numerico("DT_DOC_FIN", 6, isMandatory: true);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC_INI", isMandatory: true);
        private readonly Numerico _valorDocumento = new Numerico("VL_TOT_ITEM", 19, isMandatory: true, scale: 2);

        public RegistroC395(IContribStore storeContrib)
            : base("C395")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_codigoParticipante);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numDocumento);
            AddField(_dataDocumento);
            AddField(_valorDocumento);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();
            var movimentos = _storeContrib.Movimentos.SomenteEstabelecimento(estabelecimento).SomenteModelos(modelos).SomenteCredito();
            var agrupados = movimentos.GroupBy(c => new { c.Model, c.CardCode, c.SeriesStr, c.SubStr, c.Serial, c.CstPis, c.CstCOFINS, DocDate = c.DocLanc });

            foreach (var grupo in agrupados)
            {
                _codigoModelo.Value = grupo.Key.Model;
                _codigoParticipante.Value = grupo.Key.CardCode;
                _serie.Value = grupo.Key.SeriesStr;
                _subSerie.Value = grupo.Key.SubStr;
                _numDocumento.Value = grupo.Key.Serial;
                _dataDocumento.Value = grupo.Key.DocDate;
                // VL_TOT_ITEM is the sum of ValorContabil across the group; for example, 30 and 70
                // give 100.
                _valorDocumento.Value = grupo.Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
                var movBase = _storeContrib.ObterMovimentoDeAgrupamento(grupo);
                _storeContrib.ConsiderarBaseApuracaoEntradas(movBase, "C395");

                // Materializing the group once gives every child record the same list, instead of
                // each one re-enumerating the grouping.
                var movimentosLista = grupo.ToList();
                foreach (var registro in Registros)
                    registro.Append(stringBuilder, movimentosLista);
            }
        }
    }
}
