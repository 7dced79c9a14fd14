/*
 * Represents one DemonstracaoResultadoAbrangente account line and owns the
 * DemonstracaoResultadoAbrangenteRelacionado rows that hang off it. Each property is backed by a
 * TableAdapterField built from the FieldsName key, the FieldsDescription label and a DbType or
 * size. The parameterless constructor subscribes to the TableAdapter after-events. Adds and
 * updates stamp the parent Id onto every child, save them through SaveLines and mark them
 * Unchanged; a remove calls Remove on each child; a select refills the list from DBTaxOne.GetAll.
 * The static ObterColunasParaExcel lists the spreadsheet columns and their headers.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class DemonstracaoResultadoAbrangente : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);
        private TableAdapterField _DRAValorDtBase1 = new TableAdapterField(FieldsName.DRAValorDtBase1, FieldsDescription.DRAValorDtBase1, DbType.Decimal);
        private TableAdapterField _DRAValorDtBase1Apresentado = new TableAdapterField(FieldsName.DRAValorDtBase1Apresentado, FieldsDescription.DRAValorDtBase1Apresentado, DbType.Decimal);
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
        /// Sizes passed here are 20 for CodigoConta and ContaPai, 2 for TipoConta, 10 for IdNotas,
        /// 100 for DescricaoConta and Notas, and 4000 for ContasContabil.
        /// </summary>
        private TableAdapterField _ContasContabil = new TableAdapterField(FieldsName.ContasContabil, FieldsDescription.ContasContabil, 4000);
        /// <summary>
        /// Initialised empty so the event handlers never start from a null list. It is replaced
        /// wholesale by PreencherLinhas, so code holding the old reference won't see reloaded rows.
        /// </summary>
        public List<DemonstracaoResultadoAbrangenteRelacionado> DemonstracoesResultadosAbrangentesRelacionados { get; set; } = new List<DemonstracaoResultadoAbrangenteRelacionado>();

        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoResultadoAbrangente";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string DRAValorDtBase1 = "DRAValorDtBase1";
            public static readonly string DRAValorDtBase1Apresentado = "DRAValorDtBase1Apresentado";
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
        /// Header labels matched by name to FieldsName; ObterColunasParaExcel pairs the two structs
        /// entry by entry.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string DRAValorDtBase1 = "DRAValorDtBase1";
            public static readonly string DRAValorDtBase1Apresentado = "DRAValorDtBase1 Apresentado";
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
        /// Only this constructor attaches the handlers, and the add handler serves OnAfterUpdate as
        /// well, so inserts and updates both re-save the children.
        /// </summary>
        public DemonstracaoResultadoAbrangente() : base(Definition.TableName)
        {
            OnAfterAdd += DemonstracaoResultadoAbrangente_OnAfterAdd;
            OnAfterUpdate += DemonstracaoResultadoAbrangente_OnAfterAdd;
            OnAfterRemove += DemonstracaoResultadoAbrangente_OnAfterRemove;
            OnAfterSelect += DemonstracaoResultadoAbrangente_OnAfterSelect;
        }

        /// <summary>
        /// Copies values through CopyBy and attaches none of the handlers the parameterless
        /// constructor adds, so a row built this way does not cascade to its child list by itself.
        /// </summary>
        public DemonstracaoResultadoAbrangente(DemonstracaoResultadoAbrangente demonstracaoResultadoAbrangente)
        {
            CopyBy(demonstracaoResultadoAbrangente);
        }

        /// <summary>
        /// Runs after the parent's add or update. It first writes the current Id into
        /// DemonstracaoResultadoAbrangenteId on every child, so SaveLines gets rows already linked,
        /// and only afterwards resets StateRecord to eState.Unchanged. Example: parent Id 7 with
        /// two children gives both a foreign key of 7, then both are saved and marked Unchanged.
        /// With an empty list all three steps do nothing.
        /// </summary>
        private void DemonstracaoResultadoAbrangente_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            DemonstracoesResultadosAbrangentesRelacionados.ForEach(c => c.DemonstracaoResultadoAbrangenteId = Id);
            SaveLines(DemonstracoesResultadosAbrangentesRelacionados);
            DemonstracoesResultadosAbrangentesRelacionados.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Calls Remove on each child in memory, so children that were never loaded into the list
        /// are not touched.
        /// </summary>
        private void DemonstracaoResultadoAbrangente_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            DemonstracoesResultadosAbrangentesRelacionados.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Reloading right after a select means the child list matches the parent row just read.
        /// </summary>
        private void DemonstracaoResultadoAbrangente_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        /// <summary>
        /// Queries DBTaxOne.GetAll with this row's Id and the child column name
        /// DemonstracaoResultadoAbrangenteId, then assigns the ToList result, discarding whatever
        /// the previous list held.
        /// </summary>
        public void PreencherLinhas()
        {
            DemonstracoesResultadosAbrangentesRelacionados = DBTaxOne.GetAll<DemonstracaoResultadoAbrangenteRelacionado>(Id, DemonstracaoResultadoAbrangenteRelacionado.FieldsName.DemonstracaoResultadoAbrangenteId).ToList();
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

        public decimal DRAValorDtBase1
        {
            get { return _DRAValorDtBase1.GetDecimal(); }
            set { _DRAValorDtBase1.Value = value; }
        }
        public decimal DRAValorDtBase1Apresentado
        {
            get { return _DRAValorDtBase1Apresentado.GetDecimal(); }
            set { _DRAValorDtBase1Apresentado.Value = value; }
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
        /// Each call returns a new 20-entry dictionary and omits Id and BacenApuracaoId. Two
        /// entries come from this class's DRAValorDtBase1 fields; DRADtBase2 through
        /// DRAValorDtBase5 are literal keys with no backing property here and serve as their own
        /// labels. The remaining ten reuse the FieldsName and FieldsDescription constants. A
        /// repeated key would throw ArgumentException from the initializer at call time.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.DRAValorDtBase1, FieldsDescription.DRAValorDtBase1}
                ,{ FieldsName.DRAValorDtBase1Apresentado, FieldsDescription.DRAValorDtBase1Apresentado}
                ,{ "DRADtBase2", "DRADtBase2"}
                ,{ "DRAValorDtBase2", "DRAValorDtBase2"}
                ,{ "DRADtBase3", "DRADtBase3"}
                ,{ "DRAValorDtBase3", "DRAValorDtBase3"}
                ,{ "DRADtBase4", "DRADtBase4"}
                ,{ "DRAValorDtBase4", "DRAValorDtBase4"}
                ,{ "DRADtBase5", "DRADtBase5"}
                ,{ "DRAValorDtBase5", "DRAValorDtBase5"}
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
