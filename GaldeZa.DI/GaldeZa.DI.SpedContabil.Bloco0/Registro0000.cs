/*
 * Builds the opening record "0000" of the accounting bookkeeping file and sits at the root of the
 * block-0 record tree. The constructor runs three steps in order. It first creates the child
 * records: Registro0001, which builds 0007 and 0035 in turn, and then a Registro0990 that is given
 * this record. It then fills every field value from the shared IContabilStore. Finally it
 * registers only the fields that the store's ECD layout code calls for. Append writes this
 * record's own line and then asks each child, in the order they were added, to write itself.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;
namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Registro0000 : Registro
    {
        /// <summary>
        /// The store and its Entidade, ParametroSpedContabil and VigenciaDoVinculoDoPlanoDeContas
        /// are dereferenced in SetFields without null checks, so any of them being null throws
        /// during construction.
        /// </summary>
        public Registro0000(IContabilStore contabilStore) : base("0000")
        {
            _contabilStore = contabilStore;
            AddRecords();
            SetFields();
            AddFields();
        }
        /// <summary>
        /// Registro0001 is added before Registro0990, so Append emits the whole 0001 subtree first
        /// and the 0990 line last. Registro0990 receives this record itself rather than the store.
        /// </summary>
        private void AddRecords()
        {
            AddRecord<Registro0001>(new Registro0001(_contabilStore));
            AddRecord(new Registro0990(this));
        }

        /// <summary>
        /// Assigns values to every field, including fields the chosen layout never registers. Those
        /// values are simply not part of this record's field list, so one method serves all
        /// layouts.
        /// </summary>
        private void SetFields()
        {
            var parametro = _contabilStore.ParametroSpedContabil;
            var entidade = _contabilStore.Entidade;

            DT_INI.Value = _contabilStore.DataInicial;
            DT_FIN.Value = _contabilStore.DataFinal;
            // The name is upper-cased with the current culture's rules, and a null RazaoSocial
            // throws here.
            NOME.Value = entidade.RazaoSocial.ToUpper();
            CNPJ.Value = _contabilStore.ObterCNPJMatriz();
            UF.Value = entidade.UF;
            IE.Value = entidade.IE.NoSimbols();
            // Only a null Municipio or a null CodigoIBGE falls back to an empty string. The ?. on
            // the store itself has no effect here, because the store was already dereferenced a
            // few lines above.
            COD_MUN.Value = _contabilStore?.Municipio?.CodigoIBGE ?? string.Empty;
            IM.Value = entidade.IM.NoSimbols();
            // A stored "-1" becomes an empty field, and any other text passes through unchanged.
            // IndicadorSituacaoEsp must not be null, because Equals is called on it.
            IND_SIT_ESP.Value = parametro.IndicadorSituacaoEsp.Equals("-1")
                ? string.Empty
                : parametro.IndicadorSituacaoEsp;
            IND_SIT_INI_PER.Value = parametro.IndSitIniPeriodoId;
            IND_NIRE.Value = parametro.IndPossuiNire;
            IND_FIN_ESC.Value = parametro.IndFinalidadeEscritId;
            COD_HASH_SUB.Value = parametro.CodHash.GetEmptyIfNull();

            NIRE_SUBST.Value = parametro.NireSubstituida.GetEmptyIfNull();
            // IND_EMP_GRD_PRT and IND_GRANDE_PORTE both take the same parameter. Only Layout3
            // emits IND_EMP_GRD_PRT, while Layout4 and every later branch emit IND_GRANDE_PORTE.
            IND_EMP_GRD_PRT.Value = parametro.IndEmpresaGrandePorte;
            IND_GRANDE_PORTE.Value = parametro.IndEmpresaGrandePorte;
            TIP_ECD.Value = parametro.TipoECDId;
            // A null or empty CodSCP is stored as null rather than as an empty string, and a
            // non-empty code passes unchanged.
            COD_SCP.Value = string.IsNullOrEmpty(parametro.CodSCP)
                ? null
                : parametro.CodSCP;

            // IDENT_MF is always "N". The following lines map booleans to "S"/"N" or "1"/"0"; for
            // example, EscrituracaoDesentralizada true gives IND_CENTRALIZADA "1", and
            // HouveMudancaPlanoContas false gives IND_MUDANC_PC "0".
            IDENT_MF.Value = "N";
            IND_ESC_CONS.Value = parametro.ConglomeradosEconomicos ? "S" : "N";
            IND_CENTRALIZADA.Value = parametro.EscrituracaoDesentralizada ? "1" : "0";
            IND_MUDANC_PC.Value = parametro.HouveMudancaPlanoContas ? "1" : "0";
            // COD_PLAN_REF receives TributacaoLucro only when ContasVinculadas has at least one
            // entry. With an empty list, the field keeps whatever value it was constructed with.
            var contaVinculada = _contabilStore.VigenciaDoVinculoDoPlanoDeContas.ContasVinculadas.FirstOrDefault();
            if (contaVinculada != null)
            {
                COD_PLAN_REF.Value = _contabilStore.VigenciaDoVinculoDoPlanoDeContas.TributacaoLucro;
            }
        }

        /// <summary>
        /// Chooses the field list from CodigoLayoutEcd. Any code whose integer value is 2 or less
        /// gets 10 fields, Layout3 gets 16, Layout4 gets 19, and Layouts 5, 6 and 7 share one
        /// 19-field list. Any code not matched by these tests falls through to the 22-field list,
        /// which adds IND_CENTRALIZADA, IND_MUDANC_PC and COD_PLAN_REF.
        /// </summary>
        private void AddFields()
        {
            if ((int)_contabilStore.CodigoLayoutEcd <= 2)
            {
                AddFieldsLayout1Ate2013();
            }
            else if (_contabilStore.CodigoLayoutEcd == VersaoECDLayoutEnum.Layout3)
            {
                AddFields2Layout2013e2014();
            }
            else if (_contabilStore.CodigoLayoutEcd == VersaoECDLayoutEnum.Layout4)
            {
                AddFields4Layout2015();
            }
            else if (_contabilStore.CodigoLayoutEcd == VersaoECDLayoutEnum.Layout5)
            {
                AddFields5Layout2016();
            }
            else if (_contabilStore.CodigoLayoutEcd == VersaoECDLayoutEnum.Layout6)
            {
                AddFields5Layout2016();
            }
            else if (_contabilStore.CodigoLayoutEcd == VersaoECDLayoutEnum.Layout7)
            {
                AddFields5Layout2016();
            }
            else
            {
                AddFields8Layout2019();
            }
        }

        /// <summary>
        /// Writes this record's line before any child, so 0000 precedes the 0001 subtree and the
        /// 0990 line. Children are called with only the builder.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        /// <summary>
        /// Ten fields, ending at IND_SIT_ESP; this layout has no indicator or hash fields beyond
        /// that.
        /// </summary>
        private void AddFieldsLayout1Ate2013()
        {
            AddField(LECD);
            AddField(DT_INI);
            AddField(DT_FIN);
            AddField(NOME);
            AddField(CNPJ);
            AddField(UF);
            AddField(IE);
            AddField(COD_MUN);
            AddField(IM);
            AddField(IND_SIT_ESP);
        }
        /// <summary>
        /// Extends the first list with six fields, IND_SIT_INI_PER through IND_EMP_GRD_PRT, and is
        /// the only list that emits IND_EMP_GRD_PRT.
        /// </summary>
        private void AddFields2Layout2013e2014()
        {
            AddField(LECD);
            AddField(DT_INI);
            AddField(DT_FIN);
            AddField(NOME);
            AddField(CNPJ);
            AddField(UF);
            AddField(IE);
            AddField(COD_MUN);
            AddField(IM);
            AddField(IND_SIT_ESP);
            AddField(IND_SIT_INI_PER);
            AddField(IND_NIRE);
            AddField(IND_FIN_ESC);
            AddField(COD_HASH_SUB);
            AddField(NIRE_SUBST);
            AddField(IND_EMP_GRD_PRT);
        }

        private void AddFields3Layout2014e2015()
        {
            AddField(LECD);
            AddField(DT_INI);
            AddField(DT_FIN);
            AddField(NOME);
            AddField(CNPJ);
            AddField(UF);
            AddField(IE);
            AddField(COD_MUN);
            AddField(IM);
            AddField(IND_SIT_ESP);
            AddField(IND_SIT_INI_PER);
            AddField(IND_NIRE);
            AddField(IND_FIN_ESC);
            AddField(COD_HASH_SUB);
            AddField(NIRE_SUBST);
            AddField(IND_GRANDE_PORTE);
            AddField(TIP_ECD);
            AddField(COD_SCP);
        }

        /// <summary>
        /// Replaces IND_EMP_GRD_PRT with IND_GRANDE_PORTE and adds TIP_ECD, COD_SCP and IDENT_MF,
        /// giving 19 fields.
        /// </summary>
        private void AddFields4Layout2015()
        {
            AddField(LECD);
            AddField(DT_INI);
            AddField(DT_FIN);
            AddField(NOME);
            AddField(CNPJ);
            AddField(UF);
            AddField(IE);
            AddField(COD_MUN);
            AddField(IM);
            AddField(IND_SIT_ESP);
            AddField(IND_SIT_INI_PER);
            AddField(IND_NIRE);
            AddField(IND_FIN_ESC);
            AddField(COD_HASH_SUB);
            AddField(NIRE_SUBST);
            AddField(IND_GRANDE_PORTE);
            AddField(TIP_ECD);
            AddField(COD_SCP);
            AddField(IDENT_MF);
        }

        /// <summary>
        /// Still 19 fields: NIRE_SUBST is removed and IND_ESC_CONS is appended after IDENT_MF.
        /// </summary>
        private void AddFields5Layout2016()
        {
            AddField(LECD);
            AddField(DT_INI);
            AddField(DT_FIN);
            AddField(NOME);
            AddField(CNPJ);
            AddField(UF);
            AddField(IE);
            AddField(COD_MUN);
            AddField(IM);
            AddField(IND_SIT_ESP);
            AddField(IND_SIT_INI_PER);
            AddField(IND_NIRE);
            AddField(IND_FIN_ESC);
            AddField(COD_HASH_SUB);
            AddField(IND_GRANDE_PORTE);
            AddField(TIP_ECD);
            AddField(COD_SCP);
            AddField(IDENT_MF);
            AddField(IND_ESC_CONS);
        }
        /// <summary>
        /// The 2016 list plus IND_CENTRALIZADA, IND_MUDANC_PC and COD_PLAN_REF, for 22 fields in
        /// total. Every layout code not matched earlier in AddFields ends up here.
        /// </summary>
        private void AddFields8Layout2019()
        {
            AddField(LECD);
            AddField(DT_INI);
            AddField(DT_FIN);
            AddField(NOME);
            AddField(CNPJ);
            AddField(UF);
            AddField(IE);
            AddField(COD_MUN);
            AddField(IM);
            AddField(IND_SIT_ESP);
            AddField(IND_SIT_INI_PER);
            AddField(IND_NIRE);
            AddField(IND_FIN_ESC);
            AddField(COD_HASH_SUB);
            AddField(IND_GRANDE_PORTE);
            AddField(TIP_ECD);
            AddField(COD_SCP);
            AddField(IDENT_MF);
            AddField(IND_ESC_CONS);
            AddField(IND_CENTRALIZADA);
            AddField(IND_MUDANC_PC);
            AddField(COD_PLAN_REF);
        }

        #region Campos

        private readonly IContabilStore _contabilStore;
        /// <summary>
        /// LECD is never assigned in SetFields, so its content comes only from this construction,
        /// whose last argument is the text "LECD".
        /// </summary>
        private readonly Campos.Alpha LECD = new Campos.Alpha("LECD", 4, false, true, "LECD");
        private readonly NumericoData DT_INI = new NumericoData("DT_INI", true);
        private readonly NumericoData DT_FIN = new NumericoData("DT_FIN", true);
        private readonly Campos.Alpha NOME = new Campos.Alpha("NOME", 255, false, true);
        private readonly NumericoCodigoIdentificacao CNPJ = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Campos.Alpha UF = new Campos.Alpha("UF", 2, false, true);
        private readonly Campos.Alpha IE = new Campos.Alpha("IE", 255);
        private readonly Campos.Numerico COD_MUN = new Campos.Numerico("COD_MUN", 7, false, false, 0);
        private readonly Campos.Alpha IM = new Campos.Alpha("IM", 255);
        private readonly Campos.Numerico IND_SIT_ESP = new Campos.Numerico("IND_SIT_ESP", 1, false, false, 0);
        private readonly Campos.Numerico IND_SIT_INI_PER = new Campos.Numerico("IND_SIT_INI_PER", 1, true, false, 0);
        private readonly Campos.Numerico IND_NIRE = new Campos.Numerico("IND_NIRE", 1, true, false, 0);
        private readonly Campos.Numerico IND_FIN_ESC = new Campos.Numerico("IND_FIN_ESC", 1, true, false, 0);
        private readonly Campos.Alpha COD_HASH_SUB = new Campos.Alpha("COD_HASH_SUB", 40);
        private readonly Campos.Numerico NIRE_SUBST = new Campos.Numerico("NIRE_SUBST", 11, false, false, 0);
        private readonly Campos.Numerico IND_EMP_GRD_PRT = new Campos.Numerico("IND_EMP_GRD_PRT", 1, true, false, 0);
        private readonly Campos.Numerico IND_GRANDE_PORTE = new Campos.Numerico("IND_GRANDE_PORTE", 1, true, false, 0);
        private readonly Campos.Numerico TIP_ECD = new Campos.Numerico("TIP_ECD", 1, true, false, 0);
        private readonly NumericoCodigoIdentificacao COD_SCP = new NumericoCodigoIdentificacao("COD_SCP", 14, false);
        private readonly Campos.Alpha IDENT_MF = new Campos.Alpha("IDENT_MF", 1, false, true);
        private readonly Campos.Alpha IND_ESC_CONS = new Campos.Alpha("IND_ESC_CONS", 1, false, true);//Ind Escrituração Consolidada
        private readonly Campos.Alpha IND_CENTRALIZADA = new Campos.Alpha("IND_CENTRALIZADA", 1, false, true);//Indicador de Escrituração Centralizada
        private readonly Campos.Alpha IND_MUDANC_PC = new Campos.Alpha("IND_MUDANC_PC", 1, false, true);//Indicador de mudança de Plano de Contas
        private readonly Campos.Alpha COD_PLAN_REF = new Campos.Alpha("COD_PLAN_REF", 1, false, true);//Código da versão do Plano de Contas Referencial
        #endregion
    }
}
