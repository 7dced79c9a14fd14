/*
 * Maps one row of the DemonstracaoDasMutacoesDoPatrimonioRelacionado table onto typed properties,
 * each reading or writing a private TableAdapterField. It wires no base events and keeps no child
 * list, so adding, updating or removing it involves only its own row. It can be built empty for
 * its table, or built from a BalancoPatrimonial through the base CopyBy.
 */
using Obberel.DI;
using System;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.BACEN.Dominio
{
    public class DemonstracaoDasMutacoesDoPatrimonioRelacionado : TableAdapter
    {
        #region Estruturas

        /// <summary>
        /// Table name that the parameterless constructor passes to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoDasMutacoesDoPatrimonioRelacionado";
        }

        /// <summary>
        /// Column names, each used as the first argument of its TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string DemonstracaoDasMutacoesDoPatrimonioId = "DemonstracaoDasMutacoesDoPatrimonioId";
            public static readonly string DataBase = "DataBase";
            public static readonly string DataBaseDescricao = "DataBaseDescricao";
            public static readonly string ValorDescricao = "ValorDescricao";
            public static readonly string Valor = "Valor";
        }

        /// <summary>
        /// Captions paired with FieldsName by member name. DataBase uses the same text for both
        /// name and caption.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string DemonstracaoDasMutacoesDoPatrimonioId = "Nº da Demonstração da Manutenção de Patrimônio";
            public static readonly string DataBase = "DataBase";
            public static readonly string DataBaseDescricao = "Descrição da DataBase";
            public static readonly string ValorDescricao = "Descrição do Valor";
            public static readonly string Valor = "Valor";
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Id alone uses the longer TableAdapterField overload (Int32, 11, 0, true, true). The
        /// other Int32 fields pass only name, caption and type.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField _DemonstracaoDasMutacoesDoPatrimonioId = new TableAdapterField(FieldsName.DemonstracaoDasMutacoesDoPatrimonioId, FieldsDescription.DemonstracaoDasMutacoesDoPatrimonioId, System.Data.DbType.Int32);
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, System.Data.DbType.Int32);
        /// <summary>
        /// DataBase, DataBaseDescricao and ValorDescricao are text fields of size 100 read with
        /// GetString. Valor is the only Decimal field.
        /// </summary>
        private TableAdapterField _DataBase = new TableAdapterField(FieldsName.DataBase, FieldsDescription.DataBase, 100);
        private TableAdapterField _DataBaseDescricao = new TableAdapterField(FieldsName.DataBaseDescricao, FieldsDescription.DataBaseDescricao, 100);
        private TableAdapterField _ValorDescricao = new TableAdapterField(FieldsName.ValorDescricao, FieldsDescription.ValorDescricao, 100);
        private TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, System.Data.DbType.Decimal);
        #endregion

        #region Métodos

        public DemonstracaoDasMutacoesDoPatrimonioRelacionado() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Cria uma linha de Demonstração das Mutações do Patrimônio a partir de um Balanço Patrimonial
        /// </summary>
        public DemonstracaoDasMutacoesDoPatrimonioRelacionado(BalancoPatrimonial balancoPatrimonial)
        {
            // This constructor does not chain to base(Definition.TableName, false), so the
            // language runs the base parameterless constructor before CopyBy receives the
            // BalancoPatrimonial.
            base.CopyBy(balancoPatrimonial);
        }

        /// <summary>
        /// Properties are typed views over the fields above. Valor converts with GetDecimal, the
        /// Int32 properties with GetInt32 and the rest with GetString.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int DemonstracaoDasMutacoesDoPatrimonioId
        {
            get { return _DemonstracaoDasMutacoesDoPatrimonioId.GetInt32(); }
            set { _DemonstracaoDasMutacoesDoPatrimonioId.Value = value; }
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
