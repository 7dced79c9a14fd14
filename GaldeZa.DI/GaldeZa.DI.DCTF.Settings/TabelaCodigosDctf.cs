using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    /// <summary>Códigos de receita da DCTF com a periodicidade de apuração de cada um pelo nome (Mensal, Trimestral, Diária, Decendial, ...), que os registros
    /// R10, R11, R12, R20, R30 e R31 comparam e cuja inicial escrevem; o período e a denominação, que a consulta formatada do código da receita lista.</summary>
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
            public static readonly String Periodo = "Periodo";
            public static readonly String Denominacao = "Denominacao";
        }

        public struct FieldsDescription
        {
            public static readonly String Codigo = "Código da Receita";
            public static readonly String Periodicidade = "Periodicidade";
            public static readonly String Periodo = "Período de Apuração";
            public static readonly String Denominacao = "Denominação";
        }

        private TableAdapterField _Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, DbType.String, 6, null, true);

        private TableAdapterField _Periodicidade = new TableAdapterField(FieldsName.Periodicidade, FieldsDescription.Periodicidade, 20);

        private TableAdapterField _Periodo = new TableAdapterField(FieldsName.Periodo, FieldsDescription.Periodo, 100);

        private TableAdapterField _Denominacao = new TableAdapterField(FieldsName.Denominacao, FieldsDescription.Denominacao, 254);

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
