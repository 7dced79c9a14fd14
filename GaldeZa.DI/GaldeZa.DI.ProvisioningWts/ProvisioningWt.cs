/*
 * Maps one tax provisioning setting onto a TableAdapter table, together with its list of account
 * lines. A setting is keyed in validation by entity and withheld tax type. The constructor hooks
 * handlers into the adapter's events. Before add or update, Validar checks for a duplicate
 * setting, duplicate account lines and required fields, and throws an Exception with a Portuguese
 * message at the first failure. After a select, AcctCodes is reloaded by the header Id. After add
 * or update, the header Id is stamped onto every line and the lines go to SaveLines; before
 * remove, every line is marked removed and saved the same way.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;

#endregion

namespace GaldeZa.DI.ProvisioningWts {
    public class ProvisioningWt : TableAdapter {
        /// <summary>
        /// Each field takes its column name from FieldsName and its label from FieldsDescription.
        /// The FieldsName values are also passed as filter keys to DBTaxOne.GetAll, so renaming one
        /// changes both the column and those lookups.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_TaxTypeId = new TableAdapterField(FieldsName.TaxTypeId, FieldsDescription.TaxTypeId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_CardCode= new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 40);
        private readonly TableAdapterField m_CardName= new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        private readonly TableAdapterField m_SourceCardCode= new TableAdapterField(FieldsName.SourceCardCode, FieldsDescription.SourceCardCode, 40);
        private readonly TableAdapterField m_CfopCode = new TableAdapterField(FieldsName.CfopCode, FieldsDescription.CfopCode, 4);
        private readonly TableAdapterField m_ModelId = new TableAdapterField(FieldsName.ModelId, FieldsDescription.ModelId, System.Data.DbType.Int16);
        private readonly TableAdapterField m_TaxCode= new TableAdapterField(FieldsName.TaxCode, FieldsDescription.TaxCode, 20);
        private readonly TableAdapterField m_LineMemo= new TableAdapterField(FieldsName.LineMemo, FieldsDescription.LineMemo, 50);
        private readonly TableAdapterField m_CodReceita= new TableAdapterField(FieldsName.CodReceita, FieldsDescription.CodReceita, 60);

        private readonly TableAdapterField m_ControlAccountCode = new TableAdapterField(FieldsName.ControlAccountCode, FieldsDescription.ControlAccountCode, 15);
        private readonly TableAdapterField m_ControlAccountName= new TableAdapterField(FieldsName.ControlAccountName, FieldsDescription.ControlAccountName, 60);

        private readonly TableAdapterField m_SeqCode= new TableAdapterField(FieldsName.SeqCode, FieldsDescription.SeqCode, System.Data.DbType.Int32);
        private readonly TableAdapterField m_SeqName= new TableAdapterField(FieldsName.SeqName, FieldsDescription.SeqName, 8);
        private readonly TableAdapterField m_GroupNum= new TableAdapterField(FieldsName.GroupNum, FieldsDescription.GroupNum, System.Data.DbType.Int32);
        private readonly TableAdapterField m_PymntGroup= new TableAdapterField(FieldsName.PymntGroup, FieldsDescription.PymntGroup, 100);
        private readonly TableAdapterField m_PayMethCod= new TableAdapterField(FieldsName.PayMethCod, FieldsDescription.PayMethCod, 100);
        private readonly TableAdapterField m_Descript= new TableAdapterField(FieldsName.Descript, FieldsDescription.Descript, 100);

        /// <summary>
        /// This class only stores the grouping flags, cost-center codes and project below; Validar
        /// checks none of them, so any combination can be saved.
        /// </summary>
        private readonly TableAdapterField m_GroupByLCMCostCenter = new TableAdapterField(FieldsName.GroupByLCMCostCenter, FieldsDescription.GroupByLCMCostCenter, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_OcrCode = new TableAdapterField(FieldsName.OcrCode, FieldsDescription.OcrCode, 8);
        private readonly TableAdapterField m_OcrCode2 = new TableAdapterField(FieldsName.OcrCode2, FieldsDescription.OcrCode2, 8);
        private readonly TableAdapterField m_OcrCode3 = new TableAdapterField(FieldsName.OcrCode3, FieldsDescription.OcrCode3, 8);
        private readonly TableAdapterField m_OcrCode4 = new TableAdapterField(FieldsName.OcrCode4, FieldsDescription.OcrCode4, 8);
        private readonly TableAdapterField m_OcrCode5 = new TableAdapterField(FieldsName.OcrCode5, FieldsDescription.OcrCode5, 8);
        private readonly TableAdapterField m_GroupByBusinessPartner = new TableAdapterField(FieldsName.GroupByBusinessPartner, FieldsDescription.GroupByBusinessPartner, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_GroupByProject = new TableAdapterField(FieldsName.GroupByProject, FieldsDescription.GroupByProject, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_Project = new TableAdapterField(FieldsName.Project, FieldsDescription.Project, 40);
        private readonly TableAdapterField m_GroupByBranch = new TableAdapterField(FieldsName.GroupByBranch, FieldsDescription.GroupByBranch, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_GroupByAccountCode = new TableAdapterField(FieldsName.GroupByAccountCode, FieldsDescription.GroupByAccountCode, System.Data.DbType.Boolean);

        //NT10513 - Gerar NF como esboço se for de imposto
        private readonly TableAdapterField m_GenerateLikeDraft = new TableAdapterField(FieldsName.GenerateLikeDraft, FieldsDescription.GenerateLikeDraft, System.Data.DbType.Boolean);

        /// <summary>
        /// Passed to the base constructor; the account lines live in the separate table named by
        /// ProvisioningWtAcctCode.Definition.
        /// </summary>
        public struct Definition {
            public static readonly string TableName = "ProvisioningWt";
        }

        /// <summary>
        /// Column names; EntityId and TaxTypeId are used as the GetAll filter in
        /// ValidarDuplicidade, and ProvisioningWtAcctCode.FieldsName.ProvisioningWtId filters the
        /// line lookup.
        /// </summary>
        public struct FieldsName {
            public static readonly string Id = "Id";
            public static readonly string TaxTypeId = "TaxTypeId";
            public static readonly string EntityId = "EntityId";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName"; //NT10053 - Nome do Cliente
            public static readonly string SourceCardCode = "SourceCardCode";
            public static readonly string CfopCode = "CfopCode";
            public static readonly string ModelId = "ModelId";
            public static readonly string TaxCode = "TaxCode";
            public static readonly string LineMemo = "LineMemo";
            public static readonly string CodReceita = "CodReceita";

            public static readonly string ControlAccountCode = "ControlAccountCode";
            public static readonly string ControlAccountName = "ControlAccountName";

            public static readonly string SeqCode = "SeqCode";
            public static readonly string SeqName = "SeqName";
            public static readonly string GroupNum = "GroupNum";
            public static readonly string PymntGroup = "PymntGroup";
            public static readonly string PayMethCod = "PayMethCod";
            public static readonly string Descript = "Descript";

            public static readonly string GroupByLCMCostCenter = "GroupByLCMCostCenter";
            public static readonly string OcrCode = "OcrCode";
            public static readonly string OcrCode2 = "OcrCode2";
            public static readonly string OcrCode3 = "OcrCode3";
            public static readonly string OcrCode4 = "OcrCode4";
            public static readonly string OcrCode5 = "OcrCode5";
            public static readonly string GroupByBusinessPartner = "GroupByBusinessPartner";
            public static readonly string GroupByProject = "GroupByProject";
            public static readonly string Project = "Project";
            public static readonly string GroupByBranch = "GroupByBranch";
            public static readonly string GroupByAccountCode = "GroupByAccountCode"; //NT4996 - Agrupar por Conta Contábil

            public static readonly string GenerateLikeDraft = "GenerateLikeDraft"; //NT10513 - Gerar NF como esboço se for de imposto
        }

        /// <summary>
        /// Portuguese display labels, one per column; Id and GroupNum share the same label text.
        /// </summary>
        public struct FieldsDescription {
            public static readonly string Id = "Código";
            public static readonly string TaxTypeId = "Imposto Retido";
            public static readonly string EntityId = "Entidade";
            public static readonly string CardCode = "Parceiro";
            public static readonly string CardName = "Nome do Parceiro"; //NT10053 - Nome do Cliente
            public static readonly string SourceCardCode = "Nome do Parceiro de Origem";
            public static readonly string CfopCode = "CFOP";
            public static readonly string ModelId = "Modelo de Nota Fiscal";
            public static readonly string TaxCode = "Código do Imposto (Linha)";
            public static readonly string LineMemo = "Observação do Diário";
            public static readonly string CodReceita = "Código da Receita";

            public static readonly string ControlAccountCode = "Conta Controle";
            public static readonly string ControlAccountName = "Nome da Conta Controle";

            public static readonly string SeqCode = "Cód sequência";
            public static readonly string SeqName = "Sequência";
            public static readonly string GroupNum = "Código";
            public static readonly string PymntGroup = "Condição de Pagamento";
            public static readonly string PayMethCod = "Cod. Forma De Pagamento";
            public static readonly string Descript = "Desc. Forma de Pagamento";

            public static readonly string GroupByLCMCostCenter = "Considerar Centro de Custo do LCM ao Agrupar";
            public static readonly string OcrCode = "Centro de Custo 1";
            public static readonly string OcrCode2 = "Centro de Custo 2";
            public static readonly string OcrCode3 = "Centro de Custo 3";
            public static readonly string OcrCode4 = "Centro de Custo 4";
            public static readonly string OcrCode5 = "Centro de Custo 5";
            public static readonly string GroupByBusinessPartner = "Considerar PN ao Agrupar";
            public static readonly string GroupByProject = "Considerar Projeto ao Agrupar";
            public static readonly string Project = "Projeto";
            public static readonly string GroupByBranch = "Considerar Filial ao Agrupar";
            public static readonly string GroupByAccountCode = "Considerar Conta Contabil ao Agrupar"; //NT4996 - Agrupar por Conta Contábil
            public static readonly string GenerateLikeDraft = "Gerar NF de Esboço"; //NT10513 - Gerar NF como esboço se for de imposto
        }

        /// <summary>
        /// Handlers are attached once per instance, and OnAfterAdd and OnAfterUpdate share one
        /// handler. AcctCodes starts as an empty list so Validar and the save handlers can run on a
        /// new record that has never been selected.
        /// </summary>
        public ProvisioningWt() : base(Definition.TableName, false) {
            OnBeforeUpdate += OnOnBeforeUpdate;
            OnBeforeAdd += OnOnBeforeAdd;
            OnBeforeRemove += ProvisioningWt_OnBeforeRemove;
            OnAfterAdd += ProvisioningWt_OnAfterSave;
            OnAfterUpdate += ProvisioningWt_OnAfterSave;
            OnAfterSelect += ProvisioningWt_OnAfterSelect;
            AcctCodes = new List<ProvisioningWtAcctCode>();
            JournalEntries = new List<ProvisioningJournalEntry>();
        }

        /// <summary>
        /// Add and update go through the same Validar; an exception thrown there is not caught in
        /// this handler.
        /// </summary>
        private void OnOnBeforeAdd(object sender, TableAdapterEventArgs tableAdapterEventArgs) {
            Validar();
        }

        private void OnOnBeforeUpdate(object sender, TableAdapterEventArgs tableAdapterEventArgs) {
            Validar();
        }

        /// <summary>
        /// Reassigns AcctCodes with the lines whose ProvisioningWtId equals this header's Id, so
        /// any in-memory edits to the previous list are dropped on every select.
        /// </summary>
        private void ProvisioningWt_OnAfterSelect(object Sender, TableAdapterEventArgs e) {
            AcctCodes = DBTaxOne.GetAll<ProvisioningWtAcctCode>(new KeyValuePair<string, object>(ProvisioningWtAcctCode.FieldsName.ProvisioningWtId, Id));
        }

        /// <summary>
        /// Validar is not attached to removal, so a setting can be removed without any account
        /// lines. Each line is stamped with the header Id and set to seRemoved, and then the whole
        /// list is handed to SaveLines in one call.
        /// </summary>
        private void ProvisioningWt_OnBeforeRemove(object Sender, TableAdapterEventArgs e) {
            AcctCodes.ForEach(c => c.ProvisioningWtId = Id);
            AcctCodes.ForEach(c => c.StateRecord = eState.seRemoved);
            SaveLines(AcctCodes);
        }

        /// <summary>
        /// Runs after the header is added or updated, so the Id stamped onto each line is the
        /// header's Id as it stands once the header is saved. Lines added in memory before the
        /// first save get their ProvisioningWtId here.
        /// </summary>
        private void ProvisioningWt_OnAfterSave(object Sender, TableAdapterEventArgs e) {
            AcctCodes.ForEach(c => c.ProvisioningWtId = Id);
            SaveLines(AcctCodes);
        }

        /// <summary>
        /// The checks run in a fixed order: duplicate setting, duplicate account lines, CardCode,
        /// EntityId, TaxCode, CfopCode, then at least one live account line. The first failure
        /// throws and the later checks are skipped. CardCode uses IsNullOrEmpty, so a
        /// whitespace-only partner code passes, while TaxCode and CfopCode reject whitespace.
        /// </summary>
        private void Validar() {
            ValidarDuplicidade();
            ValidarDuplicidadeConta();
            if (string.IsNullOrEmpty(CardCode)) {
                throw new Exception("O código do parceiro do imposto não pode ser vazio.");
            }

            // Zero is treated as no entity, since the Int32 property has no null.
            if (EntityId == 0) {
                throw new Exception("O código da empresa não pode ser vazio.");
            }

            if (string.IsNullOrWhiteSpace(TaxCode)) {
                throw new Exception("O código do imposto é obrigatório.");
            }

            if (string.IsNullOrWhiteSpace(CfopCode)) {
                throw new Exception("O código do CFOP é obrigatório.");
            }

            // Counts lines whose AcctCode differs from string.Empty and that are not marked
            // seRemoved. For example, one removed line plus one blank line give zero and throw.
            // The header-state condition lets a header that is itself marked seRemoved pass.
            if (AcctCodes.Count(c => c.AcctCode != string.Empty && c.StateRecord != eState.seRemoved) == 0 && StateRecord != eState.seRemoved) {
                throw new Exception("Deve haver ao menos uma conta contábil para o tipo do imposto.");
            }
        }

        /// <summary>
        /// Skipped when StateRecord is seUpdated, so an existing setting is not rejected as its own
        /// duplicate. Otherwise any stored row with the same EntityId and TaxTypeId makes it throw.
        /// </summary>
        private void ValidarDuplicidade() {
            if (StateRecord == eState.seUpdated) return;

            var settings = DBTaxOne.GetAll<ProvisioningWt>(
                                                           new KeyValuePair<string, object>(FieldsName.EntityId, EntityId),
                                                           new KeyValuePair<string, object>(FieldsName.TaxTypeId, TaxTypeId))
                .ToList();

            if (!settings.Any()) {
                return;
            }

            // Only the first match is reported; its TaxTypeId equals this record's because
            // TaxTypeId was part of the filter.
            var settingProvisioningWt = settings.First();

            throw new Exception("O imposto " + ObterDescricaoDoImposto(settingProvisioningWt.TaxTypeId) + " já está configurado para essa entidade!");
        }

        /// <summary>
        /// Live lines are grouped by code, name and ProvisioningWtId together, so the same code
        /// under two different names is not a duplicate. Example: lines (1.01, Cash, 7), (1.01,
        /// Cash, 7) and (2.01, Banks, 7) give one group of two for 1.01, and the message names 1.01
        /// - Cash.
        /// </summary>
        private void ValidarDuplicidadeConta() {
            var contaJaUtilizada = AcctCodes.Where(a => a.StateRecord != eState.seRemoved)
                                            .GroupBy(x => new { x.AcctCode, x.AcctName, x.ProvisioningWtId })
                                            .Where(g => g.Count() > 1)
                                            .Select(g => new { g.Key.AcctCode, g.Key.AcctName }).ToList();

            if (!contaJaUtilizada.Any()) {
                return;
            }

            var conta = contaJaUtilizada.First();

            throw new Exception("A conta " + conta.AcctCode + " - " + conta.AcctName + " já foi configurada para o imposto " + ObterDescricaoDoImposto(TaxTypeId) + "!");
        }

        /// <summary>
        /// Looks up WtType rows by Id and returns the first row's Description, or null when none
        /// matches. Both callers concatenate the result with +, so a missing type leaves an empty
        /// gap in the message rather than failing.
        /// </summary>
        private string ObterDescricaoDoImposto(int provisioningWtTaxTypeId) {
            return DBTaxOne.GetAll<WtType>(new KeyValuePair<string, object>(WtType.FieldsName.Id, provisioningWtTaxTypeId)).FirstOrDefault()?.Description;
        }

        /// <summary>
        /// this() runs first, so the handlers and the empty lists are in place before CopyBy is
        /// called with the source instance.
        /// </summary>
        public ProvisioningWt(ProvisioningWt pSettingTaxPartner) : this() {
            CopyBy(pSettingTaxPartner);
        }

        #region Propriedades

        /// <summary>
        /// The value every account line's ProvisioningWtId is set to on save and remove, and the
        /// key the lines are loaded by after a select.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }

        public int TaxTypeId { get => m_TaxTypeId.GetInt32(); set => m_TaxTypeId.Value = value; }

        public int EntityId { get => m_EntityId.GetInt32(); set => m_EntityId.Value = value; }

        public string CardCode { get => m_CardCode.GetString(); set => m_CardCode.Value = value; }

        public string CardName { get => m_CardName.GetString(); set => m_CardName.Value = value; }

        public string SourceCardCode { get => m_SourceCardCode.GetString(); set => m_SourceCardCode.Value = value; }

        public string CfopCode { get => m_CfopCode.GetString(); set => m_CfopCode.Value = value; }

        /// <summary>
        /// short matches the Int16 type declared for m_ModelId.
        /// </summary>
        public short ModelId { get => m_ModelId.GetInt16(); set => m_ModelId.Value = value; }

        public string TaxCode { get => m_TaxCode.GetString(); set => m_TaxCode.Value = value; }

        public string LineMemo { get => m_LineMemo.GetString(); set => m_LineMemo.Value = value; }
        public string CodReceita { get => m_CodReceita.GetString(); set => m_CodReceita.Value = value; }
        public string ControlAccountCode { get => m_ControlAccountCode.GetString(); set => m_ControlAccountCode.Value = value; }
        public string ControlAccountName { get => m_ControlAccountName.GetString(); set => m_ControlAccountName.Value = value; }

        public int SeqCode { get => m_SeqCode.GetInt32(); set => m_SeqCode.Value = value; }

        public string SeqName { get => m_SeqName.GetString(); set => m_SeqName.Value = value; }

        public int GroupNum { get => m_GroupNum.GetInt32(); set => m_GroupNum.Value = value; }

        public string PymntGroup { get => m_PymntGroup.GetString(); set => m_PymntGroup.Value = value; }

        public string PayMethCod { get => m_PayMethCod.GetString(); set => m_PayMethCod.Value = value; }

        public string Descript { get => m_Descript.GetString(); set => m_Descript.Value = value; }

        public bool GroupByLCMCostCenter { get => m_GroupByLCMCostCenter.GetBool(); set => m_GroupByLCMCostCenter.Value = value; }

        public string OcrCode { get => m_OcrCode.GetString(); set => m_OcrCode.Value = value; }

        public string OcrCode2 { get => m_OcrCode2.GetString(); set => m_OcrCode2.Value = value; }
        public string OcrCode3 { get => m_OcrCode3.GetString(); set => m_OcrCode3.Value = value; }
        public string OcrCode4 { get => m_OcrCode4.GetString(); set => m_OcrCode4.Value = value; }
        public string OcrCode5 { get => m_OcrCode5.GetString(); set => m_OcrCode5.Value = value; }
        public bool GroupByBusinessPartner { get => m_GroupByBusinessPartner.GetBool(); set => m_GroupByBusinessPartner.Value = value; }

        public bool GroupByProject { get => m_GroupByProject.GetBool(); set => m_GroupByProject.Value = value; }

        public string Project { get => m_Project.GetString(); set => m_Project.Value = value; }

        public bool GroupByBranch { get => m_GroupByBranch.GetBool(); set => m_GroupByBranch.Value = value; }

        public bool GroupByAccountCode { get => m_GroupByAccountCode.GetBool(); set => m_GroupByAccountCode.Value = value; } //NT4996 - Agrupar por Conta Contábil

        //NT10513 - Gerar NF como esboço se for de imposto
        public bool GenerateLikeDraft { get => m_GenerateLikeDraft.GetBool(); set => m_GenerateLikeDraft.Value = value; } 

        /// <summary>
        /// Not backed by a TableAdapterField, because the lines are stored in their own table. They
        /// reach the database only through the select, save and remove handlers above, so a list
        /// assigned from outside is what the next save passes to SaveLines.
        /// </summary>
        public List<ProvisioningWtAcctCode> AcctCodes { get; set; }

        public List<ProvisioningJournalEntry> JournalEntries { get; set; }

        #endregion
    }
}
