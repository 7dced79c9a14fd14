/*
 * Defines a table-backed list of countries, each with an Id, a Portuguese name and two codes
 * stored as strings, and fills that table with a fixed set of entries. Column names and display
 * labels are static strings in nested structs. Each pair of name and label builds one
 * TableAdapterField, and the matching property reads it through GetString and writes it through
 * Value. The constructor passes the table name to TableAdapter, sets InicialValue and attaches a
 * handler to OnBeforeLoadValues. When that event fires, the handler removes every row
 * DBGaldeZa.GetAll returns for this type, then assigns InicialValues a newly built list of
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Each instance stands for one row of the BacenCountry table. The four private fields hold the
    /// column values, and the public properties wrap them as plain strings.
    /// </summary>
    public class BacenCountry : TableAdapter
    {
        /// <summary>
        /// Holds the table name as a static readonly string, not a const. The constructor reads it
        /// when it calls the base constructor.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor by every instance, including each element built
            /// inside the seed list, so they all name the same table.
            /// </summary>
            public static readonly string TableName = "BacenCountry";
        }

        /// <summary>
        /// Column names used by the field declarations below. Each string is the same text as the
        /// property it backs, so the Id property maps to the Id column, Name to Name, and so on.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Name = "Name";
            public static readonly string BacenCode = "BacenCode";
            public static readonly string SisComexCode = "SisComexCode";
        }

        /// <summary>
        /// Portuguese display labels, one for each entry in FieldsName with the same member names.
        /// Each goes into its field constructor as the second argument, right after the column
        /// name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string Name = "Nome País";
            public static readonly string BacenCode = "Cod. Banco Central";
            public static readonly string SisComexCode = "Cod. SisComex";
        }

        /// <summary>
        /// Id is the only field built with the longer constructor, which takes DbType.String, the
        /// numbers 3 and 0, and two flags. Every Id in the seed list has two or three characters,
        /// for example BR and CAN.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.String, 3, 0, true, false);
         /// <summary>
         /// Name uses the shorter constructor with 100. The longest seed names, such as República
         /// Democrática do Congo, are about thirty characters.
         /// </summary>
         private TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, FieldsDescription.Name, 100);
         /// <summary>
         /// BacenCode gets 4, and the seed codes have three or four digits, for example 370 for AD
         /// and 1058 for BR. A five-digit code would go past this number.
         /// </summary>
         private TableAdapterField m_BacenCode = new TableAdapterField(FieldsName.BacenCode, FieldsDescription.BacenCode, 4);
         /// <summary>
         /// SisComexCode gets 10, while its seed values have at most three digits. In the examples
         /// checked, each one is the BacenCode with the last digit dropped: 1058 gives 105, and 370
         /// gives 37. Both values are typed by hand, though, and no code derives one from the
         /// other.
         /// </summary>
         private TableAdapterField m_SisComexCode = new TableAdapterField(FieldsName.SisComexCode, FieldsDescription.SisComexCode, 10);

        /// <summary>
        /// Passes the table name and false to TableAdapter, then sets up seeding. Every
        /// BacenCountry built anywhere runs these two steps, including each element of the seed
        /// list and each copy made by the copy constructor.
        /// </summary>
        public BacenCountry() : base(Definition.TableName, false)
        {
            // Set to true on every instance, alongside the handler attached next, which is the
            // code that assigns InicialValues.
            InicialValue = true;            
            // The constructor has no check for an existing subscription, so each new instance
            // attaches its own handler. That includes every entry created inside the handler's own
            // list.
            OnBeforeLoadValues += BacenCountry_OnBeforeLoadValues;
        }

        /// <summary>
        /// Swaps the stored rows for the fixed list. It first removes every row GetAll returns,
        /// then builds a new list and assigns it to InicialValues. Running it twice gives the same
        /// end state: the second run again removes whatever is stored and assigns an equal list.
        /// </summary>
        private void BacenCountry_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Called with no filter, so the result includes rows of this type from any source,
            // whether added by hand or left by an earlier run of this handler.
            var currentValues = DBGaldeZa.GetAll<BacenCountry>();
            // When the query returns nothing, as with a table that has no rows, the removal step
            // is skipped and the handler goes straight to building the list.
            if (currentValues.Any())
            {
                // Calls Remove on each stored row in turn. If one call throws, the exception
                // leaves the handler at this point, so the remaining rows stay and InicialValues
                // is not reassigned.
                currentValues.ForEach(c => c.Remove());
            }

            // Each entry runs the parameterless constructor before its object initializer sets Id,
            // Name, BacenCode and usually SisComexCode. Entries such as BY, DZ, FO, KW and SK
            // never set SisComexCode, so that field keeps whatever it holds before any assignment.
            // Most Ids have two letters, but some near the end have three, such as CAN, MAD and
            // CZP. The final entries are not in alphabetical order, and the list keeps the order
            // written here.
            InicialValues = new List<TableAdapter>()
            {
                 new BacenCountry(){ Id = "AD", Name ="Andorra.", BacenCode="370", SisComexCode="37"},
 new BacenCountry(){ Id = "AE", Name ="Emirados Árabes Unidos", BacenCode="2445", SisComexCode="244"},
 new BacenCountry(){ Id = "AF", Name ="Afeganistão", BacenCode="132", SisComexCode="13"},
 new BacenCountry(){ Id = "AG", Name ="Antigua e Barbuda", BacenCode="434", SisComexCode="43"},
 new BacenCountry(){ Id = "AI", Name ="Anguilla", BacenCode="418", SisComexCode="41"},
 new BacenCountry(){ Id = "AL", Name ="Albânia", BacenCode="175", SisComexCode="17"},
 new BacenCountry(){ Id = "AM", Name ="Armênia", BacenCode="647", SisComexCode="64"},
 new BacenCountry(){ Id = "AN", Name ="Antilhas Holandesas", BacenCode="477", SisComexCode="47"},
 new BacenCountry(){ Id = "AO", Name ="Angola", BacenCode="400", SisComexCode="40"},
 new BacenCountry(){ Id = "AR", Name ="Argentina", BacenCode="639", SisComexCode="63"},
 new BacenCountry(){ Id = "AS", Name ="Samoa Americana", BacenCode="6912", SisComexCode="691"},
 new BacenCountry(){ Id = "AT", Name ="Áustria", BacenCode="728", SisComexCode="72"},
 new BacenCountry(){ Id = "AU", Name ="Austrália", BacenCode="698", SisComexCode="69"},
 new BacenCountry(){ Id = "AW", Name ="Aruba", BacenCode="655", SisComexCode="65"},
 new BacenCountry(){ Id = "AZ", Name ="Azerbaijão", BacenCode="736", SisComexCode="73"},
 new BacenCountry(){ Id = "BA", Name ="Bósnia-Herzegóvina", BacenCode="981", SisComexCode="98"},
 new BacenCountry(){ Id = "BB", Name ="Barbados", BacenCode="833", SisComexCode="83"},
 new BacenCountry(){ Id = "BD", Name ="Bangladesh", BacenCode="817", SisComexCode="81"},
 new BacenCountry(){ Id = "BE", Name ="Bélgica", BacenCode="876", SisComexCode="87"},
 new BacenCountry(){ Id = "BF", Name ="Burkina Fasso", BacenCode="310", SisComexCode="31"},
 new BacenCountry(){ Id = "BG", Name ="Bulgária", BacenCode="1112", SisComexCode="111"},
 new BacenCountry(){ Id = "BH", Name ="Barein", BacenCode="809", SisComexCode="80"},
 new BacenCountry(){ Id = "BI", Name ="Burundi", BacenCode="1155", SisComexCode="115"},
 new BacenCountry(){ Id = "BJ", Name ="Benin", BacenCode="2291", SisComexCode="229"},
 new BacenCountry(){ Id = "BM", Name ="Bermuda", BacenCode="906", SisComexCode="90"},
 new BacenCountry(){ Id = "BN", Name ="Brunei", BacenCode="1082", SisComexCode="108"},
 new BacenCountry(){ Id = "BO", Name ="Bolívia", BacenCode="973", SisComexCode="97"},
 new BacenCountry(){ Id = "BR", Name ="Brasil", BacenCode="1058", SisComexCode="105"},
 new BacenCountry(){ Id = "BS", Name ="Bahamas", BacenCode="779", SisComexCode="77"},
 new BacenCountry(){ Id = "BT", Name ="Butão", BacenCode="1198", SisComexCode="119"},
 new BacenCountry(){ Id = "BW", Name ="Botsuana", BacenCode="1015", SisComexCode="101"},
 new BacenCountry(){ Id = "BY", Name ="Bielo-Rússia", BacenCode="850"},
 new BacenCountry(){ Id = "BZ", Name ="Belize", BacenCode="884", SisComexCode="88"},
 new BacenCountry(){ Id = "CA", Name ="Canadá", BacenCode="1490", SisComexCode="149"},
 new BacenCountry(){ Id = "CC", Name ="Ilhas Coco", BacenCode="1651", SisComexCode="165"},
 new BacenCountry(){ Id = "CD", Name ="República Democrática do Congo", BacenCode="1775", SisComexCode="177"},
 new BacenCountry(){ Id = "CF", Name ="República Centro-Africana", BacenCode="6408", SisComexCode="640"},
 new BacenCountry(){ Id = "CG", Name ="Congo", BacenCode="8885", SisComexCode="888"},
 new BacenCountry(){ Id = "CH", Name ="Suiça", BacenCode="7676", SisComexCode="767"},
 new BacenCountry(){ Id = "CI", Name ="Costa do Marfim", BacenCode="1937", SisComexCode="193"},
 new BacenCountry(){ Id = "CK", Name ="Ihas Cook", BacenCode="1830", SisComexCode="183"},
 new BacenCountry(){ Id = "CL", Name ="Chile", BacenCode="1589", SisComexCode="158"},
 new BacenCountry(){ Id = "CM", Name ="Camarões", BacenCode="1457", SisComexCode="145"},
 new BacenCountry(){ Id = "CN", Name ="China", BacenCode="1600", SisComexCode="160"},
 new BacenCountry(){ Id = "CO", Name ="Colômbia", BacenCode="1694", SisComexCode="169"},
 new BacenCountry(){ Id = "CR", Name ="Costa Rica", BacenCode="1961", SisComexCode="196"},
 new BacenCountry(){ Id = "CU", Name ="Cuba", BacenCode="1996", SisComexCode="199"},
 new BacenCountry(){ Id = "CV", Name ="Cabo Verde", BacenCode="1279", SisComexCode="127"},
 new BacenCountry(){ Id = "CX", Name ="Ilhas Christmas", BacenCode="5118", SisComexCode="511"},
 new BacenCountry(){ Id = "CY", Name ="Chipre", BacenCode="1635", SisComexCode="163"},
 new BacenCountry(){ Id = "CZ", Name ="República Checa", BacenCode="7919", SisComexCode="791"},
 new BacenCountry(){ Id = "DE", Name ="Alemanha", BacenCode="230", SisComexCode="23"},
 new BacenCountry(){ Id = "DJ", Name ="Djibuti", BacenCode="7838", SisComexCode="783"},
 new BacenCountry(){ Id = "DK", Name ="Dinamarca", BacenCode="2321", SisComexCode="232"},
 new BacenCountry(){ Id = "DM", Name ="Dominica", BacenCode="2356", SisComexCode="235"},
 new BacenCountry(){ Id = "DO", Name ="República Dominicana", BacenCode="6475", SisComexCode="647"},
 new BacenCountry(){ Id = "DZ", Name ="Algéria", BacenCode="590"},
 new BacenCountry(){ Id = "EC", Name ="Ecuador", BacenCode="2399", SisComexCode="239"},
 new BacenCountry(){ Id = "EE", Name ="Estônia", BacenCode="2518", SisComexCode="251"},
 new BacenCountry(){ Id = "EG", Name ="Egito", BacenCode="2402", SisComexCode="240"},
 new BacenCountry(){ Id = "EH", Name ="Saara Ocidental", BacenCode="6858", SisComexCode="685"},
 new BacenCountry(){ Id = "EL", Name ="Grécia", BacenCode="3018", SisComexCode="301"},
 new BacenCountry(){ Id = "ER", Name ="Eritréia", BacenCode="2437", SisComexCode="243"},
 new BacenCountry(){ Id = "ES", Name ="Espanha", BacenCode="2453", SisComexCode="245"},
 new BacenCountry(){ Id = "ET", Name ="Etiópia", BacenCode="2534", SisComexCode="253"},
 new BacenCountry(){ Id = "FI", Name ="Finlândia", BacenCode="2712", SisComexCode="271"},
 new BacenCountry(){ Id = "FJ", Name ="Fiji", BacenCode="8702", SisComexCode="870"},
 new BacenCountry(){ Id = "FK", Name ="Ilhas Malvinas", BacenCode="2550", SisComexCode="255"},
 new BacenCountry(){ Id = "FM", Name ="Micronésia", BacenCode="4995", SisComexCode="499"},
 new BacenCountry(){ Id = "FO", Name ="Ilhas Faroe", BacenCode="2593"},
 new BacenCountry(){ Id = "FR", Name ="França", BacenCode="2755", SisComexCode="275"},
 new BacenCountry(){ Id = "GA", Name ="Gabão", BacenCode="2810", SisComexCode="281"},
 new BacenCountry(){ Id = "GB", Name ="Reino Unido", BacenCode="6289", SisComexCode="628"},
 new BacenCountry(){ Id = "GD", Name ="Granada", BacenCode="2976", SisComexCode="297"},
 new BacenCountry(){ Id = "GE", Name ="Georgia", BacenCode="2917", SisComexCode="291"},
 new BacenCountry(){ Id = "GF", Name ="Guiana Francesa", BacenCode="3255", SisComexCode="325"},
 new BacenCountry(){ Id = "GH", Name ="Gana", BacenCode="2895", SisComexCode="289"},
 new BacenCountry(){ Id = "GI", Name ="Gibraltar", BacenCode="2933", SisComexCode="293"},
 new BacenCountry(){ Id = "GL", Name ="Groenlândia", BacenCode="3050", SisComexCode="305"},
 new BacenCountry(){ Id = "GM", Name ="Gâmbia", BacenCode="2852", SisComexCode="285"},
 new BacenCountry(){ Id = "GN", Name ="Guiné", BacenCode="3298", SisComexCode="329"},
 new BacenCountry(){ Id = "GP", Name ="Guadalupe", BacenCode="3093", SisComexCode="309"},
 new BacenCountry(){ Id = "GQ", Name ="Guiné Equatorial", BacenCode="3310", SisComexCode="331"},
 new BacenCountry(){ Id = "GT", Name ="Guatemala", BacenCode="3174", SisComexCode="317"},
 new BacenCountry(){ Id = "GU", Name ="Guam", BacenCode="3131", SisComexCode="313"},
 new BacenCountry(){ Id = "GW", Name ="Guiné-Bissau", BacenCode="3344", SisComexCode="334"},
 new BacenCountry(){ Id = "GY", Name ="Guiana", BacenCode="3379", SisComexCode="337"},
 new BacenCountry(){ Id = "HK", Name ="Hong Kong (China)", BacenCode="3514", SisComexCode="351"},
 new BacenCountry(){ Id = "HN", Name ="Honduras", BacenCode="3450", SisComexCode="345"},
 new BacenCountry(){ Id = "HR", Name ="Croácia", BacenCode="1953", SisComexCode="195"},
 new BacenCountry(){ Id = "HT", Name ="Haiti", BacenCode="3417", SisComexCode="341"},
 new BacenCountry(){ Id = "HU", Name ="Hungria", BacenCode="3557", SisComexCode="355"},
 new BacenCountry(){ Id = "ID", Name ="Indonésia", BacenCode="3654", SisComexCode="365"},
 new BacenCountry(){ Id = "IE", Name ="Irlanda", BacenCode="3751", SisComexCode="375"},
 new BacenCountry(){ Id = "IL", Name ="Israel", BacenCode="3832", SisComexCode="383"},
 new BacenCountry(){ Id = "IN", Name ="Índia", BacenCode="3611", SisComexCode="361"},
 new BacenCountry(){ Id = "IO", Name ="Brit.Ind.Oc.Ter", BacenCode="7820", SisComexCode="782"},
 new BacenCountry(){ Id = "IQ", Name ="Iraque", BacenCode="3697", SisComexCode="369"},
 new BacenCountry(){ Id = "IR", Name ="Irã", BacenCode="3727", SisComexCode="372"},
 new BacenCountry(){ Id = "IS", Name ="Islândia", BacenCode="3794", SisComexCode="379"},
 new BacenCountry(){ Id = "IT", Name ="Itália", BacenCode="3867", SisComexCode="386"},
 new BacenCountry(){ Id = "JM", Name ="Jamaica", BacenCode="3913", SisComexCode="391"},
 new BacenCountry(){ Id = "JO", Name ="Jordânia", BacenCode="4030", SisComexCode="403"},
 new BacenCountry(){ Id = "JP", Name ="Japão", BacenCode="3999", SisComexCode="399"},
 new BacenCountry(){ Id = "KE", Name ="Quênia", BacenCode="6238", SisComexCode="623"},
 new BacenCountry(){ Id = "KG", Name ="Quirguistão", BacenCode="6254", SisComexCode="625"},
 new BacenCountry(){ Id = "KH", Name ="Camboja", BacenCode="1414", SisComexCode="141"},
 new BacenCountry(){ Id = "KI", Name ="Kiribati", BacenCode="4111", SisComexCode="411"},
 new BacenCountry(){ Id = "KM", Name ="Comores", BacenCode="1732", SisComexCode="173"},
 new BacenCountry(){ Id = "KN", Name ="São Cristóvão e Nevis", BacenCode="6955", SisComexCode="695"},
 new BacenCountry(){ Id = "KP", Name ="Coréia do Norte", BacenCode="1872", SisComexCode="187"},
 new BacenCountry(){ Id = "KR", Name ="Coréia do Sul", BacenCode="1902", SisComexCode="190"},
 new BacenCountry(){ Id = "KW", Name ="Kuwait", BacenCode="1988"},
 new BacenCountry(){ Id = "KZ", Name ="Cazaquistão", BacenCode="1538", SisComexCode="153"},
 new BacenCountry(){ Id = "LA", Name ="Laos", BacenCode="4200", SisComexCode="420"},
 new BacenCountry(){ Id = "LB", Name ="Líbano", BacenCode="4316", SisComexCode="431"},
 new BacenCountry(){ Id = "LC", Name ="Santa Lucia", BacenCode="7153", SisComexCode="715"},
 new BacenCountry(){ Id = "LI", Name ="Liechtenstein", BacenCode="4405", SisComexCode="440"},
 new BacenCountry(){ Id = "LK", Name ="Sri Lanka", BacenCode="7501", SisComexCode="750"},
 new BacenCountry(){ Id = "LR", Name ="Libéria", BacenCode="4340", SisComexCode="434"},
 new BacenCountry(){ Id = "LS", Name ="Lesoto", BacenCode="4260", SisComexCode="426"},
 new BacenCountry(){ Id = "LT", Name ="Lituânia", BacenCode="4421", SisComexCode="442"},
 new BacenCountry(){ Id = "LU", Name ="Luxemburgo", BacenCode="4456", SisComexCode="445"},
 new BacenCountry(){ Id = "LY", Name ="Líbia", BacenCode="4383", SisComexCode="438"},
 new BacenCountry(){ Id = "MA", Name ="Marrocos", BacenCode="4740", SisComexCode="474"},
 new BacenCountry(){ Id = "MC", Name ="Mônaco", BacenCode="4952", SisComexCode="495"},
 new BacenCountry(){ Id = "MD", Name ="Moldávia", BacenCode="4944", SisComexCode="494"},
 new BacenCountry(){ Id = "MG", Name ="Madagascar", BacenCode="4502", SisComexCode="450"},
 new BacenCountry(){ Id = "MH", Name ="Ilhas Marshall", BacenCode="4766", SisComexCode="476"},
 new BacenCountry(){ Id = "MK", Name ="Macedônia", BacenCode="4499", SisComexCode="449"},
 new BacenCountry(){ Id = "ML", Name ="Mali", BacenCode="4642", SisComexCode="464"},
 new BacenCountry(){ Id = "MM", Name ="Mianmar", BacenCode="930", SisComexCode="93"},
 new BacenCountry(){ Id = "MN", Name ="Mongólia", BacenCode="4979", SisComexCode="497"},
 new BacenCountry(){ Id = "MO", Name ="Macau (China)", BacenCode="4472", SisComexCode="447"},
 new BacenCountry(){ Id = "MQ", Name ="Martinica", BacenCode="4774", SisComexCode="477"},
 new BacenCountry(){ Id = "MR", Name ="Mauritânia", BacenCode="4880", SisComexCode="488"},
 new BacenCountry(){ Id = "MS", Name ="Montserrat", BacenCode="5010", SisComexCode="501"},
 new BacenCountry(){ Id = "MT", Name ="Malta", BacenCode="4677", SisComexCode="467"},
 new BacenCountry(){ Id = "MU", Name ="Maurício", BacenCode="4855", SisComexCode="485"},
 new BacenCountry(){ Id = "MV", Name ="Maldivas", BacenCode="4618", SisComexCode="461"},
 new BacenCountry(){ Id = "MW", Name ="Malavi", BacenCode="4588", SisComexCode="458"},
 new BacenCountry(){ Id = "MX", Name ="México", BacenCode="4936", SisComexCode="493"},
 new BacenCountry(){ Id = "MY", Name ="Malásia", BacenCode="4553", SisComexCode="455"},
 new BacenCountry(){ Id = "MZ", Name ="Moçambique", BacenCode="5053", SisComexCode="505"},
 new BacenCountry(){ Id = "NA", Name ="Namíbia", BacenCode="5070", SisComexCode="507"},
 new BacenCountry(){ Id = "NC", Name ="Nova Caledônia", BacenCode="5428", SisComexCode="542"},
 new BacenCountry(){ Id = "NE", Name ="Níger", BacenCode="5258", SisComexCode="525"},
 new BacenCountry(){ Id = "NF", Name ="Ilha Norfolk", BacenCode="5355", SisComexCode="535"},
 new BacenCountry(){ Id = "NG", Name ="Nigéria", BacenCode="5282", SisComexCode="528"},
 new BacenCountry(){ Id = "NI", Name ="Nicarágua", BacenCode="5215", SisComexCode="521"},
 new BacenCountry(){ Id = "NL", Name ="Holanda", BacenCode="5738", SisComexCode="573"},
 new BacenCountry(){ Id = "NO", Name ="Noruega", BacenCode="5380", SisComexCode="538"},
 new BacenCountry(){ Id = "NP", Name ="Nepal", BacenCode="5177", SisComexCode="517"},
 new BacenCountry(){ Id = "NR", Name ="Nauru", BacenCode="5088", SisComexCode="508"},
 new BacenCountry(){ Id = "NU", Name ="Ilhas Niue", BacenCode="5312", SisComexCode="531"},
 new BacenCountry(){ Id = "NZ", Name ="Nova Zelândia", BacenCode="5487", SisComexCode="548"},
 new BacenCountry(){ Id = "OM", Name ="Omã", BacenCode="5568", SisComexCode="556"},
 new BacenCountry(){ Id = "PA", Name ="Panamá", BacenCode="5800", SisComexCode="580"},
 new BacenCountry(){ Id = "PE", Name ="Peru", BacenCode="5894", SisComexCode="589"},
 new BacenCountry(){ Id = "PF", Name ="Polinésia Francesa", BacenCode="5991", SisComexCode="599"},
 new BacenCountry(){ Id = "PG", Name ="Papua Nova Guiné", BacenCode="5452", SisComexCode="545"},
 new BacenCountry(){ Id = "PH", Name ="Filipinas", BacenCode="2674", SisComexCode="267"},
 new BacenCountry(){ Id = "PK", Name ="Paquistão", BacenCode="5762", SisComexCode="576"},
 new BacenCountry(){ Id = "PL", Name ="Polônia", BacenCode="6033", SisComexCode="603"},
 new BacenCountry(){ Id = "PN", Name ="Ilhas Pitcairn", BacenCode="5932", SisComexCode="593"},
 new BacenCountry(){ Id = "PR", Name ="Porto Rico", BacenCode="6114", SisComexCode="611"},
 new BacenCountry(){ Id = "PT", Name ="Portugal", BacenCode="6076", SisComexCode="607"},
 new BacenCountry(){ Id = "PW", Name ="Palau", BacenCode="5754", SisComexCode="575"},
 new BacenCountry(){ Id = "PY", Name ="Paraguai", BacenCode="5860", SisComexCode="586"},
 new BacenCountry(){ Id = "QA", Name ="Catar", BacenCode="1546", SisComexCode="154"},
 new BacenCountry(){ Id = "RO", Name ="Romênia", BacenCode="6700", SisComexCode="670"},
 new BacenCountry(){ Id = "RU", Name ="Rússia", BacenCode="6769", SisComexCode="676"},
 new BacenCountry(){ Id = "RW", Name ="Ruanda", BacenCode="6750", SisComexCode="675"},
 new BacenCountry(){ Id = "SA", Name ="Arábia Saudita", BacenCode="531", SisComexCode="53"},
 new BacenCountry(){ Id = "SB", Name ="Ilhas Salomão", BacenCode="6777", SisComexCode="677"},
 new BacenCountry(){ Id = "SC", Name ="Seychelles", BacenCode="7315", SisComexCode="731"},
 new BacenCountry(){ Id = "SD", Name ="Sudão", BacenCode="7595", SisComexCode="759"},
 new BacenCountry(){ Id = "SE", Name ="Suécia", BacenCode="7641", SisComexCode="764"},
 new BacenCountry(){ Id = "SG", Name ="Cingapura", BacenCode="7412", SisComexCode="741"},
 new BacenCountry(){ Id = "SH", Name ="Santa Helena", BacenCode="7102", SisComexCode="710"},
 new BacenCountry(){ Id = "SI", Name ="Eslovênia", BacenCode="2461", SisComexCode="246"},
 new BacenCountry(){ Id = "SK", Name ="Eslováquia", BacenCode="2470"},
 new BacenCountry(){ Id = "SL", Name ="Serra Leoa", BacenCode="7358", SisComexCode="735"},
 new BacenCountry(){ Id = "SM", Name ="São Marinho", BacenCode="6971", SisComexCode="697"},
 new BacenCountry(){ Id = "SN", Name ="Senegal", BacenCode="7285", SisComexCode="728"},
 new BacenCountry(){ Id = "SO", Name ="Somália", BacenCode="7480", SisComexCode="748"},
 new BacenCountry(){ Id = "SR", Name ="Suriname", BacenCode="7706", SisComexCode="770"},
 new BacenCountry(){ Id = "ST", Name ="São Tomé e Príncipe", BacenCode="7200", SisComexCode="720"},
 new BacenCountry(){ Id = "SV", Name ="El Salvador", BacenCode="6874", SisComexCode="687"},
 new BacenCountry(){ Id = "SY", Name ="Síria", BacenCode="7447", SisComexCode="744"},
 new BacenCountry(){ Id = "SZ", Name ="Suazilândia", BacenCode="7544", SisComexCode="754"},
 new BacenCountry(){ Id = "TC", Name ="Turksh Caicosin", BacenCode="8230", SisComexCode="823"},
 new BacenCountry(){ Id = "TD", Name ="Chade", BacenCode="7889", SisComexCode="788"},
 new BacenCountry(){ Id = "TG", Name ="Togo", BacenCode="8001", SisComexCode="800"},
 new BacenCountry(){ Id = "TH", Name ="Tailândia", BacenCode="7765", SisComexCode="776"},
 new BacenCountry(){ Id = "TJ", Name ="Tajiquistão", BacenCode="7722", SisComexCode="772"},
 new BacenCountry(){ Id = "TK", Name ="Ilhas Tokelau", BacenCode="8052", SisComexCode="805"},
 new BacenCountry(){ Id = "TM", Name ="Turcomenistão", BacenCode="8249", SisComexCode="824"},
 new BacenCountry(){ Id = "TN", Name ="Tunísia", BacenCode="8206", SisComexCode="820"},
 new BacenCountry(){ Id = "TO", Name ="Tonga", BacenCode="8109", SisComexCode="810"},
 new BacenCountry(){ Id = "TP", Name ="Timor Leste", BacenCode="7951", SisComexCode="795"},
 new BacenCountry(){ Id = "TR", Name ="Turquia", BacenCode="8273", SisComexCode="827"},
 new BacenCountry(){ Id = "TT", Name ="Trinidade e Tobago", BacenCode="8150", SisComexCode="815"},
 new BacenCountry(){ Id = "TV", Name ="Tuvalu", BacenCode="8281", SisComexCode="828"},
 new BacenCountry(){ Id = "TW", Name ="Taiwan (China)", BacenCode="1619", SisComexCode="161"},
 new BacenCountry(){ Id = "TZ", Name ="Tanzânia", BacenCode="7803", SisComexCode="780"},
 new BacenCountry(){ Id = "UA", Name ="Ucrânia", BacenCode="8311", SisComexCode="831"},
 new BacenCountry(){ Id = "UG", Name ="Uganda", BacenCode="8338", SisComexCode="833"},
 new BacenCountry(){ Id = "US", Name ="Estados Unidos", BacenCode="2496", SisComexCode="249"},
 new BacenCountry(){ Id = "UY", Name ="Uruguai", BacenCode="8451", SisComexCode="845"},
 new BacenCountry(){ Id = "UZ", Name ="Usbequistão", BacenCode="8478", SisComexCode="847"},
 new BacenCountry(){ Id = "VC", Name ="São Vicente", BacenCode="7056", SisComexCode="705"},
 new BacenCountry(){ Id = "VE", Name ="Venezuela", BacenCode="8508", SisComexCode="850"},
 new BacenCountry(){ Id = "VN", Name ="Vietnã", BacenCode="8583", SisComexCode="858"},
 new BacenCountry(){ Id = "VU", Name ="Vanuatu", BacenCode="5517", SisComexCode="551"},
 new BacenCountry(){ Id = "WS", Name ="Samoa Ocidental", BacenCode="6904", SisComexCode="690"},
 new BacenCountry(){ Id = "YE", Name ="Iêmen", BacenCode="3573", SisComexCode="357"},
 new BacenCountry(){ Id = "YU", Name ="Iugoslávia", BacenCode="3883", SisComexCode="388"},
 new BacenCountry(){ Id = "ZA", Name ="África do Sul", BacenCode="7560", SisComexCode="756"},
 new BacenCountry(){ Id = "ZM", Name ="Zâmbia", BacenCode="8907", SisComexCode="890"},
 new BacenCountry(){ Id = "ZW", Name ="Zimbábue", BacenCode="6653", SisComexCode="665"},
 new BacenCountry(){ Id = "KY", Name ="Ilhas Cayman", BacenCode="1376", SisComexCode="137"},
 new BacenCountry(){ Id = "LV", Name ="Letônia", BacenCode="4278", SisComexCode="427"},
 new BacenCountry(){ Id = "GG", Name ="Ilhas do Canal", BacenCode="1504", SisComexCode="150"},
 new BacenCountry(){ Id = "CAN", Name ="Ilhas do Canárias", BacenCode="1511", SisComexCode="151"},
 new BacenCountry(){ Id = "NAJ", Name ="Ilhas do Johnston", BacenCode="3964", SisComexCode="396"},
 new BacenCountry(){ Id = "MAL", Name ="Lebuan", BacenCode="4235", SisComexCode="423"},
 new BacenCountry(){ Id = "MAD", Name ="Ilha da Madeira", BacenCode="4525", SisComexCode="452"},
 new BacenCountry(){ Id = "GBM", Name ="Ilhas Man", BacenCode="3595", SisComexCode="359"},
 new BacenCountry(){ Id = "CP", Name ="Marianas do Norte", BacenCode="4723", SisComexCode="472"},
 new BacenCountry(){ Id = "MID", Name ="ilhas Midway", BacenCode="4901", SisComexCode="490"},
 new BacenCountry(){ Id = "REU", Name ="Ilha Reunião", BacenCode="6602", SisComexCode="660"},
 new BacenCountry(){ Id = "SPM", Name ="São Pedro e Miquelon", BacenCode="7005", SisComexCode="700"},
 new BacenCountry(){ Id = "SCV", Name ="Estado da Cidade do Vaticano", BacenCode="8486", SisComexCode="848"},
 new BacenCountry(){ Id = "BVI", Name ="Ilhas Virgens (Britânicas)", BacenCode="8630", SisComexCode="863"},
 new BacenCountry(){ Id = "VI", Name ="Ilhas Virgens (E.U.A.)", BacenCode="8664", SisComexCode="866"},
 new BacenCountry(){ Id = "NAW", Name ="Ilha Wake", BacenCode="8737", SisComexCode="873"},
 new BacenCountry(){ Id = "WF", Name ="Ilhas Wallise Futuna", BacenCode="8753", SisComexCode="875"},
 new BacenCountry(){ Id = "CZP", Name ="Zona do Canal do Panamá", BacenCode="8958", SisComexCode="895"},
            };
        }

        /// <summary>
        /// Builds a copy of another BacenCountry. Calling this() first means the copy passes the
        /// table name to the base, sets InicialValue and attaches the load handler before its body
        /// runs. A constructor initializer always runs before the body, so that setup is already in
        /// place when CopyBy is called.
        /// </summary>
        public BacenCountry(BacenCountry pBacenCountry) : this()
        {
            // CopyBy comes from TableAdapter, so which values are carried over from pBacenCountry
            // is decided there, not in this class.
            CopyBy(pBacenCountry);
        }

        #region Propriedades

        /// <summary>
        /// The Id column value as a string. The getter reads m_Id through GetString, and the setter
        /// stores the given string in Value. There is no length or format check here, so an Id
        /// longer than the seeded two or three characters is not rejected at this point.
        /// </summary>
        public string Id
        {
            get
            {
                // Reads through GetString instead of casting Value, so converting whatever is
                // stored is left to TableAdapterField.
                return m_Id.GetString();
            }
            set
            {
                // Assigns straight to Value, so whatever string comes in, null included, is passed
                // on unchanged to TableAdapterField.
                m_Id.Value = value;
            }
        }
        
        /// <summary>
        /// Country name as stored, written in Portuguese in the seed list. Like the other
        /// properties, it is a thin wrapper over one field, here m_Name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name.GetString();
            }
            set
            {
                // No trimming or length check is done here, so names are stored exactly as given.
                m_Name.Value = value;
            }
        }
        
        /// <summary>
        /// The Bacen code is kept as a string, not a number. Any comparison or sort on this
        /// property is textual: as strings, 1058 sorts before 370, the opposite of numeric order.
        /// </summary>
        public string BacenCode
        {
            get
            {
                return m_BacenCode.GetString();
            }
            set
            {
                // Stored as given, so leading zeros or spaces in the incoming text stay part of
                // the value.
                m_BacenCode.Value = value;
            }
        }
        
        /// <summary>
        /// The SisComex code, also a string. For seed entries that never set it, the getter returns
        /// whatever GetString gives for a field that was never assigned.
        /// </summary>
        public string SisComexCode
        {
            get
            {
                return m_SisComexCode.GetString();
            }
            set
            {
                // Setting this does not change BacenCode, and setting BacenCode does not change
                // this. The two codes are separate fields, even where their digits line up in the
                // seed list.
                m_SisComexCode.Value = value;
            }
        }
        
        #endregion
    }
}
