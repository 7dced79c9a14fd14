using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    /// <summary>Códigos de receita da DCTF com a periodicidade de apuração de cada um (M, T, A, ...).</summary>
    public class TabelaCodigosDctf : TableAdapter
    {
        public struct Definition
        {
            public static readonly String TableName = "TabelaCodigosDctf";
        }

        public struct FieldsName
        {
            public static readonly String Codigo = "Codigo";
            public static readonly String Periodicidade = "Periodicidade";
        }

        public struct FieldsDescription
        {
            public static readonly String Codigo = "Código da Receita";
            public static readonly String Periodicidade = "Periodicidade";
        }

        private TableAdapterField _Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, DbType.String, 6, null, true);

        private TableAdapterField _Periodicidade = new TableAdapterField(FieldsName.Periodicidade, FieldsDescription.Periodicidade, 1);

        public TabelaCodigosDctf() : base(Definition.TableName, false)
        {
        }

        public string Codigo
        {
            get { return _Codigo.GetString(); }
            set { _Codigo.Value = value; }
        }

        public string Periodicidade
        {
            get { return _Periodicidade.GetString(); }
            set { _Periodicidade.Value = value; }
        }
    }
}
