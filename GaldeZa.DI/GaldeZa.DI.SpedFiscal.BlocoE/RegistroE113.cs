/*
 * Writes the E113 lines for one ICMS adjustment movement, whose ID the parent record passes in.
 * Every query keeps only adjustment movements whose tax has Tipo 1, whose adjustment is set up for
 * the establishment's UF and whose Sefaz code is at most 8 characters long. There are four groups
 * of matches: adjustments found when the store has no movements at all, adjustments joined to
 * grouped document movements, adjustments with DocEntry 0 and a participant, and model "65"
 * adjustments with DocEntry 0 and no participant. The field objects are created once and reused,
 * so each output line is built by setting every field's Value and then calling AppendLine.
 */
using System;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Infra.Uteis;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE113 : Registro
    {
        #region Campos
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);	// 02 - COD_PART - Código do participante - 
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);	// 03 - COD_MOD - Código do modelo - 
        private readonly Alpha _serie = new Alpha("SER", 4);	// 04 - SER - Série do documento fiscal - 
        private readonly Alpha _subSerie = new Alpha("SUB", 3);	// 05 - SUB - Subsérie do documento fiscal - 
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 9);	// 06 - NUM_DOC - Número do documento fiscal - 
        private readonly NumericoData _data = new NumericoData("DT_DOC", true);	// 07 - DT_DOC - Data da emissão do débito/ajuste - 
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);	// 08 - Código do item (campo 02 do Registro 0200) 
        private readonly Numerico _valorAjusteItem = new Numerico("VL_AJ_ITEM", 18, false, false, 2);	// 09 -Valor do acréscimo ou estorno de crédito no item - 
        private readonly Alpha _chaveAcesso = new Alpha("CHV_DOCe", 44);	// 10 - CHV_DOCe - Chave de acesso do documento - 
        /// <summary>
        /// The participant code is written as empty for these models; it is checked only in the
        /// loop over adjustments joined to movements.
        /// </summary>
        private readonly string[] MODELOS_NAO_LEVAM_COD_PART = {"63", "65"};
        /// <summary>
        /// The subseries is written as empty for these models; it is also checked only in the
        /// movement-joined loop.
        /// </summary>
        private readonly string[] MODELOS_NAO_LEVAM_SUB = {"55", "57", "63", "65", "67"};
        private readonly IFiscalStore _fiscalStore;

        #endregion

        

        public RegistroE113(IFiscalStore fiscalStore)
            : base("E113")
        {
            _fiscalStore = fiscalStore;

            // The field order depends on the store's layout version, so the store must be assigned
            // before fields are registered.
            AddFields();
        }

        private void AddFields()
        {
            // The enum is compared by its numeric value. Version 11 and every later version use
            // the layout that ends with CHV_DOCe; anything lower uses layout 10.
            if ((int)_fiscalStore.VersaoLayoutEnum >= 11)
            {
                AddFieldLayout11();
                return;
            }

            AddFieldLayout10();
        }

        /// <summary>
        /// Layout 10 omits _chaveAcesso, so the values assigned to it in Append are not registered
        /// as a field here.
        /// </summary>
        private void AddFieldLayout10()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_data);
            AddField(_codigoItem);
            AddField(_valorAjusteItem);
        }

        private void AddFieldLayout11()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_data);
            AddField(_codigoItem);
            AddField(_valorAjusteItem);
            AddField(_chaveAcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key from the parent record is the adjustment movement ID. First() throws
            // if no key is passed, and the To<int> conversion must succeed.
            var idmovajuste = chaveRegistroSuperior.First().To<int>();
            
            // Groups movement lines by document identity, so a document with many item lines is
            // matched as a single group. The grouping is deferred and is evaluated again by Any
            // and by the join below.
            var movimentos = _fiscalStore.Movimentos
                .GroupBy(c => new {
                    c.ObjType,
                    c.DocEntry,
                    c.Entidade,
                    c.Participante.Codigo,
                    c.Model,
                    c.SeriesStr,
                    c.SubStr,
                    c.Serial,
                    c.DocDoc,
                    c.ChaveNfe
                });

            #region AjusteIcms Movimentacoes sem registros no SAP

            // This branch runs only when the store holds no movements at all. It then takes
            // adjustments whose ModeloFiscal is an exact empty string.
            if(!movimentos.Any())
            {
                var ajusteIcmsSemMovimentos =
                from ajm in _fiscalStore.AjusteDaApuracaoMov
                join i in _fiscalStore.Impostos on ajm.Imposto equals i.ID
                join ajUf in _fiscalStore.AjusteApuracaoUfs on ajm.AjusteApuracao equals ajUf.AjusteApuracaoID
                where i.Tipo == 1
                    && (ajm.ID == idmovajuste)
                    && ajUf.UF == _fiscalStore.Estabelecimento.UF
                    && (ajUf.Sefaz.Length <= 8)
                    && ajm.ModeloFiscal == string.Empty
                select new { ajusteIcms = ajm };
                
                foreach (var ajusteIcms in ajusteIcmsSemMovimentos)
                {
                    // Every column comes directly from the adjustment record. Each loop sets all
                    // nine fields, so no value from the previous line carries over.
                    _codigoParticipante.Value = ajusteIcms.ajusteIcms.Participante;
                    _codigoModelo.Value = ajusteIcms.ajusteIcms.ModeloFiscal;
                    _serie.Value = ajusteIcms.ajusteIcms.Serie;
                    _subSerie.Value = ajusteIcms.ajusteIcms.SubSerie;
                    _numeroDocumento.Value = ajusteIcms.ajusteIcms.NumeroDocumento;
                    _data.Value = ajusteIcms.ajusteIcms.DataDocumentoVinculado;
                    _codigoItem.Value = ajusteIcms.ajusteIcms.Item;
                    _valorAjusteItem.Value = ajusteIcms.ajusteIcms.Valor;
                    _chaveAcesso.Value = ajusteIcms.ajusteIcms.ChaveAcesso;
                    
                    AppendLine(stringBuilder);
                }
            }

            #endregion

            #region AjusteIcms Participante diferente

            // Links each adjustment to movement groups that share its DocEntry, ObjType and
            // Entidade. One line is written per matching pair, so two groups with the same three
            // keys but different series produce two lines for one adjustment.
            var ajusteIcmsComMovimentos =
            from ajm in _fiscalStore.AjusteDaApuracaoMov
                join i in _fiscalStore.Impostos on ajm.Imposto equals i.ID
                join aj in _fiscalStore.AjusteDaApuracao on ajm.AjusteApuracao equals aj.ID
                join ajUf in _fiscalStore.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
            join movimentoTemp in movimentos on new { ajm.DocEntry, ajm.ObjType, ajm.Entidade }
                    equals new { movimentoTemp.Key.DocEntry, movimentoTemp.Key.ObjType, movimentoTemp.Key.Entidade }
            where i.Tipo == 1
                && (ajm.ID == idmovajuste)
                && ajUf.UF == _fiscalStore.Estabelecimento.UF
                && (ajUf.Sefaz.Length <= 8)
            select new { ajusteIcms = ajm, aj, movimento = movimentoTemp };
            
            //Independente de ser NF, NFe, CTe, etc. Deve conter estes campos como os demais nesta condição
            foreach (var regmovi in ajusteIcmsComMovimentos)
            {
                // For example, a movement of model "65" gets an empty COD_PART, while a movement
                // of model "55" takes the participant code from the group key.
                _codigoParticipante.Value = MODELOS_NAO_LEVAM_COD_PART.Contains(regmovi.movimento.Key.Model)
                    ? string.Empty
                    : regmovi.movimento.Key.Codigo;
                _codigoModelo.Value = regmovi.movimento.Key.Model;
                _serie.Value = regmovi.movimento.Key.SeriesStr;
                // For example, models "55" and "57" get an empty SUB, while any model not listed
                // keeps the SubStr from the movement.
                _subSerie.Value = MODELOS_NAO_LEVAM_SUB.Contains(regmovi.movimento.Key.Model)
                    ? string.Empty
                    : regmovi.movimento.Key.SubStr;
                _numeroDocumento.Value = regmovi.movimento.Key.Serial;
                _data.Value = regmovi.movimento.Key.DocDoc;
                // The document fields come from the movement, but the item and value come from the
                // adjustment record.
                _codigoItem.Value = regmovi.movimento.Key.Model == "63" //BPE - 63
                    ? string.Empty
                    : regmovi.ajusteIcms.Item;
                _valorAjusteItem.Value = regmovi.ajusteIcms.Valor;
                // Uses the adjustment's own access key first. It falls back to the movement's
                // ChaveNfe only when that key is exactly an empty string.
                _chaveAcesso.Value = regmovi.ajusteIcms.ChaveAcesso != string.Empty
                    ? regmovi.ajusteIcms.ChaveAcesso
                    : regmovi.movimento.Key.ChaveNfe;
                
                AppendLine(stringBuilder);
            }
            #endregion
            
            // Takes adjustments with DocEntry 0 that name a participant, and copies their document
            // data unchanged. This query runs whether or not any movements exist.
            var ajusteIcmsSemMovimentoEamp =
            from ajm in _fiscalStore.AjusteDaApuracaoMov
            join i in _fiscalStore.Impostos on ajm.Imposto equals i.ID
            join ajUf in _fiscalStore.AjusteApuracaoUfs on ajm.AjusteApuracao equals ajUf.AjusteApuracaoID
            where i.Tipo == 1
                && (ajm.ID == idmovajuste)
                && ajUf.UF == _fiscalStore.Estabelecimento.UF
                && (ajUf.Sefaz.Length <= 8)
                && ajm.DocEntry == 0
                && !string.IsNullOrEmpty(ajm.Participante)
            select new { ajusteIcms = ajm };
            
            foreach (var ajusteIcms in ajusteIcmsSemMovimentoEamp)
            {
                _codigoParticipante.Value = ajusteIcms.ajusteIcms.Participante;
                _codigoModelo.Value = ajusteIcms.ajusteIcms.ModeloFiscal;
                _serie.Value = ajusteIcms.ajusteIcms.Serie;
                _subSerie.Value = ajusteIcms.ajusteIcms.SubSerie;
                _numeroDocumento.Value = ajusteIcms.ajusteIcms.NumeroDocumento;
                _data.Value = ajusteIcms.ajusteIcms.DataDocumentoVinculado;
                _codigoItem.Value = ajusteIcms.ajusteIcms.Item;
                _valorAjusteItem.Value = ajusteIcms.ajusteIcms.Valor;
                _chaveAcesso.Value = ajusteIcms.ajusteIcms.ChaveAcesso;
                
                AppendLine(stringBuilder);
            }
            
            // Takes model "65" adjustments with DocEntry 0 and no participant. These do not match
            // the previous query, because that one requires a participant.
            var ajusteIcmsSemMovimentoNfCfe =
            from ajm in _fiscalStore.AjusteDaApuracaoMov
            join i in _fiscalStore.Impostos on ajm.Imposto equals i.ID
            join ajUf in _fiscalStore.AjusteApuracaoUfs on ajm.AjusteApuracao equals ajUf.AjusteApuracaoID
            where i.Tipo == 1
                && (ajm.ID == idmovajuste)
                && ajUf.UF == _fiscalStore.Estabelecimento.UF
                && (ajUf.Sefaz.Length <= 8)
                && ajm.DocEntry == 0
                && ajm.ModeloFiscal == "65"
                && string.IsNullOrEmpty(ajm.Participante)
            select new { ajusteIcms = ajm };

            foreach (var ajusteIcms in ajusteIcmsSemMovimentoNfCfe)
            {
                // The participant is set to null and the item is left blank for these lines; the
                // other columns are copied from the adjustment record.
                _codigoParticipante.Value = null;
                _codigoModelo.Value = ajusteIcms.ajusteIcms.ModeloFiscal;
                _serie.Value = ajusteIcms.ajusteIcms.Serie;
                _subSerie.Value = ajusteIcms.ajusteIcms.SubSerie;
                _numeroDocumento.Value = ajusteIcms.ajusteIcms.NumeroDocumento;
                _data.Value = ajusteIcms.ajusteIcms.DataDocumentoVinculado;
                _codigoItem.Value = string.Empty;
                _valorAjusteItem.Value = ajusteIcms.ajusteIcms.Valor;
                _chaveAcesso.Value = ajusteIcms.ajusteIcms.ChaveAcesso;
                
                AppendLine(stringBuilder);
            }
        }
    }
}
