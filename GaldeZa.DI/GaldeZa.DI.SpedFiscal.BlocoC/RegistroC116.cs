/*
 * Writes one C116 line for each distinct referenced electronic coupon of each document in the
 * movement list that the parent record passes. The constructor registers the five output fields
 * once. Append groups the movements by document, looks up that document's references in the fiscal
 * store, sets the shared field values and calls AppendLine. Each line therefore reads whatever the
 * fields hold at that moment. The caller must put the movement list at index 0 of the key array.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// Registro de nota fiscal eletrônica para o consumidor final, modelo 65, (NFC-e)
    /// e do cupom fiscal eletrônico (CF-e-ECF ou CF_e-SAT), quando o documento
    /// for emitido pelo estabelecimento que apresenta o arquivo da escrituração
    /// fiscal digital. Será apresentado um registro por documento fiscal referenciado
    /// pelo documento fiscalmente escriturado.
    /// </summary>
    public class RegistroC116 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codModelDocFiscal = new Alpha("COD_MOD", 2, false, true);
        private readonly Numerico _numSerie = new Numerico("NR_SAT", 9, true, false, 0);
        private readonly Alpha _chaveCupom = new Alpha("CHV_CFE", 44, false, false);
        private readonly Numerico _numCupom = new Numerico("NUM_CFE", 6, true, false, 0);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_DOC", true);
        #endregion

        #region Constructor
        public RegistroC116(IFiscalStore fiscalStore)
            : base("C116")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        #endregion

        #region Methods
        private void AddFields()
        {
            AddField(_codModelDocFiscal);
            AddField(_numSerie);
            AddField(_chaveCupom);
            AddField(_numCupom);
            AddField(_dataEmissao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = chaveRegistroSuperior[0] as List<Movimento>;
            var modeloFiscalParaGeracaoRegistros = chaveRegistroSuperior[1];

            // Grouping by ObjType and DocEntry turns item-level movements into one pass per fiscal
            // document, so a document with several items does not repeat its references.
            foreach (var movimento in movimentos.GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                // References match on DocEntry and on ObjectType compared as text against
                // ObjType.ToString(). Grouping them by the six values that are written drops
                // identical references, so two identical rows produce a single line.
                foreach (var docref in _fiscalStore.CuponsFiscaisEletronicosReferenciados.Where(docref =>
                                docref.DocEntry == movimento.Key.DocEntry && docref.ObjectType == movimento.Key.ObjType.ToString())
                                .Select(docref => new { docref }).ToList()
                                .GroupBy(c => new { c.docref.CodigoModelo, c.docref.Serie, c.docref.ChaveDoDocumento, c.docref.NumeroDocumento, c.docref.DataDoDocumento, c.docref.SerieFabricacao }))
                {
                    _codModelDocFiscal.Value = docref.Key.CodigoModelo;
                    // For model 59 the manufacturing serial goes into NR_SAT; any other model,
                    // such as 65, uses the document series instead.
                    _numSerie.Value = docref.Key.CodigoModelo == "59" ? docref.Key.SerieFabricacao : docref.Key.Serie;
                    _chaveCupom.Value = docref.Key.ChaveDoDocumento;
                    _numCupom.Value = docref.Key.NumeroDocumento;
                    _dataEmissao.Value = docref.Key.DataDoDocumento;
                    AppendLine(stringBuilder);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
        #endregion
    }
}
