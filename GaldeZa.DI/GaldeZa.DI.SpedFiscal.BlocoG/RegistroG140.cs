/*
 * Writes the G140 item lines that follow one G130 document. The parent passes that document's
 * asset movements and its document movements. Each asset movement is matched to a document line by
 * DocEntry, ObjType and line number, and every match gives one line. The item data comes from the
 * document line and the tax values from the asset movement. The field set depends on the layout
 * version: from 3.0.14 on there are eight fields, and before that only NUM_ITEM and COD_ITEM. The
 * field objects are overwritten for every line.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.Fracionarios;
using GaldeZa.DI.SpedFiscal.BlocoGImport;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using GaldeZa.Tipos;
using DocumentoDoCiap = GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap.DocumentoDoCiap;

namespace GaldeZa.DI.SpedFiscal.BlocoG
{
    public class RegistroG140 : Registro
    {
        public List<IRegistroFilhoCiap> RegistroFilhos { get; set; }

        private readonly Numerico _numeroItem =
            new Numerico("NUM_ITEM", 3, true);

        private readonly Alpha _codigoItem =
            new Alpha("COD_ITEM", 60, false);

        private readonly Numerico _quantidade =
            new Numerico("QTD", 18, false, false, 4);

        private readonly Alpha _unidade =
            new Alpha("UNID", 6, false);

        private readonly Numerico _vlicmsaplicado =
            new Numerico("VL_ICMS_OP_APLICADO", 18, false, false, 2);

        private readonly Numerico _vlicmsstaplicado =
            new Numerico("VL_ICMS_ST_APLICADO", 18, false, false, 2);

        private readonly Numerico _vlicmsfreteaplicado =
            new Numerico("VL_ICMS_FRT_APLICADO", 18, false, false, 2);

        private readonly Numerico _vlicmsdifaplicado =
            new Numerico("VL_ICMS_DIF_APLICADO", 18, false, false, 2);

        private readonly IFiscalStore _fiscalStore;

        /// <summary>
        /// The field set is fixed here from the store's layout version, so the version must be set
        /// before the record is built.
        /// </summary>
        public RegistroG140(IFiscalStore fiscalStore)
            : base("G140")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.Versao_3_0_14)
            {
                AddFieldsLayout14();
                return;
            }

            AddFieldsLayout13();
        }

        private void AddFieldsLayout14()
        {
            AddField(_numeroItem);
            AddField(_codigoItem);
            AddField(_quantidade);
            AddField(_unidade);
            AddField(_vlicmsaplicado);
            AddField(_vlicmsstaplicado);
            AddField(_vlicmsfreteaplicado);
            AddField(_vlicmsdifaplicado);
        }

        private void AddFieldsLayout13()
        {
            AddField(_numeroItem);
            AddField(_codigoItem);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // These are as casts, so a key element of another type gives null and the chosen path
            // then writes nothing.
            var ciapBemMovimentos = chaveRegistroSuperior[0] as List<CiapBemMov>;
            var movimentos = chaveRegistroSuperior[1] as List<Movimento>;
            // Element 1 is read both as List<Movimento> and as List<DocumentoDoCiap>; at most one
            // of the casts can succeed, and each branch below uses the list it expects.
            var movimentos13 = chaveRegistroSuperior[1] as List<DocumentoDoCiap>;

            // This follows RegistroG130's branch order, so for a given store the child takes the
            // same path as its parent.
            if (_fiscalStore.LevarCompetenciasAnterioresNoRegistroG130)
            {
                BlocoGMovimentoForaDoPeriodoG140(stringBuilder, movimentos13, ciapBemMovimentos);
                return;
            }

            if (!_fiscalStore.BlocoGPeriodo.Items.IsEmpty())
            {
                BlocoGMovimentoImportacaoG140(stringBuilder);
                return;
            }

            BlocoGMovimentoG140(stringBuilder, movimentos, ciapBemMovimentos);
        }

        public static string[] ModelosDocumentoFiscalCIAP = { "01", "55", "57" };
        public static string[] SituacaoDocumentoFiscalCIAP = { "00", "01" };

        public void BlocoGMovimentoForaDoPeriodoG140(IStringBuilder stringBuilder,
            List<DocumentoDoCiap> movimentos, List<CiapBemMov> ciapBemMovs)
        {
            // A null list, including one from a failed cast, ends the call with no output.
            if (ciapBemMovs == null)
            {
                return;
            }
            if (movimentos == null)
            {
                return;
            }
            foreach (var ciapBemMov in ciapBemMovs)
            {
                // Document line numbers are one higher than DocLineNum. Example: DocLineNum 0
                // matches LineNum 1, and NUM_ITEM is written as 1. A DocType that is not integer
                // text makes int.Parse throw.
                var movimento = movimentos?.FirstOrDefault(x => x.DocEntry == ciapBemMov.DocEntry && x.ObjType == int.Parse(ciapBemMov.DocType) && (x.LineNum - 1) == ciapBemMov.DocLineNum);
                if (movimento == null)
                {
                    // An asset movement with no matching document line is skipped with no output.
                    continue;
                }
                _numeroItem.Value = movimento.LineNum;
                _codigoItem.Value = movimento.Item;
                _quantidade.Value = movimento.Qtd;
                _unidade.Value = movimento.UnitMsr;
                // These values are set under every layout, but under the layout before 3.0.14 only
                // NUM_ITEM and COD_ITEM were added as fields.
                _vlicmsaplicado.Value = ciapBemMov.ValorICMSRecuperar;
                _vlicmsstaplicado.Value = ciapBemMov.ValorICMSSt;
                _vlicmsfreteaplicado.Value = ciapBemMov.ValorICMSFrete;
                _vlicmsdifaplicado.Value = ciapBemMov.ValorDifAliqICMS;
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Same matching as the previous method, applied to Movimento items instead of
        /// DocumentoDoCiap ones.
        /// </summary>
        public void BlocoGMovimentoG140(IStringBuilder stringBuilder,
            List<Movimento> movimentos, List<CiapBemMov> ciapBemMovs)
        {
            if (ciapBemMovs == null)
            {
                return;
            }
            if (movimentos == null)
            {
                return;
            }
            foreach (var ciapBemMov in ciapBemMovs)
            {
                var movimento = movimentos?.FirstOrDefault(x => x.DocEntry == ciapBemMov.DocEntry && x.ObjType == int.Parse(ciapBemMov.DocType) && (x.LineNum - 1) == ciapBemMov.DocLineNum);
                if (movimento == null)
                {
                    continue;
                }
                _numeroItem.Value = movimento.LineNum;
                _codigoItem.Value = movimento.Item;
                _quantidade.Value = movimento.Qtd;
                _unidade.Value = movimento.UnitMsr;
                _vlicmsaplicado.Value = ciapBemMov.ValorICMSRecuperar;
                _vlicmsstaplicado.Value = ciapBemMov.ValorICMSSt;
                _vlicmsfreteaplicado.Value = ciapBemMov.ValorICMSFrete;
                _vlicmsdifaplicado.Value = ciapBemMov.ValorDifAliqICMS;
                AppendLine(stringBuilder);
            }
        }

        public void BlocoGMovimentoImportacaoG140(IStringBuilder stringBuilder)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<BlocoGMovimento> movimentos)
        {
        }

    }
}
