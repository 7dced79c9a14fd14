/*
 * Persists one DOT declaration as a row of the "DeclaracaoDotES" table. Each public column
 * property reads from and writes to a private TableAdapterField. The constructor subscribes one
 * handler that checks the date range before both inserts and updates. It subscribes a second
 * handler that, after the row is removed, loads the QuadroA and QuadroBCD rows named by QuadroAId
 * and QuadroBCDId and removes them too. Detail rows are kept only in memory, in the Detalhamentos
 * list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Obberel.DI;
using GaldeZa.DI.DotES.Dominio.Detalhamento;
using GaldeZa.DI.DotES.Dominio.Quadros;

namespace GaldeZa.DI.DotES.Dominio.Configuracoes
{
    public class DeclaracaoDotES : TableAdapter
    {
        #region Definitions
        /// <summary>
        /// The table name is passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly String TableName = "DeclaracaoDotES";
        }
        #endregion

        #region Inicialização Colunas Tabela
        /// <summary>
        /// Of the fields in this class, only Id is built with the longer overload, and QuadroA and
        /// QuadroBCD build their Id fields the same way.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(DeclaracaoDotES.FieldsName.Id, DeclaracaoDotES.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(DeclaracaoDotES.FieldsName.EntidadeId, DeclaracaoDotES.FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DataInicial = new TableAdapterField(DeclaracaoDotES.FieldsName.DataInicial, DeclaracaoDotES.FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField _DataFinal = new TableAdapterField(DeclaracaoDotES.FieldsName.DataFinal, DeclaracaoDotES.FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField _Municipio = new TableAdapterField(DeclaracaoDotES.FieldsName.Municipio, DeclaracaoDotES.FieldsDescription.Municipio, DbType.Int32);
        private TableAdapterField _Apresentacao = new TableAdapterField(DeclaracaoDotES.FieldsName.Apresentacao, DeclaracaoDotES.FieldsDescription.Apresentacao, DbType.Int32);
        private TableAdapterField _Contribuinte = new TableAdapterField(DeclaracaoDotES.FieldsName.Contribuinte, DeclaracaoDotES.FieldsDescription.Contribuinte, DbType.Int32);
        /// <summary>
        /// These two keys are the only link to the quadro rows. Declaracao_OnAfterRemove looks up
        /// those rows by these keys, so the keys must point to existing rows when a declaration is
        /// removed.
        /// </summary>
        private TableAdapterField _QuadroAId = new TableAdapterField(DeclaracaoDotES.FieldsName.QuadroAId, DeclaracaoDotES.FieldsDescription.QuadroAId, DbType.Int32);
        private TableAdapterField _QuadroBCDId = new TableAdapterField(DeclaracaoDotES.FieldsName.QuadroBCDId, DeclaracaoDotES.FieldsDescription.QuadroBCDId, DbType.Int32);
        #endregion

        #region Colunas Tabela público
        /// <summary>
        /// Each getter converts the stored Value through the field's typed Get method, and each
        /// setter assigns the new value to the field's Value.
        /// </summary>
        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
        public DateTime DataInicial { get { return _DataInicial.GetDateTime(); } set { _DataInicial.Value = value; } }
        public DateTime DataFinal { get { return _DataFinal.GetDateTime(); } set { _DataFinal.Value = value; } }
        public int Municipio { get { return _Municipio.GetInt32(); } set { _Municipio.Value = value; } }
        public int Apresentacao { get { return _Apresentacao.GetInt32(); } set { _Apresentacao.Value = value; } }
        public string Contribuinte { get { return _Contribuinte.GetString(); } set { _Contribuinte.Value = value; } }
        public int QuadroAId { get { return _QuadroAId.GetInt32(); } set { _QuadroAId.Value = value; } }
        public int QuadroBCDId { get { return _QuadroBCDId.GetInt32(); } set { _QuadroBCDId.Value = value; } }
        /// <summary>
        /// This list has no TableAdapterField behind it, unlike the columns above. It starts empty
        /// for each new instance, so it is never null unless a caller assigns null.
        /// </summary>
        public List<Detalhamento.Detalhamento> Detalhamentos { get; set; } = new List<Detalhamento.Detalhamento>();
        #endregion


        #region Construtor
        /// <summary>
        /// The same handler is subscribed to both OnBeforeAdd and OnBeforeUpdate, so inserts and
        /// updates go through identical date checks. Subscriptions are made per instance, so only
        /// objects created through this constructor get them.
        /// </summary>
        public DeclaracaoDotES()
            : base(DeclaracaoDotES.Definition.TableName, false)
        {
            this.OnBeforeAdd += Declaracao_OnBeforeSave;
            this.OnBeforeUpdate += Declaracao_OnBeforeSave;
            this.OnAfterRemove += Declaracao_OnAfterRemove;
        }
        #endregion

        #region On After Remove
        /// <summary>
        /// The handler removes QuadroA first and QuadroBCD second. If loading or removing QuadroA
        /// throws, the QuadroBCD removal does not run, because nothing here catches the exception.
        /// </summary>
        private void Declaracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            var _quadroA = DBTaxOne.GetByKey<QuadroA>(this.QuadroAId);
            _quadroA.Remove();

            var _quadroBCD = DBTaxOne.GetByKey<QuadroBCD>(this.QuadroBCDId);
            _quadroBCD.Remove();
        }
        #endregion

        #region OnBeforeSave
        /// <summary>
        /// A date equal to default(DateTime), which is DateTime.MinValue, counts as not filled in,
        /// and the handler throws so the save does not go through. The start date is checked before
        /// the end date, so when both are missing the message is about the start date.
        /// </summary>
        private void Declaracao_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            if (this.DataInicial != default(DateTime))
            {
                DateTime dataInicial = this.DataInicial;
            }
            else
            {
                throw new Exception("Informar Data Inicial válida");
            }
            if (this.DataFinal != default(DateTime))
            {
                DateTime dataFinal = this.DataFinal;
            }
            else
            {
                throw new Exception("Informar Data Final válida");
            }
            // Only an end date strictly earlier than the start date is rejected. For example, the
            // same day for both dates passes, while an end date one day before the start date
            // throws.
            if (this.DataFinal < this.DataInicial)
                throw new Exception("Data Final deve ser maior do que a Data Inicial");
        }
        #endregion

        #region FieldsName e FieldsDescription
        /// <summary>
        /// These strings are the names given to each TableAdapterField. FieldsDescription below
        /// gives the matching labels, and for QuadroAId and QuadroBCDId the label is the same as
        /// the name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string Municipio = "Municipio";
            public static readonly string Apresentacao = "Apresentacao";
            public static readonly string Contribuinte = "Contribuinte";
            public static readonly string QuadroAId = "QuadroAId";
            public static readonly string QuadroBCDId = "QuadroBCDId";

        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "ID Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string Municipio = "Município";
            public static readonly string Apresentacao = "Apresentação";
            public static readonly string Contribuinte = "Contribuinte";
            public static readonly string QuadroAId = "QuadroAId";
            public static readonly string QuadroBCDId = "QuadroBCDId";
        }
        #endregion
    }
}
