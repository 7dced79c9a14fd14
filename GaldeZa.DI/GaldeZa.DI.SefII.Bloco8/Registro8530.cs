/*
 * Writes one line of record 8530 per fiscal document among the store's movements of models 01, 04
 * and 55. The movements are first filtered by model and then grouped by the pair ObjType and
 * DocEntry. Each group becomes one line: the descriptive fields come from the group's first
 * movement, and the three amounts are sums over the whole group. The movimentos argument is
 * ignored; the data is read from _storeSef.Movimentos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Informações Agregadas – Apuração do Benefício
    /// </summary>
    public class Registro8530 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _indOper = new Numerico("IND_OPER", 1);

        private readonly Numerico _indEmitente = new Numerico("IND_EMIT", 1);

        private readonly Alpha _codParticipante = new Alpha("COD_PART", 28);

        private readonly Alpha _codModelo = new Alpha("COD_MOD", 2);

        private readonly Alpha _serie = new Alpha("SER", 3);

        private readonly Numerico _numDocFiscal = new Numerico("NUM_DOC", 9, true, false, 0);

        private readonly NumericoData _data = new NumericoData("DT_DOC", true);

        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1);

        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 1);

        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1);

        public Registro8530(IStoreSef storeSef) : base("8530")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indOper);
            AddField(_indEmitente);
            AddField(_codParticipante);
            AddField(_codModelo);
            AddField(_serie);
            AddField(_numDocFiscal);
            AddField(_data);
            AddField(_valorContabil);
            AddField(_baseIcms);
            AddField(_valorIcms);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // ToList evaluates the model filter once, and grouping on ObjType plus DocEntry merges
            // movements that share a document key. Example: three movements with the same key and
            // ValorContabil 100, 50 and 25 give one line with VL_CONT 175.
            foreach (var documentos in ObterMovimentosRegistro8530().ToList().GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                // GroupBy yields no empty groups, so First always finds a movement. The header
                // fields are taken only from it, so any differing header values within a group do
                // not reach the line.
                var movimento = documentos.First();

                _indOper.Value = movimento.IndicadorOperacao;
                _indEmitente.Value = movimento.IndicadorEmitente;
                _codParticipante.Value = movimento.CardCode;
                _codModelo.Value = movimento.Model;
                _serie.Value = movimento.SeriesStr;
                _numDocFiscal.Value = movimento.Serial;
                _data.Value = movimento.DocDoc;
                // Each amount is summed over every movement in the group, while the fields above
                // come from a single movement.
                _valorContabil.Value = documentos.Sum(c => c.ValorContabil);
                _baseIcms.Value = documentos.Sum(c => c.BaseIcms);
                _valorIcms.Value = documentos.Sum(c => c.ValorIcms);

                AppendLine(stringBuilder);
            }
        }
        /// <summary>
        /// Only these models are kept; a movement with any other model produces no 8530 line.
        /// </summary>
        private static readonly string[] ModelosRegistro8530 = {"01", "04", "55"};
        /// <summary>
        /// Passes the store's current movement list to the SomenteModelos extension each time
        /// Append runs.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentosRegistro8530()
        {
            return _storeSef.Movimentos.SomenteModelos(ModelosRegistro8530);
        }
    }
}
