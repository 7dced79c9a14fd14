/*
 * Maps one row of the DemonstracaoDoFluxoDeCaixa table onto typed properties and keeps its list of
 * DemonstracaoDoFluxoDeCaixaRelacionado rows in step with it. The constructor attaches handlers to
 * four base events. After a select, PreencherLinhas reloads the child rows by this Id. After an
 * add, and also after an update, one shared handler stamps each child with this Id and saves it
 * through SaveLines. After a remove, each loaded child is removed. A copy constructor builds a row
 * from an existing one, and ObterColunasParaExcel returns a column-name-to-caption map.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Enumeradores;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.BACEN.Dominio
{
    /// <summary>
    /// Child rows are written only inside the shared after-add/after-update handler, so changes to
    /// DemonstracoesDosFluxosDeCaixaRelacionados reach storage when this row itself is added or
    /// updated.
    /// </summary>
    public class DemonstracaoDoFluxoDeCaixa : TableAdapter
    {
        #region Estruturas

        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoDoFluxoDeCaixa";
        }

        /// <summary>
        /// Column names, each used as the first argument of its TableAdapterField and, for most
        /// fields, as a key in ObterColunasParaExcel.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string DFCValorDtBase1 = "DFCValorDtBase1";
            /// <summary>
            /// The member name is DMPValorDtBase1Apresentado, but its text is
            /// "DFCValorDtBase1Apresentado". That text is the column _DFCValorDtBase1Apresentado is
            /// registered under and the matching dictionary key.
            /// </summary>
            public static readonly string DMPValorDtBase1Apresentado = "DFCValorDtBase1Apresentado";
            public static readonly string Ordem = "Ordem";
            public static readonly string CodigoConta = "CodigoConta";
            public static readonly string DescricaoConta = "DescricaoConta";
            public static readonly string Nivel = "Nivel";
            public static readonly string ContaPai = "ContaPai";
            public static readonly string TipoConta = "TipoConta";
            public static readonly string NaturezaConta = "NaturezaConta";
            public static readonly string IdNotas = "IdNotas";
            public static readonly string Notas = "Notas";
            public static readonly string ContasContabil = "ContasContabil";
        }

        /// <summary>
        /// Captions paired with FieldsName. For the presented value the member here is named
        /// DFCValorDtBase1Apresentado, so the two structs use different member names for that one
        /// field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string DFCValorDtBase1 = "DFCValorDtBase1";
            public static readonly string DFCValorDtBase1Apresentado = "DFCValorDtBase1 Apresentado";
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
        #endregion

        #region Propriedades

        /// <summary>
        /// Starts as an empty list, so the handlers' ForEach calls find no rows on a fresh object
        /// rather than failing on null.
        /// </summary>
        public List<DemonstracaoDoFluxoDeCaixaRelacionado> DemonstracoesDosFluxosDeCaixaRelacionados { get; set; } = new List<DemonstracaoDoFluxoDeCaixaRelacionado>();

        /// <summary>
        /// Id alone uses the longer overload (Int32, 11, 0, true, true). It is the value copied
        /// into each child and passed to GetAll.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, System.Data.DbType.Int32);
        private TableAdapterField _DFCValorDtBase1 = new TableAdapterField(FieldsName.DFCValorDtBase1, FieldsDescription.DFCValorDtBase1, System.Data.DbType.Decimal);
        private TableAdapterField _DFCValorDtBase1Apresentado = new TableAdapterField(FieldsName.DMPValorDtBase1Apresentado, FieldsDescription.DFCValorDtBase1Apresentado, System.Data.DbType.Decimal);
        private TableAdapterField _Ordem = new TableAdapterField(FieldsName.Ordem, FieldsDescription.Ordem, System.Data.DbType.Int32);
        /// <summary>
        /// ContaPai is stored as text of the same size as CodigoConta, 20, not as an integer.
        /// </summary>
        private TableAdapterField _CodigoConta = new TableAdapterField(FieldsName.CodigoConta, FieldsDescription.CodigoConta, 20);
        private TableAdapterField _DescricaoConta = new TableAdapterField(FieldsName.DescricaoConta, FieldsDescription.DescricaoConta, 100);
        private TableAdapterField _Nivel = new TableAdapterField(FieldsName.Nivel, FieldsDescription.Nivel, System.Data.DbType.Int32);
        private TableAdapterField _ContaPai = new TableAdapterField(FieldsName.ContaPai, FieldsDescription.ContaPai, 20);
        /// <summary>
        /// TipoConta is text of size 2, while NaturezaConta is an Int32.
        /// </summary>
        private TableAdapterField _TipoConta = new TableAdapterField(FieldsName.TipoConta, FieldsDescription.TipoConta, 2);
        private TableAdapterField _NaturezaConta = new TableAdapterField(FieldsName.NaturezaConta, FieldsDescription.NaturezaConta, System.Data.DbType.Int32);
        private TableAdapterField _IdNotas = new TableAdapterField(FieldsName.IdNotas, FieldsDescription.IdNotas, 10);
        private TableAdapterField _Notas = new TableAdapterField(FieldsName.Notas, FieldsDescription.Notas, 100);
        /// <summary>
        /// ContasContabil is the largest text field in this class, at size 4000.
        /// </summary>
        private TableAdapterField _ContasContabil = new TableAdapterField(FieldsName.ContasContabil, FieldsDescription.ContasContabil, 4000);
        #endregion

        #region Eventos

        public DemonstracaoDoFluxoDeCaixa() : base(Definition.TableName, false)
        {
            base.OnAfterAdd += DemonstracaoDoFluxoDeCaixa_OnAfterAdd;
            // Updates reuse the add handler, so both operations stamp, save and re-mark the child
            // rows the same way.
            base.OnAfterUpdate += DemonstracaoDoFluxoDeCaixa_OnAfterAdd;
            base.OnAfterRemove += DemonstracaoDoFluxoDeCaixa_OnAfterRemove;
            base.OnAfterSelect += DemonstracaoDoFluxoDeCaixa_OnAfterSelect;
        }

        /// <summary>
        /// Cria uma linha de Demonstração do Fluxo de Caixa a partir de outra
        /// </summary>
        /// <param name="demonstracaoDoFluxoDeCaixa">Demonstração do fluxo de caixa de origem</param>
        public DemonstracaoDoFluxoDeCaixa(DemonstracaoDoFluxoDeCaixa demonstracaoDoFluxoDeCaixa) : this()
        {
            // Chaining to this() first sets the table name and attaches the four handlers. CopyBy
            // then receives the source row, so the copy syncs its children the same way as any
            // other instance.
            base.CopyBy(demonstracaoDoFluxoDeCaixa);
        }

        private void DemonstracaoDoFluxoDeCaixa_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Runs after the base add or update, so this.Id already holds the row's value. Every
            // child takes it as its DemonstracaoDoFluxoDeCaixaId before saving, so the children
            // are written under this row.
            DemonstracoesDosFluxosDeCaixaRelacionados.ForEach(c => c.DemonstracaoDoFluxoDeCaixaId = this.Id);

            // The generic argument of SaveLines is inferred from the list type.
            base.SaveLines(this.DemonstracoesDosFluxosDeCaixaRelacionados);

            // After saving, children are set to eState.UPDATE, so the next SaveLines pass sees
            // them in that state rather than their earlier one.
            DemonstracoesDosFluxosDeCaixaRelacionados.ForEach(c => c.StateRecord = eState.UPDATE);
        }

        private void DemonstracaoDoFluxoDeCaixa_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Removes only the children currently in the list. A list that was never loaded is
            // empty, so nothing is removed.
            DemonstracoesDosFluxosDeCaixaRelacionados.ForEach(c => c.Remove());
        }

        private void DemonstracaoDoFluxoDeCaixa_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            // Reloads children on every select, which discards any unsaved changes made to the
            // list in memory.
            this.PreencherLinhas();
        }

        public void PreencherLinhas()
        {
            // Passes this Id and the DemonstracaoDoFluxoDeCaixaId column name to DBTaxOne.GetAll.
            // ToList assigns a new list object, so references to the old list go stale.
            DemonstracoesDosFluxosDeCaixaRelacionados = DBTaxOne.GetAll<DemonstracaoDoFluxoDeCaixaRelacionado>(Id, DemonstracaoDoFluxoDeCaixaRelacionado.FieldsName.DemonstracaoDoFluxoDeCaixaId).ToList();
        }

        /// <summary>
        /// Each property is a typed view over its TableAdapterField, converting with GetInt32,
        /// GetDecimal or GetString.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int BacenApuracaoId
        {
            get { return _BacenApuracaoId.GetInt32(); }
            set { _BacenApuracaoId.Value = value; }
        }

        public decimal DFCValorDtBase1
        {
            get { return _DFCValorDtBase1.GetDecimal(); }
            set { _DFCValorDtBase1.Value = value; }
        }

        public decimal DFCValorDtBase1Apresentado
        {
            get { return _DFCValorDtBase1Apresentado.GetDecimal(); }
            set { _DFCValorDtBase1Apresentado.Value = value; }
        }

        public int Ordem
        {
            get { return _Ordem.GetInt32(); }
            set { _Ordem.Value = value; }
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

        public int Nivel
        {
            get { return _Nivel.GetInt32(); }
            set { _Nivel.Value = value; }
        }

        public string ContaPai
        {
            get { return _ContaPai.GetString(); }
            set { _ContaPai.Value = value; }
        }

        public string TipoConta
        {
            get { return _TipoConta.GetString(); }
            set { _TipoConta.Value = value; }
        }

        public int NaturezaConta
        {
            get { return _NaturezaConta.GetInt32(); }
            set { _NaturezaConta.Value = value; }
        }

        public string Notas
        {
            get { return _Notas.GetString(); }
            set { _Notas.Value = value; }
        }

        public string IdNotas
        {
            get { return _IdNotas.GetString(); }
            set { _IdNotas.Value = value; }
        }

        public string ContasContabil
        {
            get { return _ContasContabil.GetString(); }
            set { _ContasContabil.Value = value; }
        }

        /// <summary>
        /// Builds a new dictionary of 20 entries. The first two pairs come from the value fields,
        /// then eight literal entries whose key equals the caption (DFCDtBase2 to DFCDtBase5 and
        /// DFCValorDtBase2 to DFCValorDtBase5) that have no field in this class, then ten
        /// FieldsName/FieldsDescription pairs. Id and BacenApuracaoId are left out, and all keys
        /// are distinct, as Dictionary.Add requires.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                {FieldsName.DFCValorDtBase1, FieldsDescription.DFCValorDtBase1},
                {FieldsName.DMPValorDtBase1Apresentado, FieldsDescription.DFCValorDtBase1Apresentado},
                {"DFCDtBase2", "DFCDtBase2"},
                {"DFCValorDtBase2", "DFCValorDtBase2" },
                {"DFCDtBase3", "DFCDtBase3" },
                {"DFCValorDtBase3", "DFCValorDtBase3" },
                {"DFCDtBase4", "DFCDtBase4" },
                {"DFCValorDtBase4", "DFCValorDtBase4" },
                {"DFCDtBase5", "DFCDtBase5" },
                {"DFCValorDtBase5", "DFCValorDtBase5" },
                {FieldsName.Ordem, FieldsDescription.Ordem },
                {FieldsName.CodigoConta, FieldsDescription.CodigoConta },
                {FieldsName.DescricaoConta, FieldsDescription.DescricaoConta },
                {FieldsName.Nivel, FieldsDescription.Nivel },
                {FieldsName.TipoConta, FieldsDescription.TipoConta },
                {FieldsName.NaturezaConta, FieldsDescription.NaturezaConta },
                {FieldsName.ContaPai, FieldsDescription.ContaPai },
                {FieldsName.IdNotas, FieldsDescription.IdNotas },
                {FieldsName.Notas, FieldsDescription.Notas },
                {FieldsName.ContasContabil, FieldsDescription.ContasContabil }
            };
        }
        #endregion
    }
}
