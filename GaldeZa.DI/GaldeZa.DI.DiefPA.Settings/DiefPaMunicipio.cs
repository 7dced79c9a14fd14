/*
 * Describes one database table of municipality rows on top of the TableAdapter base, with a state
 * abbreviation, a name, a DIEF code, an IBGE code and an integer Id per row. Each typed property
 * reads or writes the Value of one private TableAdapterField. The nested structs supply the table
 * name and the column names and descriptions those fields are built from. The parameterless
 * constructor subscribes a handler to the base's OnAfterCreate event, and the copy constructor and
 * every seed row also run it. When that event is raised, the handler builds a fixed list of
 * municipality rows and hands it to the base through InicialValues.
 */
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DiefPA.Settings
{
    /// <summary>
    /// One instance stands for one row. Its values live in the five TableAdapterField members, and
    /// the table name it passes to the base comes from Definition.TableName.
    /// </summary>
    public class DiefPaMunicipio : TableAdapter
    {
        /// <summary>
        /// Holds the table name as a static readonly string. The struct has no instance data, so it
        /// only serves as a named home for the constant.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// The same text is passed to the base constructor, so changing it changes the name
            /// every instance hands to the base.
            /// </summary>
            public static readonly string TableName = "DiefPaMunicipio";
        }

        /// <summary>
        /// Column names used as the first argument of each TableAdapterField. The member for the
        /// state column is spelled Uf here, but its text is "UF", the same as the UF member in
        /// FieldsDescription.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Uf = "UF";
            public static readonly string Municipio = "Municipio";
            public static readonly string CodigoDief = "CodigoDief";
            public static readonly string IbgeCode = "IbgeCode";
        }

        /// <summary>
        /// Description strings passed as the second TableAdapterField argument. For all five
        /// columns the text equals the column name in FieldsName, so renaming a column in one
        /// struct but not the other would make the two differ.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string UF = "UF";
            public static readonly string Municipio = "Municipio";
            public static readonly string CodigoDief = "CodigoDief";
            public static readonly string IbgeCode = "IbgeCode";
        }

        /// <summary>
        /// Id is the only field built with an explicit DbType, Int32, which matches the GetInt32
        /// read in the Id property. None of the seed rows set Id, so for them this field stays as
        /// it was created here.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// The seed UF values are all two characters long ("PA"), the same as the 2 passed here.
        /// The other string fields use this same three-argument form with different numbers.
        /// </summary>
        private readonly TableAdapterField m_UF = new TableAdapterField(FieldsName.Uf, FieldsDescription.UF, 2);
        /// <summary>
        /// The longest seed name, SANTA MARIA DAS BARREIRAS, is 25 characters, well under the 200
        /// passed here.
        /// </summary>
        private readonly TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 200);
        /// <summary>
        /// Seed CodigoDief values are three or four digits kept as text, e.g. "400" for ANAPU and
        /// "4014" for ABAETETUBA. This class applies no padding or numeric conversion, so they stay
        /// distinct strings of different lengths.
        /// </summary>
        private readonly TableAdapterField m_CodigoDief = new TableAdapterField(FieldsName.CodigoDief, FieldsDescription.CodigoDief, 50);
        /// <summary>
        /// Seed IbgeCode values are seven-digit strings, under the 10 passed here.
        /// </summary>
        private readonly TableAdapterField m_IbgeCode = new TableAdapterField(FieldsName.IbgeCode, FieldsDescription.IbgeCode, 10);

        /// <summary>
        /// The read goes through GetInt32, so converting whatever Value holds into an int is left
        /// to TableAdapterField. The write stores the int straight into Value with no check.
        /// </summary>
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }

        /// <summary>
        /// Setting UF = "PA" puts "PA" into m_UF.Value, and a later read returns m_UF.GetString()
        /// on that value. The setter does not trim the text, check its length or change its case.
        /// </summary>
        public string UF { get { return m_UF.GetString(); } set { m_UF.Value = value; } }

        /// <summary>
        /// The properties are declared in a different order from the fields (CodigoDief before
        /// Municipio). Each property touches only its own field, so the order has no effect.
        /// </summary>
        public string CodigoDief { get { return m_CodigoDief.GetString(); } set { m_CodigoDief.Value = value; } }

        public string Municipio { get { return m_Municipio.GetString(); } set { m_Municipio.Value = value; } }

        /// <summary>
        /// Like the other string properties, this passes the value through unchanged, so a code
        /// longer than seven digits is not rejected here.
        /// </summary>
        public string IbgeCode { get { return m_IbgeCode.GetString(); } set { m_IbgeCode.Value = value; } }


        /// <summary>
        /// Every instance runs this constructor, including each seed row built in the handler and
        /// each copy made by the copy constructor. So each one sets InicialValue and subscribes its
        /// own handler.
        /// </summary>
        public DiefPaMunicipio() : base(Definition.TableName, false)
        {
            // Set per instance, not once per type, so a freshly created row already carries it
            // before any property is assigned.
            InicialValue = true;
            // Only the subscription happens here; the seed list is built in the handler. That is
            // why creating the seed instances inside the handler does not build further lists
            // while they are constructed. Building the list directly in this constructor would
            // create new instances whose constructors would build lists again, without end.
            OnAfterCreate += OnOnAfterCreate;
        }

        /// <summary>
        /// Chains to this() first, so the copy gets the table name, the InicialValue setting and
        /// its own handler before any values arrive from the source.
        /// </summary>
        public DiefPaMunicipio(DiefPaMunicipio diefPaMunicipio) : this()
        {
            // What is copied, and what happens when the source is null, are both decided by CopyBy
            // in the base.
            CopyBy(diefPaMunicipio);
        }

        /// <summary>
        /// The handler reads neither sender nor e, so the same list results whichever instance
        /// raised the event and whatever arguments came with it.
        /// </summary>
        private void OnOnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            // The list is typed as the base TableAdapter, so the rows are held as base references.
            // Each entry runs the parameterless constructor and then the four setters. For the
            // first entry that means storing "PA", "ABAETETUBA", "4014" and "1500107" and leaving
            // Id unset. Names are upper case with no accents or apostrophes ("PAU DARCO"), and
            // every entry has UF "PA". A new list of new instances is built each time the handler
            // runs.
            var inicialValues = new List<TableAdapter>
            {
                new DiefPaMunicipio { UF = "PA", Municipio = "ABAETETUBA", CodigoDief = "4014", IbgeCode = "1500107" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ABEL FIGUEIREDO", CodigoDief = "3751", IbgeCode = "1500131" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ACARA", CodigoDief = "4030", IbgeCode = "1500206" },
                new DiefPaMunicipio { UF = "PA", Municipio = "AFUA", CodigoDief = "4057", IbgeCode = "1500305" },
                new DiefPaMunicipio { UF = "PA", Municipio = "AGUA AZUL DO NORTE", CodigoDief = "3832", IbgeCode = "1500347" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ALENQUER", CodigoDief = "4073", IbgeCode = "1500404" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ALMEIRIM", CodigoDief = "4090", IbgeCode = "1500503" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ALTAMIRA", CodigoDief = "4111", IbgeCode = "1500602" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ANAJAS", CodigoDief = "4138", IbgeCode = "1500701" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ANANINDEUA", CodigoDief = "4154", IbgeCode = "1500800" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ANAPU", CodigoDief = "400", IbgeCode = "1500859" },
                new DiefPaMunicipio { UF = "PA", Municipio = "AUGUSTO CORREA", CodigoDief = "4170", IbgeCode = "1500909" },
                new DiefPaMunicipio { UF = "PA", Municipio = "AURORA DO PARA", CodigoDief = "3891", IbgeCode = "1500958" },
                new DiefPaMunicipio { UF = "PA", Municipio = "AVEIRO", CodigoDief = "4197", IbgeCode = "1501006" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BAGRE", CodigoDief = "4219", IbgeCode = "1501105" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BAIAO", CodigoDief = "4235", IbgeCode = "1501204" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BANNACH", CodigoDief = "426", IbgeCode = "1501253" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BARCARENA", CodigoDief = "4251", IbgeCode = "1501303" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BELEM", CodigoDief = "4278", IbgeCode = "1501402" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BELTERRA", CodigoDief = "442", IbgeCode = "1501451" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BENEVIDES", CodigoDief = "4294", IbgeCode = "1501501" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BOM JESUS DO TOCANTINS", CodigoDief = "5754", IbgeCode = "1501576" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BONITO", CodigoDief = "4316", IbgeCode = "1501600" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BRAGANCA", CodigoDief = "4332", IbgeCode = "1501709" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BRASIL NOVO", CodigoDief = "6394", IbgeCode = "1501725" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BREJO GRANDE DO ARAGUAIA", CodigoDief = "5770", IbgeCode = "1501758" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BREU BRANCO", CodigoDief = "6254", IbgeCode = "1501782" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BREVES", CodigoDief = "4359", IbgeCode = "1501808" },
                new DiefPaMunicipio { UF = "PA", Municipio = "BUJARU", CodigoDief = "4375", IbgeCode = "1501907" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CACHOEIRA DO ARARI", CodigoDief = "4391", IbgeCode = "1502004" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CACHOEIRA DO PIRIA", CodigoDief = "469", IbgeCode = "1501956" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CAMETA", CodigoDief = "4413", IbgeCode = "1502103" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CANAA DOS CARAJAS", CodigoDief = "485", IbgeCode = "1502152" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CAPANEMA", CodigoDief = "4430", IbgeCode = "1502202" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CAPITAO POCO", CodigoDief = "4456", IbgeCode = "1502301" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CASTANHAL", CodigoDief = "4472", IbgeCode = "1502400" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CHAVES", CodigoDief = "4499", IbgeCode = "1502509" },
                new DiefPaMunicipio { UF = "PA", Municipio = "COLARES", CodigoDief = "4510", IbgeCode = "1502608" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CONCEICAO DO ARAGUAIA", CodigoDief = "4537", IbgeCode = "1502707" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CONCORDIA DO PARA", CodigoDief = "5797", IbgeCode = "1502756" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CUMARU DO NORTE", CodigoDief = "3859", IbgeCode = "1502764" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CURIONOPOLIS", CodigoDief = "5819", IbgeCode = "1502772" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CURRALINHO", CodigoDief = "4553", IbgeCode = "1502806" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CURUA", CodigoDief = "507", IbgeCode = "1502855" },
                new DiefPaMunicipio { UF = "PA", Municipio = "CURUCA", CodigoDief = "4570", IbgeCode = "1502905" },
                new DiefPaMunicipio { UF = "PA", Municipio = "DOM ELISEU", CodigoDief = "5835", IbgeCode = "1502939" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ELDORADO DOS CARAJAS", CodigoDief = "3778", IbgeCode = "1502954" },
                new DiefPaMunicipio { UF = "PA", Municipio = "FARO", CodigoDief = "4596", IbgeCode = "1503002" },
                new DiefPaMunicipio { UF = "PA", Municipio = "FLORESTA DO ARAGUAIA", CodigoDief = "523", IbgeCode = "1503044" },
                new DiefPaMunicipio { UF = "PA", Municipio = "GARRAFAO DO NORTE", CodigoDief = "5851", IbgeCode = "1503077" },
                new DiefPaMunicipio { UF = "PA", Municipio = "GOIANESIA DO PARA", CodigoDief = "6270", IbgeCode = "1503093" },
                new DiefPaMunicipio { UF = "PA", Municipio = "GURUPA", CodigoDief = "4618", IbgeCode = "1503101" },
                new DiefPaMunicipio { UF = "PA", Municipio = "IGARAPE-ACU", CodigoDief = "4634", IbgeCode = "1503200" },
                new DiefPaMunicipio { UF = "PA", Municipio = "IGARAPE-MIRI", CodigoDief = "4650", IbgeCode = "1503309" },
                new DiefPaMunicipio { UF = "PA", Municipio = "INHANGAPI", CodigoDief = "4677", IbgeCode = "1503408" },
                new DiefPaMunicipio { UF = "PA", Municipio = "IPIXUNA DO PARA", CodigoDief = "6211", IbgeCode = "1503457" },
                new DiefPaMunicipio { UF = "PA", Municipio = "IRITUIA", CodigoDief = "4693", IbgeCode = "1503507" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ITAITUBA", CodigoDief = "4715", IbgeCode = "1503606" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ITUPIRANGA", CodigoDief = "4731", IbgeCode = "1503705" },
                new DiefPaMunicipio { UF = "PA", Municipio = "JACAREACANGA", CodigoDief = "6319", IbgeCode = "1503754" },
                new DiefPaMunicipio { UF = "PA", Municipio = "JACUNDA", CodigoDief = "4758", IbgeCode = "1503804" },
                new DiefPaMunicipio { UF = "PA", Municipio = "JURUTI", CodigoDief = "4774", IbgeCode = "1503903" },
                new DiefPaMunicipio { UF = "PA", Municipio = "LIMOEIRO DO AJURU", CodigoDief = "4790", IbgeCode = "1504000" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MAE DO RIO", CodigoDief = "5878", IbgeCode = "1504059" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MAGALHAES BARATA", CodigoDief = "4812", IbgeCode = "1504109" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MARABA", CodigoDief = "4839", IbgeCode = "1504208" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MARACANA", CodigoDief = "4855", IbgeCode = "1504307" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MARAPANIM", CodigoDief = "4871", IbgeCode = "1504406" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MARITUBA", CodigoDief = "540", IbgeCode = "1504422" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MEDICILANDIA", CodigoDief = "5894", IbgeCode = "1504455" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MELGACO", CodigoDief = "4898", IbgeCode = "1504505" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MOCAJUBA", CodigoDief = "4910", IbgeCode = "1504604" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MOJU", CodigoDief = "4936", IbgeCode = "1504703" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MOJUI DOS CAMPOS", CodigoDief = "1190", IbgeCode = "1504752" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MONTE ALEGRE", CodigoDief = "4952", IbgeCode = "1504802" },
                new DiefPaMunicipio { UF = "PA", Municipio = "MUANA", CodigoDief = "4979", IbgeCode = "1504901" },
                new DiefPaMunicipio { UF = "PA", Municipio = "NOVA ESPERANCA DO PIRIA", CodigoDief = "3913", IbgeCode = "1504950" },
                new DiefPaMunicipio { UF = "PA", Municipio = "NOVA IPIXUNA", CodigoDief = "566", IbgeCode = "1504976" },
                new DiefPaMunicipio { UF = "PA", Municipio = "NOVA TIMBOTEUA", CodigoDief = "4995", IbgeCode = "1505007" },
                new DiefPaMunicipio { UF = "PA", Municipio = "NOVO PROGRESSO", CodigoDief = "6335", IbgeCode = "1505031" },
                new DiefPaMunicipio { UF = "PA", Municipio = "NOVO REPARTIMENTO", CodigoDief = "6297", IbgeCode = "1505064" },
                new DiefPaMunicipio { UF = "PA", Municipio = "OBIDOS", CodigoDief = "5010", IbgeCode = "1505106" },
                new DiefPaMunicipio { UF = "PA", Municipio = "OEIRAS DO PARA", CodigoDief = "5037", IbgeCode = "1505205" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ORIXIMINA", CodigoDief = "5053", IbgeCode = "1505304" },
                new DiefPaMunicipio { UF = "PA", Municipio = "OUREM", CodigoDief = "5070", IbgeCode = "1505403" },
                new DiefPaMunicipio { UF = "PA", Municipio = "OURILANDIA DO NORTE", CodigoDief = "5916", IbgeCode = "1505437" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PALESTINA DO PARA", CodigoDief = "3794", IbgeCode = "1505494" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PARAGOMINAS", CodigoDief = "5096", IbgeCode = "1505502" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PARAUAPEBAS", CodigoDief = "5959", IbgeCode = "1505536" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PACAJA", CodigoDief = "5932", IbgeCode = "1505486" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PAU DARCO", CodigoDief = "3875", IbgeCode = "1505551" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PEIXE-BOI", CodigoDief = "5118", IbgeCode = "1505601" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PICARRA", CodigoDief = "582", IbgeCode = "1505635" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PLACAS", CodigoDief = "604", IbgeCode = "1505650" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PONTA DE PEDRAS", CodigoDief = "5134", IbgeCode = "1505700" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PORTEL", CodigoDief = "5150", IbgeCode = "1505809" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PORTO DE MOZ", CodigoDief = "5177", IbgeCode = "1505908" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PRAINHA", CodigoDief = "5193", IbgeCode = "1506005" },
                new DiefPaMunicipio { UF = "PA", Municipio = "PRIMAVERA", CodigoDief = "5215", IbgeCode = "1506104" },
                new DiefPaMunicipio { UF = "PA", Municipio = "QUATIPURU", CodigoDief = "620", IbgeCode = "1506112" },
                new DiefPaMunicipio { UF = "PA", Municipio = "REDENCAO", CodigoDief = "5673", IbgeCode = "1506138" },
                new DiefPaMunicipio { UF = "PA", Municipio = "RIO MARIA", CodigoDief = "5690", IbgeCode = "1506161" },
                new DiefPaMunicipio { UF = "PA", Municipio = "RONDON DO PARA", CodigoDief = "5738", IbgeCode = "1506187" },
                new DiefPaMunicipio { UF = "PA", Municipio = "RUROPOLIS", CodigoDief = "5975", IbgeCode = "1506195" },
                new DiefPaMunicipio { UF = "PA", Municipio = "RUROPOLIS", CodigoDief = "5975", IbgeCode = "1506195" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SALINOPOLIS", CodigoDief = "5231", IbgeCode = "1506203" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SALVATERRA", CodigoDief = "5258", IbgeCode = "1506302" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTA BARBARA DO PARA", CodigoDief = "3697", IbgeCode = "1506351" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTA CRUZ DO ARARI", CodigoDief = "5274", IbgeCode = "1506401" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTA ISABEL DO PARA", CodigoDief = "5290", IbgeCode = "1506500" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTA LUZIA DO PARA", CodigoDief = "3719", IbgeCode = "1506559" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTA MARIA DAS BARREIRAS", CodigoDief = "5991", IbgeCode = "1506583" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTA MARIA DO PARA", CodigoDief = "5312", IbgeCode = "1506609" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTANA DO ARAGUAIA", CodigoDief = "5339", IbgeCode = "1506708" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTAREM", CodigoDief = "5355", IbgeCode = "1506807" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTAREM NOVO", CodigoDief = "5371", IbgeCode = "1506906" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SANTO ANTONIO DO TAUA", CodigoDief = "5398", IbgeCode = "1507003" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO CAETANO DE ODIVELAS", CodigoDief = "5410", IbgeCode = "1507102" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO DOMINGOS DO ARAGUAIA", CodigoDief = "3816", IbgeCode = "1507151" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO DOMINGOS DO CAPIM", CodigoDief = "5436", IbgeCode = "1507201" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO FELIX DO XINGU", CodigoDief = "5452", IbgeCode = "1507300" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO FRANCISCO DO PARA", CodigoDief = "5479", IbgeCode = "1507409" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO GERALDO DO ARAGUAIA", CodigoDief = "6190", IbgeCode = "1507458" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO JOAO DA PONTA", CodigoDief = "647", IbgeCode = "1507466" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO JOAO DE PIRABAS", CodigoDief = "3930", IbgeCode = "1507474" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO JOAO DO ARAGUAIA", CodigoDief = "5495", IbgeCode = "1507508" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO MIGUEL DO GUAMA", CodigoDief = "5517", IbgeCode = "1507607" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAO SEBASTIAO DA BOA VISTA", CodigoDief = "5533", IbgeCode = "1507706" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SAPUCAIA", CodigoDief = "663", IbgeCode = "1507755" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SENADOR JOSE PORFIRIO", CodigoDief = "5550", IbgeCode = "1507805" },
                new DiefPaMunicipio { UF = "PA", Municipio = "SOURE", CodigoDief = "5576", IbgeCode = "1507904" },
                new DiefPaMunicipio { UF = "PA", Municipio = "TAILANDIA", CodigoDief = "3956", IbgeCode = "1507953" },
                new DiefPaMunicipio { UF = "PA", Municipio = "TERRA ALTA", CodigoDief = "3735", IbgeCode = "1507961" },
                new DiefPaMunicipio { UF = "PA", Municipio = "TERRA SANTA", CodigoDief = "6378", IbgeCode = "1507979" },
                new DiefPaMunicipio { UF = "PA", Municipio = "TOME-ACU", CodigoDief = "5592", IbgeCode = "1508001" },
                new DiefPaMunicipio { UF = "PA", Municipio = "TRACUATEUA", CodigoDief = "680", IbgeCode = "1508035" },
                new DiefPaMunicipio { UF = "PA", Municipio = "TRAIRAO", CodigoDief = "6351", IbgeCode = "1508050" },
                new DiefPaMunicipio { UF = "PA", Municipio = "TUCUMA", CodigoDief = "3972", IbgeCode = "1508084" },
                new DiefPaMunicipio { UF = "PA", Municipio = "TUCURUI", CodigoDief = "5614", IbgeCode = "1508100" },
                new DiefPaMunicipio { UF = "PA", Municipio = "ULIANOPOLIS", CodigoDief = "6238", IbgeCode = "1508126" },
                new DiefPaMunicipio { UF = "PA", Municipio = "URUARA", CodigoDief = "3999", IbgeCode = "1508159" },
                new DiefPaMunicipio { UF = "PA", Municipio = "VIGIA", CodigoDief = "5630", IbgeCode = "1508209" },
                new DiefPaMunicipio { UF = "PA", Municipio = "VISEU", CodigoDief = "5657", IbgeCode = "1508308" },
                new DiefPaMunicipio { UF = "PA", Municipio = "VITORIA DO XINGU", CodigoDief = "6416", IbgeCode = "1508357" },
                new DiefPaMunicipio { UF = "PA", Municipio = "XINGUARA", CodigoDief = "5711", IbgeCode = "1508407" },
            };

            // Assigned only after the whole initializer has finished, so InicialValues never
            // receives a partly filled list. Each run of the handler assigns a new list reference
            // built from fresh instances.
            InicialValues = inicialValues;
        }
    }
}
