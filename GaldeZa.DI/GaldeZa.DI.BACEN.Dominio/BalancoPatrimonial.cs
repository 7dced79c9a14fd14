/*
 * Maps one balance sheet account row of the "BalancoPatrimonial" table onto typed properties. Each
 * property is backed by a TableAdapterField built from a column name in FieldsName and a label in
 * FieldsDescription. The row owns a list of BalancoPatrimonialRelacionado lines. After a select,
 * the list is reloaded from the database by this row's Id. After an add or update, every line is
 * stamped with that Id and saved, and after a remove, each line is removed. ObterColunasParaExcel
 * separately supplies pairs of column key and header text for a spreadsheet export.
 */
namespace GaldeZa.DI.BACEN.Dominio
{
    using Obberel.DI;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class BalancoPatrimonial : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the longer overload that takes a size and two flags; the
        /// other numeric columns pass just their DbType.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);
        private TableAdapterField _BPValorDtBase1 = new TableAdapterField(FieldsName.BPValorDtBase1, FieldsDescription.BPValorDtBase1, DbType.Decimal);
        private TableAdapterField _BPValorDtBase1Apresentado = new TableAdapterField(FieldsName.BPValorDtBase1Apresentado, FieldsDescription.BPValorDtBase1Apresentado, DbType.Decimal);
        private TableAdapterField _Ordem = new TableAdapterField(FieldsName.Ordem, FieldsDescription.Ordem, DbType.Int32);
        /// <summary>
        /// String columns use the overload that takes a number in place of a DbType; their
        /// properties read them back with GetString.
        /// </summary>
        private TableAdapterField _CodigoConta = new TableAdapterField(FieldsName.CodigoConta, FieldsDescription.CodigoConta, 20);
        private TableAdapterField _DescricaoConta = new TableAdapterField(FieldsName.DescricaoConta, FieldsDescription.DescricaoConta, 100);
        /// <summary>
        /// The column name is "NivelString" while the property is Nivel, and the Excel export uses
        /// the literal key "Nivel" rather than FieldsName.Nivel.
        /// </summary>
        private TableAdapterField _Nivel = new TableAdapterField(FieldsName.Nivel, FieldsDescription.Nivel, 255);
        private TableAdapterField _ContaPai = new TableAdapterField(FieldsName.ContaPai, FieldsDescription.ContaPai, 20);
        private TableAdapterField _TipoConta = new TableAdapterField(FieldsName.TipoConta, FieldsDescription.TipoConta, 2);
        private TableAdapterField _NaturezaConta = new TableAdapterField(FieldsName.NaturezaConta, FieldsDescription.NaturezaConta, DbType.Int32);
        private TableAdapterField _IdNotas = new TableAdapterField(FieldsName.IdNotas, FieldsDescription.IdNotas, 10);
        private TableAdapterField _Notas = new TableAdapterField(FieldsName.Notas, FieldsDescription.Notas, 1000);
        private TableAdapterField _ContasContabil = new TableAdapterField(FieldsName.ContasContabil, FieldsDescription.ContasContabil, 4000);

        /// <summary>
        /// Starts empty, so the handlers' ForEach calls run without error before any select.
        /// PreencherLinhas replaces the whole list.
        /// </summary>
        public List<BalancoPatrimonialRelacionado> BalancosPatrimoniaisRelacionados { get; set; } = new List<BalancoPatrimonialRelacionado>();

        public struct Definition
        {
            public static readonly string TableName = "BalancoPatrimonial";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string BPValorDtBase1 = "BPValorDtBase1";
            public static readonly string BPValorDtBase1Apresentado = "BPValorDtBase1Apresentado";
            public static readonly string Ordem = "Ordem";
            public static readonly string CodigoConta = "CodigoConta";
            public static readonly string DescricaoConta = "DescricaoConta";
            public static readonly string Nivel = "NivelString";
            public static readonly string ContaPai = "ContaPai";
            public static readonly string TipoConta = "TipoConta";
            public static readonly string NaturezaConta = "NaturezaConta";
            public static readonly string IdNotas = "IdNotas";
            public static readonly string Notas = "Notas";
            public static readonly string ContasContabil = "ContasContabil";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string BPValorDtBase1 = "BPValorDtBase1";
            public static readonly string BPValorDtBase1Apresentado = "BPValorDtBase1 Apresentado";
            public static readonly string Ordem = "Ordem";
            public static readonly string CodigoConta = "Código Conta";
            public static readonly string DescricaoConta = "Descrição Conta";
            public static readonly string Nivel = "Nível";
            public static readonly string ContaPai = "Conta Pai";
            public static readonly string TipoConta = "Tipo Conta";
            public static readonly string NaturezaConta = "Natureza Conta";
            public static readonly string IdNotas = "ID Notas";
            public static readonly string Notas = "Notas";
            public static readonly string ContasContabil = "Conta Contábil";
        }

        /// <summary>
        /// Passes the table name to the base and subscribes the child-line handlers. OnAfterUpdate
        /// reuses the add handler, so an update also re-stamps and re-saves every line.
        /// </summary>
        public BalancoPatrimonial() : base(Definition.TableName, false) 
        {
            this.OnAfterAdd += BacenApuracao_OnAfterAdd;
            this.OnAfterUpdate += BacenApuracao_OnAfterAdd;
            this.OnAfterRemove += BacenApuracao_OnAfterRemove;
            this.OnAfterSelect += BacenApuracao_OnAfterSelect;
        }

        /// <summary>
        /// Implicitly calls the parameterless base constructor and subscribes none of the handlers,
        /// so a copy built here does not cascade to its lines on add, update, remove or select. Its
        /// line list starts empty from the field initializer.
        /// </summary>
        public BalancoPatrimonial(BalancoPatrimonial balancoPatrimonial)
        {
            this.CopyBy(balancoPatrimonial);
        }

        private void BacenApuracao_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // The parent Id must be stamped before SaveLines so each saved line carries this row's
            // key. The value is whatever Id holds when the after-event fires.
            this.BalancosPatrimoniaisRelacionados.ForEach(c => c.BalancoPatrimonialId = this.Id);
            base.SaveLines(this.BalancosPatrimoniaisRelacionados);  
            // After saving, each line's StateRecord is reset to eState.None. With an empty list,
            // both ForEach calls do nothing and SaveLines receives an empty list.
            this.BalancosPatrimoniaisRelacionados.ForEach(c => c.StateRecord = eState.None);
        }

        private void BacenApuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Calls Remove on each loaded line but leaves the list itself untouched, so the lines
            // stay in memory after the parent is removed.
            this.BalancosPatrimoniaisRelacionados.ForEach(c => c.Remove());
        }

        private void BacenApuracao_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            this.PreencherLinhas();
        }

        /// <summary>
        /// Public, so it can also be called directly to refresh the lines outside a select.
        /// </summary>
        public void PreencherLinhas()
        {
            // Builds a new list of all BalancoPatrimonialRelacionado rows whose
            // BalancoPatrimonialId column equals this Id. Lines added to the old list but not yet
            // saved are dropped.
            this.BalancosPatrimoniaisRelacionados = DBTaxOne
                                                    .GetAll<BalancoPatrimonialRelacionado>(this.Id, BalancoPatrimonialRelacionado.FieldsName.BalancoPatrimonialId)
                                                    .ToList();
        }

        /// <summary>
        /// Each property below reads its field through the getter matching its type and writes by
        /// assigning Value.
        /// </summary>
        public int Id
        {
            get { return this._Id.GetInt32(); }
            set { this._Id.Value = value; }
        }

        public int BacenApuracaoId
        {
            get { return this._BacenApuracaoId.GetInt32(); }
            set { this._BacenApuracaoId.Value = value; }
        }

        public decimal BPValorDtBase1
        {
            get { return this._BPValorDtBase1.GetDecimal(); }
            set { this._BPValorDtBase1.Value = value; }
        }

        public decimal BPValorDtBase1Apresentado
        {
            get { return this._BPValorDtBase1Apresentado.GetDecimal(); }
            set { this._BPValorDtBase1Apresentado.Value = value; }
        }

        public int Ordem
        {
            get { return this._Ordem.GetInt32(); }
            set { this._Ordem.Value = value; }
        }

        public string CodigoConta
        {
            get { return this._CodigoConta.GetString(); }
            set { this._CodigoConta.Value = value; }
        }

        public string DescricaoConta
        {
            get { return this._DescricaoConta.GetString(); }
            set { this._DescricaoConta.Value = value; }
        }

        public string Nivel
        {
            get { return this._Nivel.GetString(); }
            set { this._Nivel.Value = value; }
        }

        public string ContaPai
        {
            get { return this._ContaPai.GetString(); }
            set { this._ContaPai.Value = value; }
        }

        public string TipoConta
        {
            get { return this._TipoConta.GetString(); }
            set { this._TipoConta.Value = value; }
        }

        public int NaturezaConta
        {
            get { return this._NaturezaConta.GetInt32(); }
            set { this._NaturezaConta.Value = value; }
        }

        public string IdNotas
        {
            get { return this._IdNotas.GetString(); }
            set { this._IdNotas.Value = value; }
        }

        public string Notas
        {
            get { return this._Notas.GetString(); }
            set { this._Notas.Value = value; }
        }

        public string ContasContabil
        {
            get { return this._ContasContabil.GetString(); }
            set { this._ContasContabil.Value = value; }
        }

        /// <summary>
        /// Returns a new dictionary on each call, mapping export column keys to header text. Keys
        /// with no field in this class, such as BPDtBase2 through BPValorDtBase5, are literals
        /// whose header equals the key. The collection initializer calls Add, so a repeated key
        /// would throw ArgumentException when the method runs.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.BPValorDtBase1, FieldsDescription.BPValorDtBase1 },
                { FieldsName.BPValorDtBase1Apresentado, FieldsDescription.BPValorDtBase1Apresentado },
                { "BPDtBase2", "BPDtBase2"},
                { "BPValorDtBase2", "BPValorDtBase2"},
                { "BPDtBase3", "BPDtBase3" },
                { "BPValorDtBase3", "BPValorDtBase3"},
                { "BPDtBase4", "BPDtBase4" },
                { "BPValorDtBase4", "BPValorDtBase4"},
                { "BPDtBase5", "BPDtBase5" },
                { "BPValorDtBase5", "BPValorDtBase5"},
                { FieldsName.Ordem, FieldsDescription.Ordem },
                { FieldsName.CodigoConta, FieldsDescription.CodigoConta },
                { FieldsName.DescricaoConta, FieldsDescription.DescricaoConta },
                { "Nivel", FieldsDescription.Nivel },
                { FieldsName.TipoConta, FieldsDescription.TipoConta },
                { FieldsName.NaturezaConta, FieldsDescription.NaturezaConta },
                { FieldsName.ContaPai, FieldsDescription.ContaPai },
                { FieldsName.IdNotas, FieldsDescription.IdNotas },
                { FieldsName.Notas, FieldsDescription.Notas },
                { FieldsName.ContasContabil, FieldsDescription.ContasContabil }
            };
        }
    }
}
