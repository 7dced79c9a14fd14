/*
 * Maps one row of the ContaDemonstrativoCosif table onto typed properties and keeps its list of
 * VinculoContaDemonstrativoCosif link rows in step with it. The constructor hooks four base
 * TableAdapter events. After a select, the links are reloaded for this row's Id. After an add or
 * an update, each link is stamped with this Id and saved through SaveLines. After a remove, each
 * loaded link is removed. Each property reads or writes a private TableAdapterField, and the
 * static ObterColunasExcel builds a field-name-to-caption map.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.BACEN.Dominio;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.BACEN.Dominio
{
    /// <summary>
    /// Link rows carry this row's Id in ContaDemonstrativoId. The only save path for them here is
    /// the after-add and after-update handlers, so edits to VinculosContasCosif are written only
    /// when the parent row itself is added or updated.
    /// </summary>
    public class ContaDemonstrativoCosif : TableAdapter
    {
        #region Constantes

        /// <summary>
        /// Name and caption pair for the reference COSIF account code. ObterColunasExcel uses the
        /// caption constant as both key and value of its last entry.
        /// </summary>
        public const string CodigoContaCosifReferencia = "CodigoContaCosifReferencia";
        public const string CodigoContaCosifReferenciaTexto = "Código Conta COSIF";
        #endregion

        #region Estruturas

        /// <summary>
        /// Holds the table name that the constructor passes to the base TableAdapter.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ContaDemonstrativoCosif";
        }

        /// <summary>
        /// Column names. Each one is the first argument of its TableAdapterField below, and for the
        /// fields listed in ObterColunasExcel it is also the dictionary key.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DemonstrativoId = "DemonstrativoId";
            public static readonly string TipoDemonstrativo = "TipoDemonstrativo";
            public static readonly string CodigoConta = "CodigoConta";
            public static readonly string DescricaoConta = "DescricaoConta";
            public static readonly string IDConta = "IDConta";
            public static readonly string Nivel = "Nivel";
            public static readonly string ContaPaiId = "ContaPaiId";
            public static readonly string IdReferencia = "IdReferencia";
            public static readonly string IdNota = "IdNota";
            public static readonly string DescNotaExplicativa = "DescNotaExplicativa";
        }

        /// <summary>
        /// Captions paired with FieldsName by member name. They are the second TableAdapterField
        /// argument and the dictionary values in ObterColunasExcel.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DemonstrativoId = "Nº Demonstrativo";
            public static readonly string TipoDemonstrativo = "Tipo Demonstrativo";
            public static readonly string CodigoConta = "Código da Conta";
            public static readonly string DescricaoConta = "Descrição";
            public static readonly string IDConta = "Id";
            public static readonly string Nivel = "Nível";
            public static readonly string ContaPaiId = "Conta Pai";
            public static readonly string IdReferencia = "Id Referência";
            public static readonly string IdNota = "Id Nota";
            public static readonly string DescNotaExplicativa = "Descrição Notas Explicativas";
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Starts as an empty list, so the event handlers' ForEach calls find no rows rather than
        /// null unless a caller assigns null.
        /// </summary>
        public List<VinculoContaDemonstrativoCosif> VinculosContasCosif { get; set; } = new List<VinculoContaDemonstrativoCosif>();

        /// <summary>
        /// Id is the only field built with the longer overload (Int32, 11, 0, true, true). Its
        /// value is what the after-add and after-update handlers copy into each link and what
        /// PreencherVinculos passes to GetAll.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField _DemonstrativoId = new TableAdapterField(FieldsName.DemonstrativoId, FieldsDescription.DemonstrativoId, System.Data.DbType.Int32);
        private TableAdapterField _TipoDemonstrativo = new TableAdapterField(FieldsName.TipoDemonstrativo, FieldsDescription.TipoDemonstrativo, System.Data.DbType.Int32);
        /// <summary>
        /// Text fields such as this one pass a size, here 50, instead of a DbType, and their
        /// properties read them back with GetString.
        /// </summary>
        private TableAdapterField _CodigoConta = new TableAdapterField(FieldsName.CodigoConta, FieldsDescription.CodigoConta, 50);
        private TableAdapterField _DescricaoConta = new TableAdapterField(FieldsName.DescricaoConta, FieldsDescription.DescricaoConta, 200);
        private TableAdapterField _IDConta = new TableAdapterField(FieldsName.IDConta, FieldsDescription.IDConta, System.Data.DbType.Int32);
        private TableAdapterField _Nivel = new TableAdapterField(FieldsName.Nivel, FieldsDescription.Nivel, System.Data.DbType.Int32);
        private TableAdapterField _ContaPaiId = new TableAdapterField(FieldsName.ContaPaiId, FieldsDescription.ContaPaiId, System.Data.DbType.Int32);
        private TableAdapterField _IdReferencia = new TableAdapterField(FieldsName.IdReferencia, FieldsDescription.IdReferencia, System.Data.DbType.Int32);
        private TableAdapterField _IdNota = new TableAdapterField(FieldsName.IdNota, FieldsDescription.IdNota, 10);
        private TableAdapterField _DescNotaExplicativa = new TableAdapterField(FieldsName.DescNotaExplicativa, FieldsDescription.DescNotaExplicativa, 1000);
        #endregion

        #region Eventos

        /// <summary>
        /// Método inicializador da classe.
        /// </summary>
        public ContaDemonstrativoCosif() : base(Definition.TableName, false)
        {
            // The handlers are attached per instance in this constructor, so link syncing only
            // happens for objects built through it.
            base.OnAfterAdd += ContaDemonstrativoCosif_OnAfterAdd;
            base.OnAfterUpdate += ContaDemonstrativoCosif_OnAfterUpdate;
            base.OnAfterRemove += ContaDemonstrativoCosif_OnAfterRemove;
            base.OnAfterSelect += ContaDemonstrativoCosif_OnAfterSelect;
        }

        private void ContaDemonstrativoCosif_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Runs after the base add, so this.Id already holds the value the add left on the row.
            // Each link takes that value as its ContaDemonstrativoId before SaveLines, so the
            // links are written under this row rather than under whatever foreign key they held
            // before.
            VinculosContasCosif.ForEach(x => x.ContaDemonstrativoId = this.Id);
            base.SaveLines<VinculoContaDemonstrativoCosif>(VinculosContasCosif);
            // After saving, every link is set to eState.UPDATE, so a later SaveLines pass sees
            // them in that state instead of the state they had before this save.
            VinculosContasCosif.ForEach(x => x.StateRecord = eState.UPDATE);
        }

        private void ContaDemonstrativoCosif_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            // These are the same three steps as after an add, so links appended to the list
            // between saves are attached to this row and saved as well.
            VinculosContasCosif.ForEach(x => x.ContaDemonstrativoId = this.Id);
            base.SaveLines<VinculoContaDemonstrativoCosif>(VinculosContasCosif);
            VinculosContasCosif.ForEach(x => x.StateRecord = eState.UPDATE);
        }

        private void ContaDemonstrativoCosif_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Removes only the links currently in memory. If the list was never filled by a select
            // or by the caller, it is empty and no link is removed.
            VinculosContasCosif.ForEach(x => x.Remove());
        }

        private void ContaDemonstrativoCosif_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            // Replaces the link list on every select, so any link edits made in memory before a
            // reselect are discarded.
            this.PreencherVinculos();
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Each property is a typed view over its TableAdapterField. The getter converts with
        /// GetInt32 or GetString, and the setter stores the value on the field.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int DemonstrativoId
        {
            get { return _DemonstrativoId.GetInt32(); }
            set { _DemonstrativoId.Value = value; }
        }

        public int TipoDemonstrativo
        {
            get { return _TipoDemonstrativo.GetInt32(); }
            set { _TipoDemonstrativo.Value = value; }
        }

        public string CodigoConta
        {
            get { return _CodigoConta.GetString(); }
            set { _CodigoConta.Value = value; }
        }

        public string DescricaoConta
        {
            get { return _DescricaoConta.GetString(); }
            set { _DescricaoConta.Value = value; }
        }

        public int IDConta
        {
            get { return _IDConta.GetInt32(); }
            set { _IDConta.Value = value; }
        }

        public int Nivel
        {
            get { return _Nivel.GetInt32(); }
            set { _Nivel.Value = value; }
        }

        public int ContaPaiId
        {
            get { return _ContaPaiId.GetInt32(); }
            set { _ContaPaiId.Value = value; }
        }

        public int IdReferencia
        {
            get { return _IdReferencia.GetInt32(); }
            set { _IdReferencia.Value = value; }
        }

        public string IdNota
        {
            get { return _IdNota.GetString(); }
            set { _IdNota.Value = value; }
        }

        public string DescNotaExplicativa
        {
            get { return _DescNotaExplicativa.GetString(); }
            set { _DescNotaExplicativa.Value = value; }
        }

        public void PreencherVinculos()
        {
            // Passes this row's Id and the ContaDemonstrativoId column name to DBTaxOne.GetAll,
            // then materialises the result with ToList. Because this assigns a new list object,
            // any reference to the old list held elsewhere stops seeing later changes. Set Id
            // before calling it.
            VinculosContasCosif = DBTaxOne.GetAll<VinculoContaDemonstrativoCosif>(Id, VinculoContaDemonstrativoCosif.FieldsName.ContaDemonstrativoId).ToList();
        }

        /// <summary>
        /// Builds a new dictionary of eight FieldsName/FieldsDescription pairs plus one entry whose
        /// key and value are both CodigoContaCosifReferenciaTexto. Id, DemonstrativoId and
        /// TipoDemonstrativo are left out. All nine keys are distinct, which the collection
        /// initializer requires, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>
            {
                {FieldsName.CodigoConta, FieldsDescription.CodigoConta},
                {FieldsName.DescricaoConta, FieldsDescription.DescricaoConta},
                {FieldsName.Nivel, FieldsDescription.Nivel},
                {FieldsName.ContaPaiId, FieldsDescription.ContaPaiId},
                {FieldsName.IDConta, FieldsDescription.IDConta},
                {FieldsName.IdReferencia, FieldsDescription.IdReferencia},
                {FieldsName.IdNota, FieldsDescription.IdNota},
                {FieldsName.DescNotaExplicativa, FieldsDescription.DescNotaExplicativa},
                {CodigoContaCosifReferenciaTexto, CodigoContaCosifReferenciaTexto},
            };
        }
        #endregion
    }
}
