/*
 * Represents one DemonstracaoResultado row and keeps its DemonstracaoResultadoRelacionado children
 * in step with it. Each row is an account line with code, description, level, parent account,
 * type, nature, notes and two DRValorDtBase1 amounts. The parameterless constructor wires four
 * TableAdapter events. After an add or an update the children receive the parent's Id and go
 * through SaveLines; after a remove each child's Remove is called; after a select PreencherLinhas
 * reloads the list through DBTaxOne.GetAll. ObterColunasParaExcel is a separate static map from
 * column keys to header labels.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class DemonstracaoResultado : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);
        private TableAdapterField _DRValorDtBase1 = new TableAdapterField(FieldsName.DRValorDtBase1, FieldsDescription.DRValorDtBase1, DbType.Decimal);
        private TableAdapterField _DRValorDtBase1Apresentado = new TableAdapterField(FieldsName.DRValorDtBase1Apresentado, FieldsDescription.DRValorDtBase1Apresentado, DbType.Decimal);
        private TableAdapterField _Ordem = new TableAdapterField(FieldsName.Ordem, FieldsDescription.Ordem, DbType.Int32);
        private TableAdapterField _CodigoConta = new TableAdapterField(FieldsName.CodigoConta, FieldsDescription.CodigoConta, 20);
        private TableAdapterField _DescricaoConta = new TableAdapterField(FieldsName.DescricaoConta, FieldsDescription.DescricaoConta, 100);
        private TableAdapterField _Nivel = new TableAdapterField(FieldsName.Nivel, FieldsDescription.Nivel, DbType.Int32);
        private TableAdapterField _ContaPai = new TableAdapterField(FieldsName.ContaPai, FieldsDescription.ContaPai, 20);
        private TableAdapterField _TipoConta = new TableAdapterField(FieldsName.TipoConta, FieldsDescription.TipoConta, 2);
        private TableAdapterField _NaturezaConta = new TableAdapterField(FieldsName.NaturezaConta, FieldsDescription.NaturezaConta, DbType.Int32);
        private TableAdapterField _IdNotas = new TableAdapterField(FieldsName.IdNotas, FieldsDescription.IdNotas, 10);
        private TableAdapterField _Notas = new TableAdapterField(FieldsName.Notas, FieldsDescription.Notas, 100);
        /// <summary>
        /// ContasContabil gets the widest size, 4000, against 20 for CodigoConta and ContaPai and 2
        /// for TipoConta.
        /// </summary>
        private TableAdapterField _ContasContabil = new TableAdapterField(FieldsName.ContasContabil, FieldsDescription.ContasContabil, 4000);
        /// <summary>
        /// Starts as an empty list, so the handlers can run a ForEach over it even when nothing was
        /// loaded. PreencherLinhas replaces this reference rather than filling it, so a list
        /// obtained before a select keeps the old rows.
        /// </summary>
        public List<DemonstracaoResultadoRelacionado> DemonstracoesResultadosRelacionados { get; set; } = new List<DemonstracaoResultadoRelacionado>();

        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoResultado";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string DRValorDtBase1 = "DRValorDtBase1";
            public static readonly string DRValorDtBase1Apresentado = "DRValorDtBase1Apresentado";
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

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string DRValorDtBase1 = "DRValorDtBase1";
            public static readonly string DRValorDtBase1Apresentado = "DRValorDtBase1 Apresentado";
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
        /// OnAfterUpdate reuses the add handler, so an update sends the child list through the same
        /// stamping and SaveLines path as an insert.
        /// </summary>
        public DemonstracaoResultado() : base(Definition.TableName)
        {
            OnAfterAdd += DemonstracaoResultado_OnAfterAdd;
            OnAfterUpdate += DemonstracaoResultado_OnAfterAdd;
            OnAfterRemove += DemonstracaoResultado_OnAfterRemove;
            OnAfterSelect += DemonstracaoResultado_OnAfterSelect;
        }

        /// <summary>
        /// This constructor subscribes no handlers itself and takes its values from CopyBy, so the
        /// child cascade set up above is not wired by this path.
        /// </summary>
        public DemonstracaoResultado(DemonstracaoResultado demostracaoResultado)
        {
            CopyBy(demostracaoResultado);
        }

        /// <summary>
        /// The order matters. The foreign key is copied from Id first, so SaveLines receives
        /// children already pointing at this parent, and StateRecord is reset only after the save.
        /// Example: with Id 42 and three children, all three get DemonstracaoResultadoId 42, are
        /// passed to SaveLines, then are marked eState.Unchanged.
        /// </summary>
        private void DemonstracaoResultado_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            DemonstracoesResultadosRelacionados.ForEach(c => c.DemonstracaoResultadoId = Id);
            SaveLines(DemonstracoesResultadosRelacionados);
            DemonstracoesResultadosRelacionados.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Acts only on the children currently in the list; if neither a select nor PreencherLinhas
        /// has filled it, the list can be empty and no child row is removed.
        /// </summary>
        private void DemonstracaoResultado_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            DemonstracoesResultadosRelacionados.ForEach(c => c.Remove());
        }

        private void DemonstracaoResultado_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        /// <summary>
        /// Public so callers can reload on demand. It passes this row's Id together with the
        /// child's DemonstracaoResultadoId column name to DBTaxOne.GetAll and materialises the
        /// result with ToList. Unsaved edits held in the previous list are no longer reachable
        /// through this property afterwards.
        /// </summary>
        public void PreencherLinhas()
        {
            DemonstracoesResultadosRelacionados = DBTaxOne.GetAll<DemonstracaoResultadoRelacionado>(Id, DemonstracaoResultadoRelacionado.FieldsName.DemonstracaoResultadoId).ToList();
        }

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

        public decimal DRValorDtBase1
        {
            get { return _DRValorDtBase1.GetDecimal(); }
            set { _DRValorDtBase1.Value = value; }
        }
        public decimal DRValorDtBase1Apresentado
        {
            get { return _DRValorDtBase1Apresentado.GetDecimal(); }
            set { _DRValorDtBase1Apresentado.Value = value; }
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

        public string IdNotas
        {
            get { return _IdNotas.GetString(); }
            set { _IdNotas.Value = value; }
        }

        public string Notas
        {
            get { return _Notas.GetString(); }
            set { _Notas.Value = value; }
        }

        public string ContasContabil
        {
            get { return _ContasContabil.GetString(); }
            set { _ContasContabil.Value = value; }
        }

        /// <summary>
        /// Builds a new dictionary of 20 key/label pairs on every call; Id and BacenApuracaoId are
        /// left out. The DREDtBase2 to DREValorDtBase5 entries are literal strings with no matching
        /// field in this class and use the key as their own label. The other entries come from
        /// FieldsName and FieldsDescription. Adding a key that is already present would make the
        /// collection initializer throw ArgumentException when the method runs.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.DRValorDtBase1, FieldsDescription.DRValorDtBase1}
                ,{ FieldsName.DRValorDtBase1Apresentado, FieldsDescription.DRValorDtBase1Apresentado}
                ,{ "DREDtBase2", "DREDtBase2"}
                ,{ "DREValorDtBase2", "DREValorDtBase2"}
                ,{ "DREDtBase3", "DREDtBase3"}
                ,{ "DREValorDtBase3", "DREValorDtBase3"}
                ,{ "DREDtBase4", "DREDtBase4"}
                ,{ "DREValorDtBase4", "DREValorDtBase4"}
                ,{ "DREDtBase5", "DREDtBase5"}
                ,{ "DREValorDtBase5", "DREValorDtBase5"}
                ,{ FieldsName.Ordem, FieldsDescription.Ordem}
                ,{ FieldsName.CodigoConta, FieldsDescription.CodigoConta}
                ,{ FieldsName.DescricaoConta, FieldsDescription.DescricaoConta}
                ,{ FieldsName.Nivel, FieldsDescription.Nivel}
                ,{ FieldsName.TipoConta, FieldsDescription.TipoConta}
                ,{ FieldsName.NaturezaConta, FieldsDescription.NaturezaConta}
                ,{ FieldsName.ContaPai, FieldsDescription.ContaPai}
                ,{ FieldsName.IdNotas, FieldsDescription.IdNotas}
                ,{ FieldsName.Notas, FieldsDescription.Notas}
                ,{ FieldsName.ContasContabil, FieldsDescription.ContasContabil}
            };
        }
    }
}
