/*
 * Holds a fixed table of municipalities, each stored with its UF, name and numeric code, and
 * answers whether a given code is present in it. The constructor hooks a handler onto the base
 * class's OnAfterCreate event, and that handler inserts sixty rows through a single reused
 * instance. IsGinfes builds a query on CodigoMunicipio and reports whether any row matches. The
 * column names in FieldsName are the keys that both the field wrappers and the query lookup rely
 * on, so renaming one must be done in every place it is used.
 */
using Obberel.DI;
using System.Text;
using System.Data;

namespace GaldeZa.DI.PrefeiturasGinfes


{
    public class PadraoGinfes : TableAdapter
    {
        /// <summary>
        /// TableName is handed to the base constructor, so it names the table that every instance
        /// reads and writes.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PadraoGinfes";
        }

        /// <summary>
        /// These strings are the column identifiers: the field wrappers are built from them, and
        /// IsGinfes looks up Collumns[FieldsName.CodigoMunicipio] by the same key.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string UF = "UF";
            public static readonly string Municipio = "Municipio";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
        }

        /// <summary>
        /// These are human-readable labels passed as the second constructor argument of each field;
        /// they differ from FieldsName only in accents and spacing.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string UF = "UF";
            public static readonly string Municipio = "Município";
            public static readonly string CodigoMunicipio = "Codigo do Municipio";
        }

        /// <summary>
        /// ID is the only field built with a DbType, size, null and two boolean flags, and it
        /// reuses FieldsName.ID as its description.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsName.ID, DbType.Int32, 11, null, true, true);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 10);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 100);
        /// <summary>
        /// The code column is Int64, which matches the long CodigoMunicipio property, while
        /// IsGinfes passes an int parameter against it.
        /// </summary>
        private TableAdapterField m_CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, DbType.Int64);

        /// <summary>
        /// Registering the handler here means every new instance subscribes, so seeding happens
        /// whenever the base raises OnAfterCreate on one of them.
        /// </summary>
        public PadraoGinfes() : base(Definition.TableName, false)
        {
            this.OnAfterCreate += new TableAdapterEventHandler(PadraoGinfs_OnAfterCreate);
        }

        /// <summary>
        /// The handler ignores sender and e and writes through a separate instance rather than this
        /// one, so the seeded rows do not depend on the state of the object that raised the event.
        /// </summary>
        private void PadraoGinfs_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            // One object is reused for every row: each block overwrites UF, Municipio and
            // CodigoMunicipio and then calls Add, so no value carries over from the previous row.
            // ID is never assigned here.
            var PadraoGinfes = DBTaxOne.CreateObject<PadraoGinfes>();

            // Each block follows the same pattern, and a new row needs all three assignments
            // before Add; leaving one out would insert the previous row's value for that column.
            PadraoGinfes.UF = "AL";
            PadraoGinfes.Municipio = "Arapiraca";
            PadraoGinfes.CodigoMunicipio = 2700300;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Araraquara";
            PadraoGinfes.CodigoMunicipio = 3503208;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Araxá";
            PadraoGinfes.CodigoMunicipio = 3104007;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Betim";
            PadraoGinfes.CodigoMunicipio = 3106705;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "PE";
            PadraoGinfes.Municipio = "Caruaru";
            PadraoGinfes.CodigoMunicipio = 2604106;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Capivari";
            PadraoGinfes.CodigoMunicipio = 3510401;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Cataguases";
            PadraoGinfes.CodigoMunicipio = 3115300;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Cotia";
            PadraoGinfes.CodigoMunicipio = 3513009;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Diadema";
            PadraoGinfes.CodigoMunicipio = 3513801;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "CE";
            PadraoGinfes.Municipio = "Eusébio";
            PadraoGinfes.CodigoMunicipio = 2304285;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "CE";
            PadraoGinfes.Municipio = "Fortaleza";
            PadraoGinfes.CodigoMunicipio = 2304400;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Franca";
            PadraoGinfes.CodigoMunicipio = 3516200;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "RS";
            PadraoGinfes.Municipio = "Guaíba";
            PadraoGinfes.CodigoMunicipio = 4309308;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Guaratinguetá";
            PadraoGinfes.CodigoMunicipio = 3518404;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Guarujá";
            PadraoGinfes.CodigoMunicipio = 3518701;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Guarulhos";
            PadraoGinfes.CodigoMunicipio = 3518800;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Hortolândia";
            PadraoGinfes.CodigoMunicipio = 3519071;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "RJ";
            PadraoGinfes.Municipio = "Itaboraí";
            PadraoGinfes.CodigoMunicipio = 3301900;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Itabira";
            PadraoGinfes.CodigoMunicipio = 3131703;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Itu";
            PadraoGinfes.CodigoMunicipio = 3523909;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Jaboticabal";
            PadraoGinfes.CodigoMunicipio = 3524303;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Jardinópolis";
            PadraoGinfes.CodigoMunicipio = 3525102;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Jaú";
            PadraoGinfes.CodigoMunicipio = 3525300;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Jundiaí";
            PadraoGinfes.CodigoMunicipio = 3525904;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Lagoa Santa";
            PadraoGinfes.CodigoMunicipio = 3137601;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "AL";
            PadraoGinfes.Municipio = "Maceió";
            PadraoGinfes.CodigoMunicipio = 2704302;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "AM";
            PadraoGinfes.Municipio = "Manaus";
            PadraoGinfes.CodigoMunicipio = 1302603;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Morro Agudo";
            PadraoGinfes.CodigoMunicipio = 3531902;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Mauá";
            PadraoGinfes.CodigoMunicipio = 3529401;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Mococa";
            PadraoGinfes.CodigoMunicipio = 3530508;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Muriaé";
            PadraoGinfes.CodigoMunicipio = 3143906;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Olímpia";
            PadraoGinfes.CodigoMunicipio = 3533908;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "PR";
            PadraoGinfes.Municipio = "Paranaguá";
            PadraoGinfes.CodigoMunicipio = 4118204;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Paulínia";
            PadraoGinfes.CodigoMunicipio = 3536505;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "RS";
            PadraoGinfes.Municipio = "Pelotas";
            PadraoGinfes.CodigoMunicipio = 4314407;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Porto Ferreira";
            PadraoGinfes.CodigoMunicipio = 3540705;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Pouso Alegre";
            PadraoGinfes.CodigoMunicipio = 3152501;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Ribeirão das Neves";
            PadraoGinfes.CodigoMunicipio = 3154606;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Ribeirão Pires";
            PadraoGinfes.CodigoMunicipio = 3543303;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Ribeirão Preto";
            PadraoGinfes.CodigoMunicipio = 3543402;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Rio Claro";
            PadraoGinfes.CodigoMunicipio = 3543907;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Salto";
            PadraoGinfes.CodigoMunicipio = 3545209;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Santa Rita do Passa Quatro";
            PadraoGinfes.CodigoMunicipio = 3547502;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Santo André";
            PadraoGinfes.CodigoMunicipio = 3547809;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Santos";
            PadraoGinfes.CodigoMunicipio = 3548500;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "São Bernardo do Campo";
            PadraoGinfes.CodigoMunicipio = 3548708;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "São Caetano do Sul";
            PadraoGinfes.CodigoMunicipio = 3548807;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "São Carlos";
            PadraoGinfes.CodigoMunicipio = 3548906;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "São José do Rio Preto";
            PadraoGinfes.CodigoMunicipio = 3549805;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "São José dos Campos";
            PadraoGinfes.CodigoMunicipio = 3549904;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "São Roque";
            PadraoGinfes.CodigoMunicipio = 3550605;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Suzano";
            PadraoGinfes.CodigoMunicipio = 3552502;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Taquaritinga";
            PadraoGinfes.CodigoMunicipio = 3553708;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "MG";
            PadraoGinfes.Municipio = "Ubá";
            PadraoGinfes.CodigoMunicipio = 3169901;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Ubatuba";
            PadraoGinfes.CodigoMunicipio = 3555406;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "PR";
            PadraoGinfes.Municipio = "Umuarama";
            PadraoGinfes.CodigoMunicipio = 4128104;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";
            PadraoGinfes.Municipio = "Votuporanga";
            PadraoGinfes.CodigoMunicipio = 3557105;
            PadraoGinfes.Add();

            // The last three entries sit outside the alphabetical order of the rest. Position has
            // no effect on lookups, because IsGinfes only counts the rows that match.
            PadraoGinfes.UF = "PB";
            PadraoGinfes.Municipio = "João Pessoa";
            PadraoGinfes.CodigoMunicipio = 2507507;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "SP";            
            PadraoGinfes.Municipio = "São José do Rio Pardo";
            PadraoGinfes.CodigoMunicipio = 3549706;
            PadraoGinfes.Add();

            PadraoGinfes.UF = "PR";
            PadraoGinfes.Municipio = "São José dos Pinhais";
            PadraoGinfes.CodigoMunicipio = 4125506;
            PadraoGinfes.Add();

        }

        /// <summary>
        /// All four properties read through the typed getters of their field wrapper and write by
        /// assigning Value, so the wrappers hold the row state that Add and FillCollection work on.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }

        public string Municipio
        {
            get { return m_Municipio.GetString(); }
            set { m_Municipio.Value = value; }
        }

        public long CodigoMunicipio
        {
            get { return m_CodigoMunicipio.GetInt64(); }
            set { m_CodigoMunicipio.Value = value; }
        }

        /// <summary>
        /// Returns true when at least one seeded row has CodigoMunicipio equal to ibgeCode. For
        /// example, 3548500 matches the Santos row, so Count is 1 and the result is true; a code
        /// absent from the table gives an empty collection and false. Seven-digit codes such as
        /// these fit in an int.
        /// </summary>
        public static bool IsGinfes(int ibgeCode)
        {
            // A fresh instance is needed because the query and the Collumns lookup are both built
            // from an adapter object, and this method is static.
            var padraoGinfes = DBTaxOne.CreateObject<PadraoGinfes>();

            var query = new TableQuery(padraoGinfes);

            // The column is fetched by its FieldsName key, so the filter is an equality test on
            // CodigoMunicipio only.
            query.Where.Add(new QueryParam(padraoGinfes.Collumns[FieldsName.CodigoMunicipio], ibgeCode));

            // Duplicate codes would only raise Count, so the boolean result does not change.
            return padraoGinfes.FillCollection<PadraoGinfes>(query).Count > 0;
        }
    }
}
