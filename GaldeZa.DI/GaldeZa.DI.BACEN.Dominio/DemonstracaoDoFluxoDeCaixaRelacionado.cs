/*
 * Maps one row of the DemonstracaoDoFluxoDeCaixaRelacionado table onto typed properties. Each
 * private TableAdapterField carries a column name, a display label and either a DbType or a size.
 * Each public property reads through the field's GetInt32, GetString or GetDecimal and writes by
 * assigning Value. FieldsName supplies the column keys and FieldsDescription the matching labels,
 * and the parameterless constructor hands Definition.TableName to the TableAdapter base. The row
 * points to a parent statement through DemonstracaoDoFluxoDeCaixaId and to an apuração through
 * BacenApuracaoId.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class DemonstracaoDoFluxoDeCaixaRelacionado : TableAdapter
    {
        /// <summary>
        /// Id is the only field in this class flagged primaryKey and autoIncrement; the 11 and 0
        /// are passed straight to TableAdapterField alongside those flags.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField _DemonstracaoDoFluxoDeCaixaId = new TableAdapterField(FieldsName.DemonstracaoDoFluxoDeCaixaId, FieldsDescription.DemonstracaoDoFluxoDeCaixaId, DbType.Int32);
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);
        /// <summary>
        /// DataBase uses the length-only overload with 100, like the two description fields below,
        /// so it is read back through GetString rather than as a date.
        /// </summary>
        private TableAdapterField _DataBase = new TableAdapterField(FieldsName.DataBase, FieldsDescription.DataBase, 100);
        private TableAdapterField _DataBaseDescricao = new TableAdapterField(FieldsName.DataBaseDescricao, FieldsDescription.DataBaseDescricao, 100);
        private TableAdapterField _ValorDescricao = new TableAdapterField(FieldsName.ValorDescricao, FieldsDescription.ValorDescricao, 100);
        /// <summary>
        /// Valor is the only decimal column here and is read through GetDecimal.
        /// </summary>
        private TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal);

        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoDoFluxoDeCaixaRelacionado";
        }

        /// <summary>
        /// These strings are the column keys the fields are built with, so renaming one changes the
        /// column the property maps to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string DemonstracaoDoFluxoDeCaixaId = "DemonstracaoDoFluxoDeCaixaId";
            public static readonly string DataBase = "DataBase";
            public static readonly string DataBaseDescricao = "DataBaseDescricao";
            public static readonly string ValorDescricao = "ValorDescricao";
            public static readonly string Valor = "Valor";
        }

        /// <summary>
        /// Labels keyed the same way as FieldsName; DataBase and Valor use their own column name as
        /// the label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string DemonstracaoDoFluxoDeCaixaId = "Nº da Demonstração do Fluxo de Caixa";
            public static readonly string DataBase = "DataBase";
            public static readonly string DataBaseDescricao = "Descrição da DataBase";
            public static readonly string ValorDescricao = "Descrição do Valor";
            public static readonly string Valor = "Valor";
        }

        public DemonstracaoDoFluxoDeCaixaRelacionado() : base(Definition.TableName) { }
        /// <summary>
        /// Fills this row from a BalancoPatrimonial through the inherited CopyBy instead of naming
        /// the table the way the parameterless constructor does.
        /// </summary>
        public DemonstracaoDoFluxoDeCaixaRelacionado(BalancoPatrimonial balancoPatrimonial)
        {
            CopyBy(balancoPatrimonial);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int DemonstracaoDoFluxoDeCaixaId
        {
            get { return _DemonstracaoDoFluxoDeCaixaId.GetInt32(); }
            set { _DemonstracaoDoFluxoDeCaixaId.Value = value; }
        }

        public int BacenApuracaoId
        {
            get { return _BacenApuracaoId.GetInt32(); }
            set { _BacenApuracaoId.Value = value; }
        }

        public string DataBase
        {
            get { return _DataBase.GetString(); }
            set { _DataBase.Value = value; }
        }

        public string DataBaseDescricao
        {
            get { return _DataBaseDescricao.GetString(); }
            set { _DataBaseDescricao.Value = value; }
        }

        public string ValorDescricao
        {
            get { return _ValorDescricao.GetString(); }
            set { _ValorDescricao.Value = value; }
        }

        public decimal Valor
        {
            get { return _Valor.GetDecimal(); }
            set { _Valor.Value = value; }
        }
    }
}
