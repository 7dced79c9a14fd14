/*
 * Writes the lines of a SPED-style Block 1 for ICMS reimbursement from one shared
 * IRessarcimentoCat42Store. Bloco1 builds records 1050, 1100 and 1200 in that list order, and each
 * record is handed the same store. Each record registers its fields once in the constructor. Its
 * Append then walks the store's data, overwrites every field value for the current entry and calls
 * AppendLine, giving one output line per entry. Record 1050 reads item balances, while 1100 and
 * 1200 read the same DocumentosFiscais collection, each keeping only documents whose model is in
 * its own model-code list.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSCat42.Bloco1
{
    /// <summary>
    /// Emits one '1050' line per entry in the store's RegistroSaldos, with opening and closing
    /// quantity and ICMS totals per item.
    /// </summary>
    public class Registro1050 : Registro
    {
        /// <summary>
        /// The store is read on every Append call, so the output reflects its contents at that
        /// time, not at construction.
        /// </summary>
        private readonly IRessarcimentoCat42Store _ressarcimentoCat42storeFiscal;

        private readonly global::GaldeZa.DI.Sped.Campos.Alpha _codigo = new global::GaldeZa.DI.Sped.Campos.Alpha("COD_ITEM", 60, false, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _qtdInicial = new global::GaldeZa.DI.Sped.Campos.Numerico("QTD_INI", 19, false, scale: 3);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _icmsTotalInicial = new global::GaldeZa.DI.Sped.Campos.Numerico("ICMS_TOT_INI", 19, false, scale: 2);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _qtdFim = new global::GaldeZa.DI.Sped.Campos.Numerico("QTD_FIM", 19,false, scale: 3);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _icmsTotalFim = new global::GaldeZa.DI.Sped.Campos.Numerico("ICMS_TOT_FIM", 19,false, scale: 2);

        public Registro1050(IRessarcimentoCat42Store ressarcimentoCat42storeFiscal) : base("1050")
        {
            _ressarcimentoCat42storeFiscal = ressarcimentoCat42storeFiscal;

            // These two settings are made before the fields are added, and all three records in
            // this file use the same pair.
            NotIncludeLineDelimiter = true;
            NewLineCharacter = "\r\n";

            // Fields are added once here, and Append only changes their values, so the column set
            // is fixed per instance.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_qtdInicial);
            AddField(_icmsTotalInicial);
            AddField(_qtdFim);
            AddField(_icmsTotalFim);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each balance entry gives exactly one line, and an empty RegistroSaldos writes
            // nothing.
            foreach (var registroSaldo in _ressarcimentoCat42storeFiscal.RegistroSaldos)
            {
                _codigo.Value = registroSaldo.CodigoItem;
                // Each ICMS total is zeroed based on its quantity, not on its own value:
                // QtdInicial -2 with IcmsTotalInicial 15.30 writes 0 and 0, while QtdInicial 5
                // with 15.30 writes 5 and 15.30.
                _qtdInicial.Value = registroSaldo.QtdInicial <= 0 ? 0 : registroSaldo.QtdInicial;
                _icmsTotalInicial.Value = registroSaldo.QtdInicial <= 0 ? 0 : registroSaldo.IcmsTotalInicial;
                _qtdFim.Value = registroSaldo.QtdFinal <= 0 ? 0 : registroSaldo.QtdFinal;
                _icmsTotalFim.Value = registroSaldo.QtdFinal <= 0 ? 0 : registroSaldo.IcmsTotalFinal;
                // All five fields are reassigned just above, so no value from the previous balance
                // entry leaks into this line.
                AppendLine(stringBuilder);
            }
        }

    }

    /// <summary>
    /// Emits one '1200' line per document item whose model code is in
    /// ModeloDocumentosNaoEletronicos.
    /// </summary>
    public class Registro1200 : Registro
    {
        private readonly IRessarcimentoCat42Store _ressarcimentoCat42fiscalStore;

        private readonly global::GaldeZa.DI.Sped.Campos.Alpha _chaveNfe = new global::GaldeZa.DI.Sped.Campos.Alpha("CHV_NFE", 44);
        private readonly global::GaldeZa.DI.Sped.Campos.NumericoData _dataDocumento = new global::GaldeZa.DI.Sped.Campos.NumericoData("DATA", true);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _numeroItem = new global::GaldeZa.DI.Sped.Campos.Numerico("NUMERO_ITEM", 1, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _indicadorOperacao = new global::GaldeZa.DI.Sped.Campos.Numerico("IND_OPER", 1, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Alpha _codigoItem = new global::GaldeZa.DI.Sped.Campos.Alpha("COD_ITEM", 60, false, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Alpha _cfop = new global::GaldeZa.DI.Sped.Campos.Alpha("CFOP", 4, false, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _qtd = new global::GaldeZa.DI.Sped.Campos.Numerico("QTD", 19, false, scale: 3);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _icmsTotal = new global::GaldeZa.DI.Sped.Campos.Numerico("ICMS_TOT", 19, false, scale: 2);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _valorConfronto = new global::GaldeZa.DI.Sped.Campos.Numerico("VL_CONFR", 19, false, scale: 2);
        /// <summary>
        /// COD_LEGAL here is a numeric field of length 1. In 1100 it is an Alpha field of length
        /// 255.
        /// </summary>
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _codigoLegal = new global::GaldeZa.DI.Sped.Campos.Numerico("COD_LEGAL", 1,false, scale: 0);

        public Registro1200(IRessarcimentoCat42Store ressarcimentoCat42fiscalStore) : base("1200")
        {
            _ressarcimentoCat42fiscalStore = ressarcimentoCat42fiscalStore;

            NotIncludeLineDelimiter = true;
            NewLineCharacter = "\r\n";

            AddFields();
        }

        /// <summary>
        /// Public and static, so this is the same filter list for every instance. Append passes it
        /// to SomenteModelos.
        /// </summary>
        public static readonly string[] ModeloDocumentosNaoEletronicos = new[] {"2D"};

        private void AddFields()
        {
            AddField(_chaveNfe);
            AddField(_dataDocumento);
            AddField(_numeroItem);
            AddField(_indicadorOperacao);
            AddField(_codigoItem);
            AddField(_cfop);
            AddField(_qtd);
            AddField(_icmsTotal);
            AddField(_valorConfronto);
            AddField(_codigoLegal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only documents matching the listed model codes are written. Those matching 1100's
            // list go to that record instead.
            var documentosFiscais = _ressarcimentoCat42fiscalStore.DocumentosFiscais.SomenteModelos(ModeloDocumentosNaoEletronicos);
           
            foreach (var documento in documentosFiscais)
            {
                _chaveNfe.Value = documento.ChaveAcesso;
                _dataDocumento.Value = (object) documento.DataMov;
                _numeroItem.Value = (object) documento.SequencialItem;
                _indicadorOperacao.Value = (object) documento.IndOper;
                _codigoItem.Value = documento.Item;
                _cfop.Value = documento.CFOP;
                _qtd.Value = (object) documento.Quantidade;
                // Absolute values are written, so an ICMS total of -12.50 appears as 12.50. The
                // same applies to the confrontation value below.
                _icmsTotal.Value = (object) Math.Abs(documento.ValorIcmsTotal);
                _valorConfronto.Value = (object) Math.Abs(documento.ValorConfronto);

                // CodLegal -1 is treated as "no legal code". The field is explicitly set to null
                // because fields are reused across iterations and would otherwise keep the
                // previous document's code.
                if (documento.CodLegal != -1)
                {
                    _codigoLegal.Value = (object) documento.CodLegal;
                }
                else
                {
                    _codigoLegal.Value = null;
                }
                
                AppendLine(stringBuilder);
            }
        }
    }

    /// <summary>
    /// Groups the three records over one store. The list holds 1050, then 1100, then 1200.
    /// </summary>
    public class Bloco1 : Bloco
    {
        public Bloco1(IRessarcimentoCat42Store ressarcimentoCat42fiscalStore)
        {
            Registros = new List<IRegistro>
            {
                new Registro1050(ressarcimentoCat42fiscalStore),
                new Registro1100(ressarcimentoCat42fiscalStore),
                new Registro1200(ressarcimentoCat42fiscalStore),
            };
        }
    }

    /// <summary>
    /// Emits one '1100' line per document item whose model code is in ModeloDocumentosEletronicos.
    /// It differs from 1200 in how zero totals and legal codes are written.
    /// </summary>
    public class Registro1100 : Registro
    {
        private readonly IRessarcimentoCat42Store _ressarcimentoCat42fiscalStore;

        private readonly global::GaldeZa.DI.Sped.Campos.Alpha _chaveNfe = new global::GaldeZa.DI.Sped.Campos.Alpha("CHV_NFE", 44);
        private readonly global::GaldeZa.DI.Sped.Campos.NumericoData _dataDocumento = new global::GaldeZa.DI.Sped.Campos.NumericoData("DATA", true);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _numeroItem = new global::GaldeZa.DI.Sped.Campos.Numerico("NUMERO_ITEM", 1, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _indicadorOperacao = new global::GaldeZa.DI.Sped.Campos.Numerico("IND_OPER", 1, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Alpha _codigoItem = new global::GaldeZa.DI.Sped.Campos.Alpha("COD_ITEM", 60, false, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Alpha _cfop = new global::GaldeZa.DI.Sped.Campos.Alpha("CFOP", 4, false, true);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _qtd = new global::GaldeZa.DI.Sped.Campos.Numerico("QTD", 19, false, scale: 3);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _icmsTotal = new global::GaldeZa.DI.Sped.Campos.Numerico("ICMS_TOT", 19, false, scale: 2);
        private readonly global::GaldeZa.DI.Sped.Campos.Numerico _valorConfronto = new global::GaldeZa.DI.Sped.Campos.Numerico("VL_CONFR", 19, false, scale: 2);
        private readonly global::GaldeZa.DI.Sped.Campos.Alpha _codigoLegal = new global::GaldeZa.DI.Sped.Campos.Alpha("COD_LEGAL", 255);
        
        public Registro1100(IRessarcimentoCat42Store ressarcimentoCat42fiscalStore) : base("1100")
        {
            _ressarcimentoCat42fiscalStore = ressarcimentoCat42fiscalStore;

            NotIncludeLineDelimiter = true;
            NewLineCharacter = "\r\n";

            AddFields();
        }

        /// <summary>
        /// Model codes for this record. A document matches if SomenteModelos finds its model among
        /// these.
        /// </summary>
        public static readonly string[] ModeloDocumentosEletronicos = {"55", "65", "59"};
        
        private void AddFields()
        {
            AddField(_chaveNfe);
            AddField(_dataDocumento);
            AddField(_numeroItem);
            AddField(_indicadorOperacao);
            AddField(_codigoItem);
            AddField(_cfop);
            AddField(_qtd);
            AddField(_icmsTotal);
            AddField(_valorConfronto);
            AddField(_codigoLegal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var documentosFiscais = _ressarcimentoCat42fiscalStore.DocumentosFiscais.SomenteModelos(ModeloDocumentosEletronicos);
            // Sentinel values compared against CodLegal below: -1 means not found, and 0 is the
            // code that is suppressed for entries.
            var codLegalNaoEncotrado = -1;
            var codLegalZero = 0;
            foreach (var documento in documentosFiscais)
            {
                _chaveNfe.Value = documento.ChaveAcesso;
                _dataDocumento.Value = (object) documento.DataMov;
                _numeroItem.Value = (object) documento.SequencialItem;
                _indicadorOperacao.Value = (object) documento.IndOper;
                // The item code is cut with MaxLength(60) to fit the 60-length COD_ITEM field.
                // Record 1200 assigns it without this step.
                _codigoItem.Value =  documento.Item.MaxLength(60);
                _cfop.Value = documento.CFOP;
                _qtd.Value = (object) documento.Quantidade;

                // Three cases: a nonzero ICMS writes its absolute value (-8.40 gives 8.40). A zero
                // with IndOper 0 writes 0. A zero with any other IndOper writes null.
                var icms = Math.Abs(documento.ValorIcmsTotal);
                if (icms > 0)
                {
                    _icmsTotal.Value = (object) icms;
                }
                else if (documento.IndOper == 0 && icms == 0)
                {
                    _icmsTotal.Value = (object) 0m;
                }
                else
                {
                    _icmsTotal.Value = null;
                }

                // Unlike ICMS, a zero confrontation value is always written as null, whatever
                // IndOper is.
                var confronto = Math.Abs(documento.ValorConfronto);
                if (confronto > 0)
                {
                    _valorConfronto.Value = (object) confronto;
                }
                else
                {
                    _valorConfronto.Value = null;
                }

                // True only when the operation equals IndOper.Entrada and the legal code is 0.
                var envioZerado = documento.IndOper == (int) IndOper.Entrada && documento.CodLegal == codLegalZero;
                // CodLegal -1, or 0 on an IndOper.Entrada document, writes null. A 0 on any other
                // operation is written as 0, and other codes are written as they are.
                if (documento.CodLegal == codLegalNaoEncotrado || envioZerado)
                {
                    _codigoLegal.Value = null;
                }
                else
                {
                    _codigoLegal.Value = (object) documento.CodLegal;
                }
                
                // Every field has been assigned on every path above, so this line never carries
                // values from the previous document.
                AppendLine(stringBuilder);
            }
        }
    }
}
