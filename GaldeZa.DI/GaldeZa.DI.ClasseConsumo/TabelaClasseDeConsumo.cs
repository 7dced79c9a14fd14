/*
 * Defines a table adapter for consumption-class rows and seeds the table with a fixed list. Each
 * row pairs a note model with a code, a consumer text and a description. The constructor turns on
 * the base's initial-value mode and subscribes a handler to OnBeforeLoadValues. That handler
 * queries the stored rows through DBGaldeZa.GetAll and, only when none exist, assigns 32 seed rows
 * to InicialValues. Each public property reads and writes one private TableAdapterField, so those
 * field objects hold the row's values between the base class and callers.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.ClasseConsumo
{
    /// <summary>
    /// Codigo alone does not identify a row. The seed list reuses codes across note models: "10"
    /// appears under models 6, 28, 29, 21 and 22. Only the ModeloDaNota and Codigo pair tells such
    /// rows apart.
    /// </summary>
    public class TabelaClasseDeConsumo : TableAdapter
    {
        public struct Definition
        {
            public static readonly string NomeDaTabela = "TabelaClasseDeConsumo";
        }

        /// <summary>
        /// Column names, each used as the first argument of the matching field below, so the stored
        /// column name comes from these strings.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string ModeloDaNota = "ModeloDaNota";
            public static readonly string Consumidor = "Consumidor";
            public static readonly string Descricao = "Descricao";
        }

        /// <summary>
        /// Labels passed as each field's second argument; they differ from FieldsName only in
        /// spacing and accents, e.g. "ModeloDaNota" versus "Modelo Da Nota".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Código";
            public static readonly string ModeloDaNota = "Modelo Da Nota";
            public static readonly string Consumidor = "Consumidor";
            public static readonly string Descricao = "Descrição";
        }

        /// <summary>
        /// Id is the only field built with an explicit DbType.Int32 and the longer argument list.
        /// The other four pass just a name, a label and one number: 20 for the two code columns and
        /// 500 for the two text columns.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, 20);
        private readonly TableAdapterField m_ModeloDaNota = new TableAdapterField(FieldsName.ModeloDaNota, FieldsDescription.ModeloDaNota, 20);
        private readonly TableAdapterField m_Consumidor = new TableAdapterField(FieldsName.Consumidor, FieldsDescription.Consumidor, 500);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 500);

        /// <summary>
        /// These settings apply to every instance, including the 32 built inside the seed handler,
        /// each of which also subscribes its own handler.
        /// </summary>
        public TabelaClasseDeConsumo()
            : base(Definition.NomeDaTabela, false)
        {
            // The seed rows are not set here; they are assigned to InicialValues by the handler
            // subscribed on the next line.
            InicialValue = true;
            OnBeforeLoadValues += TabelaClasseDeConsumo_OnBeforeLoadValues;
        }

        /// <summary>
        /// Every property reads through the field's typed getter and writes by assigning Value,
        /// with no validation in this class.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public string Codigo
        {
            get { return m_Codigo.GetString(); }
            set { m_Codigo.Value = value; }
        }
        public string ModeloDaNota
        {
            get { return m_ModeloDaNota.GetString(); }
            set { m_ModeloDaNota.Value = value; }
        }
        public string Consumidor
        {
            get { return m_Consumidor.GetString(); }
            set { m_Consumidor.Value = value; }
        }
        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        /// <summary>
        /// Runs before the base loads values. Any stored row, even one not in the seed list, makes
        /// it return with InicialValues untouched. So the seed list is only offered while the table
        /// is empty, and once rows exist later runs assign nothing.
        /// </summary>
        private void TabelaClasseDeConsumo_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Reads all stored rows just to test for emptiness, so the cost grows with the table's
            // size.
            var entidade = DBGaldeZa.GetAll<TabelaClasseDeConsumo>();
            if (entidade.Count !=0)
                return;
            // 32 rows: 10 for model 6, 8 for model 28, 5 for model 29 and 9 split between models
            // 21 and 22. Id is never set on any of them, and the text values are assigned exactly
            // as written, including the trailing spaces in some Descricao values.
            InicialValues = new List<TableAdapter>
            {
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "10",Consumidor = "Comercial/prestação de serviços",Descricao = "01 linha por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "20",Consumidor = "Consumo próprio",Descricao = "01 linha consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "30",Consumidor = "Iluminação pública",Descricao = "01 linha consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "40",Consumidor = "Industrial",Descricao = "01 linha por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "50",Consumidor = "Poder público",Descricao = "01 linha consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "61",Consumidor = "Residencial - baixa renda",Descricao = "01 linha consolidando todo o consumo "},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "62",Consumidor = "Residencial - exceto baixa renda",Descricao = "01 linha consolidando todo o consumo "},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "70",Consumidor = "Rural",Descricao = "01 linha consolidando todo o consumo "},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "80",Consumidor = "Serviço público",Descricao = "01 linha consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "6" ,Codigo = "91",Consumidor = "Outra unidade da Federação",Descricao = "01 linha consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "28" ,Codigo = "10",Consumidor = "Comercial",Descricao = "01 registro por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "28" ,Codigo = "20",Consumidor = "Serviços",Descricao = "01 registro por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "28" ,Codigo = "40",Consumidor = "Industrial",Descricao = "01 registro por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "28" ,Codigo = "50",Consumidor = "Residencial",Descricao = "01 registro consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "28" ,Codigo = "60",Consumidor = "Distribuidor de gás natural comprimido",Descricao = "01 registro por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "28" ,Codigo = "70",Consumidor = "Cogeração",Descricao = "01 registro por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "28" ,Codigo = "80",Consumidor = "Termelétrica",Descricao = "01 registro por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "28" ,Codigo = "90",Consumidor = "Outros",Descricao = "01 registro consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "29" ,Codigo = "10",Consumidor = "Comercial/serviços",Descricao = "01 registro por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "29" ,Codigo = "40",Consumidor = "Industrial",Descricao = "01 registro por documento fiscal emitido"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "29" ,Codigo = "60",Consumidor = "Residencial",Descricao = "01 registro consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "29" ,Codigo = "80",Consumidor = "Serviço público",Descricao = "01 registro consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "29" ,Codigo = "90",Consumidor = "Outros tipos de consumo",Descricao = "01 registro consolidando todo o consumo"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "21" ,Codigo = "10",Consumidor = "Comercial/serviços/industrial",Descricao = "01 registro por documento fiscal emitido   21      22"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "22" ,Codigo = "10",Consumidor = "Comercial/serviços/industrial",Descricao = "01 registro por documento fiscal emitido   21      22"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "22" ,Codigo = "21",Consumidor = "Poder Público estadual isento",Descricao = "01 registro consolidando todo o consumo    -       22"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "22" ,Codigo = "30",Consumidor = "Residencial/pessoa física",Descricao = "01 registro consolidando todo o consumo        21      22"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "21" ,Codigo = "30",Consumidor = "Residencial/pessoa física",Descricao = "01 registro consolidando todo o consumo        21      22"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "22" ,Codigo = "60",Consumidor = "Outros tipos de consumo",Descricao = "01 registro consolidando todo o consumo  21      22"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "21" ,Codigo = "60",Consumidor = "Outros tipos de consumo",Descricao = "01 registro consolidando todo o consumo  21      22"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "22" ,Codigo = "61",Consumidor = "Serviço Consular isento",Descricao = "01 registro consolidando todo o consumo  21      22"},
                new TabelaClasseDeConsumo(){ModeloDaNota = "21" ,Codigo = "61",Consumidor = "Serviço Consular isento",Descricao = "01 registro consolidando todo o consumo  21      22"}
            };
        }
    }
}
