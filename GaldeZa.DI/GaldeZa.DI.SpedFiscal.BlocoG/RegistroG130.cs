/*
 * Writes the G130 lines of block G for one CIAP asset, one line per source document, each followed
 * by the lines that its child records write for that document. The constructor picks the field set
 * from the store's layout version. Append filters the store's CiapBensMov down to this asset, then
 * takes one of three paths depending on store flags. The two writing paths loop the same way and
 * differ only in where they read document data. The field objects are shared: each document
 * overwrites their values just before its line and its children are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.Fracionarios;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.BlocoGImport;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using GaldeZa.Tipos;
using DocumentoDoCiap = GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap.DocumentoDoCiap;

namespace GaldeZa.DI.SpedFiscal.BlocoG
{
    public class RegistroG130 : Registro, IRegistroPaiCiap, IRegistroFilhoCiap
    {
        /// <summary>
        /// Supplies the layout version, the path flags, the asset movements and the document data
        /// read by the methods below.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;

        private readonly Numerico IND_EMIT =
            new Numerico("IND_EMIT", 1, true);

        private readonly Alpha COD_PART =
            new Alpha("COD_PART", 60, false, true);

        private readonly Alpha COD_MOD =
            new Alpha("COD_MOD", 2, false, true);

        private readonly NumericoCodigoIdentificacao SER =
            new NumericoCodigoIdentificacao("SER", 3, true);

        private readonly Numerico NUM_DOC =
            new Numerico("NUM_DOC", 9, true);

        private readonly Alpha CHV_NFE =
            new Alpha("CHV_NFE", 44, false);

        private readonly NumericoData DT_DOC =
            new NumericoData("DT_DOC", true);

        private readonly Alpha NUM_DA =
            new Alpha("NUM_DA", 255, false);

        /// <summary>
        /// Fields are added only once, here, so the store's VersaoLayoutEnum must already hold the
        /// target version when the record is built.
        /// </summary>
        public RegistroG130(IFiscalStore fiscalStore)
            : base("G130")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        public List<IRegistroFilhoCiap> RegistroFilhos { get; set; }

        private void AddFields()
        {
            // Example: at 3.0.14 or later the record gets eight fields ending in NUM_DA; at an
            // earlier version it gets the first seven and NUM_DA is not added.
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.Versao_3_0_14)
            {
                AddFieldsLayout14();
                return;
            }

            AddFieldsLayout13();
        }

        private void AddFieldsLayout14()
        {
            AddField(IND_EMIT);
            AddField(COD_PART);
            AddField(COD_MOD);
            AddField(SER);
            AddField(NUM_DOC);
            AddField(CHV_NFE);
            AddField(DT_DOC);
            AddField(NUM_DA);
        }

        private void AddFieldsLayout13()
        {
            AddField(IND_EMIT);
            AddField(COD_PART);
            AddField(COD_MOD);
            AddField(SER);
            AddField(NUM_DOC);
            AddField(CHV_NFE);
            AddField(DT_DOC);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key element is read as the list of closing details; its asset id, taken
            // through PrimeiroOuNovoObjeto, selects this asset's movements, and movements with no
            // DocType are dropped.
            var ciapEncDetalhe = chaveRegistroSuperior.FirstOrDefault() as List<CiapEncerramentoDetalhe>;
            var ciapBemMovimentos =
                _fiscalStore.CiapBensMov.Where(x =>
                    x.CiapBemId == ciapEncDetalhe.PrimeiroOuNovoObjeto().CiapBemId &&
                    !string.IsNullOrEmpty(x.DocType)).ToList();

            // With no movement tied to a document, this asset gets no G130 line and no child
            // output.
            if (ciapBemMovimentos.IsZeroOrNull())
                return;

            // The flag is checked before the import period, so it wins when both apply;
            // RegistroG140 checks the same two conditions in the same order.
            if (_fiscalStore.LevarCompetenciasAnterioresNoRegistroG130)
            {
                BlocoGMovimentoG130ForaDoPeriodo(stringBuilder, ciapBemMovimentos);
                return;
            }

            if (!_fiscalStore.BlocoGPeriodo.Items.IsEmpty())
            {
                BlocoGMovimentoImportacaoG130(stringBuilder);
                return;
            }

            BlocoGMovimentoG130(stringBuilder, ciapBemMovimentos);
        }

        /// <summary>
        /// A document is written only if its model code is in this array and its situation is in
        /// SituacaoDocumentoFiscalCIAP.
        /// </summary>
        public static string[] ModelosDocumentoFiscalCIAP = {"01", "55", "57"};
        public static string[] SituacaoDocumentoFiscalCIAP = {"00", "01" };

        public void BlocoGMovimentoG130ForaDoPeriodo(IStringBuilder stringBuilder,
                List<CiapBemMov> ciapBemMovimentos)
        {
            var movimentos = _fiscalStore.MovimentosG130
                .Where(x => ModelosDocumentoFiscalCIAP.Contains(x.CodigoModelo) &&
                            SituacaoDocumentoFiscalCIAP.Contains(x.Situacao));

            if (ciapBemMovimentos.Where(c => string.IsNullOrEmpty(c.DocType)).Any())
            {
                return;
            }
            // Example: entries (DocEntry 10, "18"), (10, "18") and (11, "18") form two groups, so
            // at most two G130 lines are written. int.Parse throws FormatException when DocType is
            // not integer text.
            foreach (var ciapBemMov in ciapBemMovimentos.GroupBy(mov=> new { mov.DocEntry, ObjType = int.Parse(mov.DocType) }).Select(movs => movs))
            {
                var movimento = movimentos.FirstOrDefault(c =>
                    c.DocEntry == ciapBemMov.Key.DocEntry && c.ObjType == ciapBemMov.Key.ObjType);

                // A group with no accepted document, for instance one whose model is outside the
                // array, is skipped along with its children.
                if (movimento is null)
                {
                    continue;
                }
                
                IND_EMIT.Value = movimento.IndicadorEmitente;
                COD_PART.Value = movimento.Participante;
                COD_MOD.Value = movimento.CodigoModelo;
                SER.Value = movimento.Serie;
                NUM_DOC.Value = movimento.NumeroDocumento;
                CHV_NFE.Value = movimento.ChaveDoDocumento;
                DT_DOC.Value = movimento.DataDoDocumento;

                // All matching document movements go to the children, not just the first one, so
                // that each asset movement can find its own document line.
                var ciapBemMovs =
                    movimentos.Where(c =>
                        c.DocEntry == ciapBemMov.Key.DocEntry && c.ObjType == ciapBemMov.Key.ObjType).ToList();
                // The parent line is written before the children run, so their lines follow it in
                // the same builder.
                AppendLine(stringBuilder);

                // The grouping is copied into a List<CiapBemMov> because RegistroG140 reads
                // element 0 with an as cast to that type, and a grouping would arrive as null.
                var ciapBemMovsAux = new List<CiapBemMov>();
                ciapBemMov.ToList().ForEach(x=> ciapBemMovsAux.Add(x));
                
                // The children rely on this order: index 0 holds the asset movements, index 1 the
                // document movements.
                object[] registroPaiCiapBemMovs = {ciapBemMovsAux, ciapBemMovs};
                foreach (var filho in Registros)
                {
                    filho.Append(stringBuilder, registroPaiCiapBemMovs);
                }
            }
        }

        /// <summary>
        /// Same loop as the previous method, but the document data comes from the store's
        /// Movimentos, narrowed by SomenteModelos and SomenteSituacoes using the same two arrays.
        /// </summary>
        public void BlocoGMovimentoG130(IStringBuilder stringBuilder,
            List<CiapBemMov> ciapBemMovimentos)
        {
            var movimentos = _fiscalStore.Movimentos
                .SomenteModelos(ModelosDocumentoFiscalCIAP)
                .SomenteSituacoes(SituacaoDocumentoFiscalCIAP);

            if (ciapBemMovimentos.Where(c => string.IsNullOrEmpty(c.DocType)).Any())
            {
                return;
            }
            foreach (var ciapBemMov in ciapBemMovimentos.GroupBy(mov=> new { mov.DocEntry, ObjType = int.Parse(mov.DocType) }).Select(movs => movs))
            {
                var movimento = movimentos.FirstOrDefault(c =>
                    c.DocEntry == ciapBemMov.Key.DocEntry && c.ObjType == ciapBemMov.Key.ObjType);

                if (movimento is null)
                {
                    continue;
                }
                
                IND_EMIT.Value = movimento.IndicadorEmitente;
                COD_PART.Value = movimento.Participante.Codigo;
                COD_MOD.Value = movimento.Model;
                SER.Value = movimento.SeriesStr;
                NUM_DOC.Value = movimento.Serial;
                CHV_NFE.Value = movimento.ChaveNfe;
                DT_DOC.Value = movimento.DocDoc;

                var ciapBemMovs =
                    movimentos.Where(c =>
                        c.DocEntry == ciapBemMov.Key.DocEntry && c.ObjType == ciapBemMov.Key.ObjType).ToList();
                AppendLine(stringBuilder);

                var ciapBemMovsAux = new List<CiapBemMov>();
                ciapBemMov.ToList().ForEach(x=> ciapBemMovsAux.Add(x));
                
                object[] registroPaiCiapBemMovs = {ciapBemMovsAux, ciapBemMovs};
                foreach (var filho in Registros)
                {
                    filho.Append(stringBuilder, registroPaiCiapBemMovs);
                }
            }
        }

        public void BlocoGMovimentoImportacaoG130(IStringBuilder stringBuilder)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<BlocoGMovimento> movimentos)
        {
        }
    }
}
