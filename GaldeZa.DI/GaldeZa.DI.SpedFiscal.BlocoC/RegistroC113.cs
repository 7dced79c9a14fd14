/*
 * Writes C113 referenced-document lines. For each document (ObjType, DocEntry) in the movements,
 * it selects the store's referenced documents with the same DocEntry and ObjectType, comparing
 * ObjType as text through ToString. Identical entries are merged, and one line is emitted per
 * distinct combination of the nine output fields. The two overloads differ in where the movements
 * come from and in how an empty participant code is handled.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Comparidores;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC113 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, isMandatory: true, scale: 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, isMandatory: true, scale: 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, isMandatory: true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isMandatory: true);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Alpha _subSerie = new Alpha("SER", 3, false);
        private readonly NumericoCodigoIdentificacao _numeroDocumento = new NumericoCodigoIdentificacao("NUM_DOC", 9, true);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _chaveDoDocumento = new Alpha("CHV_DOCe", 44, false);

        public RegistroC113(IFiscalStore fiscalStore) : base("C113")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataDocumento);
            AddField(_chaveDoDocumento);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Index 0 must be a List<Movimento>. Otherwise the as cast yields null and the GroupBy
            // below throws.
            var movimentos = chaveRegistroSuperior[0] as List<Movimento>;
            var operacao = chaveRegistroSuperior[1];

            // All movements of one document collapse into one group, so a document with many items
            // still writes each of its references only once.
            foreach (var movimento in movimentos.GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                // Grouping by all nine written fields turns repeated copies of the same reference
                // into a single line. ToList materializes the filtered entries before they are
                // wrapped and grouped.
                var docrefs = _fiscalStore.DocumentosReferenciados.Where(docref => docref.DocEntry == movimento.Key.DocEntry && docref.ObjectType == movimento.Key.ObjType.ToString()).ToList().Select(docref => new { docref }).GroupBy(c => new { c.docref.IndicadorDeOperacao, c.docref.IndicadorEmitente, c.docref.CodigoParticipante, c.docref.CodigoModelo, c.docref.Serie, c.docref.SubSerie, c.docref.NumeroDocumento, c.docref.DataDoDocumento, c.docref.ChaveDoDocumento });

                foreach (var docref in docrefs)
                {
                    _indicadorOperacao.Value = docref.Key.IndicadorDeOperacao;
                    _indicadorEmitente.Value = docref.Key.IndicadorEmitente;
                    // When IsZeroOrNull reports true for the participant code, the field is
                    // written empty instead of the stored code.
                    _codigoParticipante.Value = docref.Key.CodigoParticipante.IsZeroOrNull() ? string.Empty : docref.Key.CodigoParticipante;
                    _codigoModelo.Value = docref.Key.CodigoModelo;
                    _serie.Value = docref.Key.Serie;
                    _subSerie.Value = docref.Key.SubSerie;
                    _numeroDocumento.Value = docref.Key.NumeroDocumento;
                    _dataDocumento.Value = docref.Key.DataDoDocumento;
                    // The document key is written for every model code except "59", which gets an
                    // empty key.
                    _chaveDoDocumento.Value = docref.Key.CodigoModelo != "59" ? docref.Key.ChaveDoDocumento : string.Empty;

                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Gives the same output as the params overload but takes the movement list directly.
        /// </summary>
        public void Append(Sped.IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var movimento in movimentos.GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                var docrefs = _fiscalStore.DocumentosReferenciados.Where(docref => docref.DocEntry == movimento.Key.DocEntry && docref.ObjectType == movimento.Key.ObjType.ToString()).ToList().Select(docref => new { docref }).GroupBy(c => new { c.docref.IndicadorDeOperacao, c.docref.IndicadorEmitente, c.docref.CodigoParticipante, c.docref.CodigoModelo, c.docref.Serie, c.docref.SubSerie, c.docref.NumeroDocumento, c.docref.DataDoDocumento, c.docref.ChaveDoDocumento });

                foreach (var docref in docrefs)
                {
                    _indicadorOperacao.Value = docref.Key.IndicadorDeOperacao;
                    _indicadorEmitente.Value = docref.Key.IndicadorEmitente;
                    // Unlike the params overload, the participant code is written as stored, with
                    // no blanking for zero or null.
                    _codigoParticipante.Value = docref.Key.CodigoParticipante;
                    _codigoModelo.Value = docref.Key.CodigoModelo;
                    _serie.Value = docref.Key.Serie;
                    _subSerie.Value = docref.Key.SubSerie;
                    _numeroDocumento.Value = docref.Key.NumeroDocumento;
                    _dataDocumento.Value = docref.Key.DataDoDocumento;
                    _chaveDoDocumento.Value = docref.Key.CodigoModelo != "59" ? docref.Key.ChaveDoDocumento : string.Empty;

                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
