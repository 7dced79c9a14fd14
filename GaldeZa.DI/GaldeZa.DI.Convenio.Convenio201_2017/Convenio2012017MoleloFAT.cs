/*
 * Maps the Convenio2012017MoleloFAT table, which pairs an entity id with a billing model code. The
 * rows are loaded by Convenio2012017MoleloFATServico.ObterConfiguracaoConvenio2012017MoleloFAT.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Convenio.Convenio201_2017
{
    public class Convenio2012017MoleloFAT : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "Convenio2012017MoleloFAT";
        }

        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string EntidadeId = nameof(EntidadeId);
            /// <summary>
            /// nameof(Modelo) binds to the enclosing class's Modelo property, so the column name is
            /// "Modelo" even though the constant is called ModeloFat.
            /// </summary>
            public static readonly string ModeloFat = nameof(Modelo);
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade Id";
            public static readonly string Entidade = "Entidade";
            public static readonly string ModeloFat = "Modelo Faturamento";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Built with the integer overload used for text columns and exposed as the string Modelo
        /// property.
        /// </summary>
        private readonly TableAdapterField m_Modelo = new TableAdapterField(FieldsName.ModeloFat, FieldsDescription.ModeloFat, 2);

        /// <summary>
        /// Passes the table name to the TableAdapter base, which handles storage for the fields
        /// declared above.
        /// </summary>
        public Convenio2012017MoleloFAT() : base(Definition.TableName)
        {
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public string Modelo
        {
            get => m_Modelo.GetString();
            set => m_Modelo.Value = value;
        }
    }
}
