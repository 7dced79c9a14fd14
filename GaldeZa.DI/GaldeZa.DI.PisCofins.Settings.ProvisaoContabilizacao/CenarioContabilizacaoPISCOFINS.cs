/*
 * Maps one accounting-scenario header row to its table and keeps a list of child line rows in step
 * with it. Each column is held in a TableAdapterField and exposed through a typed property. Saving
 * the header, by add or by update, runs one handler that copies the header's Id into every line in
 * the list and then saves the lines. Removing the header calls Remove on each line in the list.
 * The list is filled only by CarregarLinhas or by the caller, so lines must be loaded before a
 * removal if they are to go with the header.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class CenarioContabilizacaoPISCOFINS : TableAdapter
    {
        #region FieldsDefinitions
        /// <summary>
        /// Table name passed to the base constructor; it is static, so it is reachable without an
        /// instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CenarioContabilizacaoPISCOFINS";
        }

        /// <summary>
        /// Column names; each string here is the key a TableAdapterField below is built with, and
        /// CarregarLinhas-style queries on other classes match on the same kind of string.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoCenario = "TipoCenario";
            public static readonly string Status = "Status";
            public static readonly string CodigoProjeto = "CodigoProjeto";
            public static readonly string Observacao = "Observacao";
            public static readonly string TipoDataContabilizacao = "TipoDataContabilizacao";
            public static readonly string RegimeCumulativo = "RegimeCumulativo";
            public static readonly string DiaVencimento = "DiaVencimento";
        }

        /// <summary>
        /// Display labels, paired by member name with the column names when each field is built.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string TipoImpostoId = "Tipo Imposto";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string TipoCenario = "Tipo Cenário";
            public static readonly string Status = "Status";
            public static readonly string CodigoProjeto = "Projeto";
            public static readonly string Observacao = "Observação";
            public static readonly string TipoDataContabilizacao = "Tipo Data Contabilização";
            public static readonly string RegimeCumulativo = "É Regime Cumulativo";
            public static readonly string DiaVencimento = "Dia de Vencimento";
        }
        #endregion

        #region Atributos
        /// <summary>
        /// Only the Id field passes the extra arguments 11, 0, true, true; the other integer fields
        /// give just name, label and DbType.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField _TipoCenario = new TableAdapterField(FieldsName.TipoCenario, FieldsDescription.TipoCenario, DbType.Int32);
        private readonly TableAdapterField _Status = new TableAdapterField(FieldsName.Status, FieldsDescription.Status, DbType.Int32);
        /// <summary>
        /// CodigoProjeto, Observacao and DiaVencimento use the overload with an integer (25, 255
        /// and 2) in place of a DbType, and their properties read them back with GetString.
        /// </summary>
        private readonly TableAdapterField _CodigoProjeto = new TableAdapterField(FieldsName.CodigoProjeto, FieldsDescription.CodigoProjeto, 25);
        private readonly TableAdapterField _Observacao = new TableAdapterField(FieldsName.Observacao, FieldsDescription.Observacao, 255);
        private readonly TableAdapterField _TipoDataContabilizacao = new TableAdapterField(FieldsName.TipoDataContabilizacao, FieldsDescription.TipoDataContabilizacao, DbType.Int32);
        private readonly TableAdapterField _RegimeCumulativo = new TableAdapterField(FieldsName.RegimeCumulativo, FieldsDescription.RegimeCumulativo, DbType.Boolean);
        private readonly TableAdapterField _DiaVencimento = new TableAdapterField(FieldsName.DiaVencimento, FieldsDescription.DiaVencimento, 2);
        #endregion

        #region Construtores
        /// <summary>
        /// Child lines owned by this header. It starts empty and is public and reassignable, so
        /// CarregarLinhas and callers may swap the whole list; the handlers act on whatever list is
        /// here when they fire.
        /// </summary>
        public List<CenarioContabilizacaoPISCOFINSLinha> CenarioContabilizacaoPISCOFINSLinhas = new List<CenarioContabilizacaoPISCOFINSLinha>();
        public CenarioContabilizacaoPISCOFINS()
            : base(Definition.TableName, true)
        {
            // Add and update share one handler, so the lines are re-stamped and saved on every
            // header save, not only the first.
            this.OnAfterAdd += new TableAdapterEventHandler(CenarioContabilizacao_OnAfterSave);
            this.OnAfterUpdate += new TableAdapterEventHandler(CenarioContabilizacao_OnAfterSave);
            this.OnAfterRemove += new TableAdapterEventHandler(CenarioContabilizacao_OnAfterRemove);
        }
        /// <summary>
        /// Sets each line's parent key to this header's Id and only then calls SaveLines, so lines
        /// built before the header had a key are written with it. With an empty list nothing is
        /// written.
        /// </summary>
        private void CenarioContabilizacao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            CenarioContabilizacaoPISCOFINSLinhas.ForEach(c => c.CenarioContabilizacaoPISCOFINSId = Id);
            this.SaveLines(CenarioContabilizacaoPISCOFINSLinhas);
        }
        /// <summary>
        /// Acts only on lines present in the list, so rows never loaded through CarregarLinhas are
        /// not reached from this handler.
        /// </summary>
        private void CenarioContabilizacao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            CenarioContabilizacaoPISCOFINSLinhas.ForEach(c => c.Remove());
        }
        #endregion

        #region Propriedades
        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
        public int TipoCenario { get { return _TipoCenario.GetInt32(); } set { _TipoCenario.Value = value; } }
        public int Status { get { return _Status.GetInt32(); } set { _Status.Value = value; } }
        public string CodigoProjeto { get { return _CodigoProjeto.GetString(); } set { _CodigoProjeto.Value = value; } }
        public string Observacao { get { return _Observacao.GetString(); } set { _Observacao.Value = value; } }
        public int TipoDataContabilizacao { get { return _TipoDataContabilizacao.GetInt32(); } set { _TipoDataContabilizacao.Value = value; } }
        public bool RegimeCumulativo { get { return _RegimeCumulativo.GetBool(); } set { _RegimeCumulativo.Value = value; } }
        /// <summary>
        /// DiaVencimento is a string property, so a day such as 5 is held as "5"; no range check is
        /// made here.
        /// </summary>
        public string DiaVencimento { get { return _DiaVencimento.GetString(); } set { _DiaVencimento.Value = value; } }
        #endregion

        #region Metodos
        /// <summary>
        /// Replaces the list with every line whose CenarioContabilizacaoPISCOFINSId column equals
        /// this Id, dropping any unsaved lines the old list held. Call it once Id is set; with Id
        /// still 0 the query looks for lines keyed to 0.
        /// </summary>
        public void CarregarLinhas()
        {
            CenarioContabilizacaoPISCOFINSLinhas = DBTaxOne.GetAll<CenarioContabilizacaoPISCOFINSLinha>(Id, CenarioContabilizacaoPISCOFINSLinha.FieldsName.CenarioContabilizacaoPISCOFINSId).ToList();
        }
        #endregion
    }
}
