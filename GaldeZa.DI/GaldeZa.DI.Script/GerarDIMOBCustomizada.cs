/*
 * Wraps a call to the GerarDIMOBCustomizada procedure, which takes an entity number, a start date,
 * an end date and an id. Each of these values lives in a TableAdapterField built from the
 * FieldsName and FieldsDescription constants. A caller sets the four properties, which write
 * straight into those fields, and then calls Executar. The constructor passes the same text as
 * both base arguments and sets OnlyCreate, whose effect is defined by the base class.
 */
using Obberel.DI;
using System;
using System.Data;


namespace GaldeZa.DI.Script
{
    public class GerarDIMOBCustomizada : TaxOneStoredProcedure
    {
        /// <summary>
        /// The first argument is the field name from FieldsName, the second is the label from
        /// FieldsDescription, and the DbType sets how the value is typed.
        /// </summary>
        private readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_IdDimobCadastroDaEmpresa = new TableAdapterField(FieldsName.IdDimobCadastroDaEmpresa, FieldsDescription.IdDimobCadastroDaEmpresa, DbType.Int32);

        public struct FieldsName
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string IdDimobCadastroDaEmpresa = "IdDimobCadastroDaEmpresa";
        }
        public struct FieldsDescription
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string IdDimobCadastroDaEmpresa = "IdDimobCadastroDaEmpresa";
        }
        public GerarDIMOBCustomizada() : base("GerarDIMOBCustomizada", "GerarDIMOBCustomizada")
        {
            OnlyCreate = true;
        }
        /// <summary>
        /// Each property reads and writes its field directly through GetInt32 or GetDateTime. No
        /// check here ties DataInicial to DataFinal.
        /// </summary>
        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }
        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }
        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }

        }
        public int IdDimobCadastroDaEmpresa
        {
            get { return m_IdDimobCadastroDaEmpresa.GetInt32(); }
            set { m_IdDimobCadastroDaEmpresa.Value = value; }
        }

        /// <summary>
        /// Passes false for the base Execute's withResult flag, and drops the bool that Execute
        /// returns.
        /// </summary>
        public void Executar()
        {
            Execute(false);
        }
    }
}
