/*
 * Maps one row of the DemonstracaoResultadoRelacionado table to typed properties, each reading and
 * writing a TableAdapterField named from FieldsName and labelled from FieldsDescription. Its
 * columns mirror DemonstracaoResultadoAbrangenteRelacionado, except that the integer
 * DemonstracaoResultadoId takes the place of DemonstracaoResultadoAbrangenteId. No TableAdapter
 * events are subscribed, so this row is saved and loaded on its own.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class DemonstracaoResultadoRelacionado : TableAdapter
    {
        /// <summary>
        /// Hands Definition.TableName to the base and attaches no handlers.
        /// </summary>
        public DemonstracaoResultadoRelacionado() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Passes a BalancoPatrimonial, not a DemonstracaoResultadoRelacionado, to CopyBy. It does
        /// not call the base constructor with the table name.
        /// </summary>
        public DemonstracaoResultadoRelacionado(BalancoPatrimonial balancoPatrimonial)
        {
            CopyBy(balancoPatrimonial);
        }

        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoResultadoRelacionado";
        }

        /// <summary>
        /// Names used to build the fields. DemonstracaoResultadoId is the only column that differs
        /// from the abrangente variant.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string DemonstracaoResultadoId = "DemonstracaoResultadoId";
            public static readonly string DataBase = "DataBase";
            public static readonly string DataBaseDescricao = "DataBaseDescricao";
            public static readonly string ValorDescricao = "ValorDescricao";
            public static readonly string Valor = "Valor";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string DemonstracaoResultadoId = "Nº da Demonstração de Resultado";
            public static readonly string DataBase = "DataBase";
            public static readonly string DataBaseDescricao = "Descrição da DataBase";
            public static readonly string ValorDescricao = "Descrição do Valor";
            public static readonly string Valor = "Valor";
        }

        #region Campos

        /// <summary>
        /// Id is built with the DbType, 11, 0, true, true overload; every other field here uses a
        /// shorter overload.
        /// </summary>
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        TableAdapterField _DemonstracaoResultadoId = new TableAdapterField(FieldsName.DemonstracaoResultadoId, FieldsDescription.DemonstracaoResultadoId, DbType.Int32);

        TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);

        /// <summary>
        /// DataBase, DataBaseDescricao and ValorDescricao use the string overload, and their
        /// properties read through GetString.
        /// </summary>
        TableAdapterField _DataBase = new TableAdapterField(FieldsName.DataBase, FieldsDescription.DataBase, 100);

        TableAdapterField _DataBaseDescricao = new TableAdapterField(FieldsName.DataBaseDescricao, FieldsDescription.DataBaseDescricao, 100);

        TableAdapterField _ValorDescricao = new TableAdapterField(FieldsName.ValorDescricao, FieldsDescription.ValorDescricao, 100);

        /// <summary>
        /// Valor is held as decimal and read with GetDecimal.
        /// </summary>
        TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal);


        #endregion

        #region Propriedades

        /// <summary>
        /// Each getter converts the field's Value to the property type, and each setter writes
        /// straight into Value.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int DemonstracaoResultadoId
        {
            get { return _DemonstracaoResultadoId.GetInt32(); }
            set { _DemonstracaoResultadoId.Value = value; }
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

        #endregion
    }
}
