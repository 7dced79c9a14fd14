/*
 * Defines a table adapter for a table named BarueriCountry with three string columns: a
 * two-character primary key Id, a Name of up to 100 characters and a four-character Code. It also
 * supplies a fixed list of 242 country rows as the table's initial values. Private
 * TableAdapterField members hold the column values, public properties read and write them, and the
 * nested structs provide the table name, column names and labels those fields are built from. The
 * parameterless constructor turns initial values on and subscribes a handler to
 * OnBeforeLoadValues, which builds the seed list and assigns it to InicialValues. The copy
 * constructor runs the parameterless one first and then copies another instance's values in.
 */
namespace GaldeZa.DI.Entidades
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Data;

    using Obberel.DI;
    using Obberel.DI.B1;

    /// <summary>
    /// Each instance stands for one row of the BarueriCountry table. Column metadata and values
    /// live in the three TableAdapterField members below, and the inherited TableAdapter members
    /// used here are InicialValue, InicialValues, OnBeforeLoadValues and CopyBy. Seed rows are
    /// built as ordinary instances of this same class, so a seed row carries exactly the same three
    /// fields as any row created elsewhere.
    /// </summary>
    public class BarueriCountry : TableAdapter
    {

        #region "Campos"

        /// <summary>
        /// Primary key column, declared through the long constructor overload: DbType.String, size
        /// 2, a zero in the following argument, PrimaryKey true and DefaultOnCreate false. Every
        /// seed Id is exactly two characters, for example "BR", so each one fills the size
        /// completely. Because this is the key column, a new seed row needs an Id that no other row
        /// in the list already uses.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.String, 2, 0, PrimaryKey: true, DefaultOnCreate: false);
        /// <summary>
        /// Declared through the shorter overload that passes only a size, 100, with no DbType or
        /// key flags. The seed names are upper case without diacritics, and the longest of them,
        /// "TERRITORIO BRITANICO NO OCEANO INDICO", is well under the limit.
        /// </summary>
        private TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, FieldsDescription.Name, 100);
        /// <summary>
        /// Declared with size 4. The seed values are three-digit zero-padded strings, "001" through
        /// "242", so each uses three of the four characters. Because Code is a string column, "010"
        /// keeps its leading zero and sorts as text rather than as a number.
        /// </summary>
        private TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, FieldsDescription.Code, 4);
        #endregion

        #region "Definição dos campos"

        /// <summary>
        /// Holds the table name as a static field. The struct is never instantiated; it serves only
        /// as a named container for the constant passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor as the table name. Changing it points the adapter at
            /// a different table name, and the seed rows built in the handler use this same value
            /// because they are created with the parameterless constructor.
            /// </summary>
            public static readonly string TableName = "BarueriCountry";
        }

        /// <summary>
        /// Column names used as the first argument of every TableAdapterField constructor above.
        /// All three names match the public property names, so the column names and the properties
        /// line up one to one.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Name of the primary key column, used by m_Id.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string Name = "Name";
            public static readonly string Code = "Code";
        }
        /// <summary>
        /// Labels passed as the second argument of every TableAdapterField constructor. Id and Name
        /// get Portuguese labels with accents allowed, while Code's label is identical to its
        /// column name.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Label for the Id column. It keeps its accent, unlike the seed data, which is written
            /// without diacritics.
            /// </summary>
            public static readonly string Id = "Código";
            public static readonly string Name = "Nome";
            /// <summary>
            /// Same text as FieldsName.Code, so the Code column's label and name are identical.
            /// </summary>
            public static readonly string Code = "Code";
  
        }

        #endregion

        /// <summary>
        /// Passes the table name and defaultCreation false to the base. Every other constructor in
        /// the class goes through this one, including the one used for each seed row, so every
        /// instance gets the same settings and the same event subscription.
        /// </summary>
        public BarueriCountry() : base(Definition.TableName, defaultCreation: false)
        {
            // Turns on the inherited initial-value flag before the handler that supplies the
            // values is attached. The handler below is the only place in this class that fills
            // InicialValues.
            this.InicialValue = true;
            // Subscribes the handler on every instance, including each of the 242 seed objects the
            // handler itself creates. The handler runs only when the event is raised on a given
            // instance, so the seed list is built per raising instance and is not shared.
            this.OnBeforeLoadValues += new TableAdapterEventHandler(BarueriCountry_OnBeforeLoadValues);   
        }

        /// <summary>
        /// Builds the complete seed list and hands it to the inherited InicialValues property. It
        /// reads neither sender nor e, and it creates the list from scratch on every call. If the
        /// event fires more than once on the same instance, a fresh list of 242 rows replaces the
        /// previous one each time.
        /// </summary>
        private void BarueriCountry_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Typed as List<TableAdapter> rather than List<BarueriCountry> so it can be assigned
            // to InicialValues. Each element is still a BarueriCountry, created through the
            // parameterless constructor and filled through the public property setters in the
            // object initializer.
            List<TableAdapter> inicialValues = new List<TableAdapter>();
            // Brazil comes first with Code "001". After it, each entry's Code is its 1-based
            // position in the list, zero-padded to three digits. For example, the second entry,
            // AF, is "002", the ninth, AG, is "009", and the hundredth, GQ, is "100". Inserting a
            // row in the middle therefore breaks that sequence unless the later codes are
            // renumbered or the new row is appended at the end with "243".
            inicialValues.Add(new BarueriCountry() { Id = "BR", Name = "BRASIL", Code = "001" });
            inicialValues.Add(new BarueriCountry() { Id = "AF", Name = "AFEGANISTAO", Code = "002" });
            inicialValues.Add(new BarueriCountry() { Id = "ZA", Name = "AFRICA DO SUL", Code = "003" });
            inicialValues.Add(new BarueriCountry() { Id = "AL", Name = "REPUBLICA DA ALBANIA", Code = "004" });
            inicialValues.Add(new BarueriCountry() { Id = "DE", Name = "ALEMANHA", Code = "005" });
            inicialValues.Add(new BarueriCountry() { Id = "AD", Name = "ANDORRA", Code = "006" });
            inicialValues.Add(new BarueriCountry() { Id = "AO", Name = "ANGOLA", Code = "007" });
            inicialValues.Add(new BarueriCountry() { Id = "AI", Name = "ANGUILLA", Code = "008" });
            inicialValues.Add(new BarueriCountry() { Id = "AG", Name = "ANTIGUA E BARBUDA", Code = "009" });
            // The codes cross from one digit to two here. "010" is three characters like every
            // other Code, so all values keep the same width even though the field allows four.
            inicialValues.Add(new BarueriCountry() { Id = "AN", Name = "ANTILHAS HOLANDESAS", Code = "010" });
            inicialValues.Add(new BarueriCountry() { Id = "SA", Name = "ARABIA SAUDITA", Code = "011" });
            inicialValues.Add(new BarueriCountry() { Id = "DZ", Name = "ARGELIA", Code = "012" });
            inicialValues.Add(new BarueriCountry() { Id = "AR", Name = "ARGENTINA", Code = "013" });
            inicialValues.Add(new BarueriCountry() { Id = "AM", Name = "REPUBLICA DA ARMENIA", Code = "014" });
            inicialValues.Add(new BarueriCountry() { Id = "AW", Name = "ARUBA", Code = "015" });
            inicialValues.Add(new BarueriCountry() { Id = "AU", Name = "AUSTRALIA", Code = "016" });
            inicialValues.Add(new BarueriCountry() { Id = "AT", Name = "AUSTRIA", Code = "017" });
            inicialValues.Add(new BarueriCountry() { Id = "AZ", Name = "REPUBLICA DO AZERBAIJAO", Code = "018" });
            inicialValues.Add(new BarueriCountry() { Id = "BS", Name = "ILHAS BAHAMAS", Code = "019" });
            inicialValues.Add(new BarueriCountry() { Id = "BH", Name = "ILHAS BAHREIN", Code = "020" });
            inicialValues.Add(new BarueriCountry() { Id = "BD", Name = "BANGLADESH", Code = "021" });
            inicialValues.Add(new BarueriCountry() { Id = "BB", Name = "BARBADOS", Code = "022" });
            inicialValues.Add(new BarueriCountry() { Id = "BY", Name = "REPUBLICA DA BELARUS", Code = "023" });
            inicialValues.Add(new BarueriCountry() { Id = "BE", Name = "BELGICA", Code = "024" });
            inicialValues.Add(new BarueriCountry() { Id = "BZ", Name = "BELIZE", Code = "025" });
            inicialValues.Add(new BarueriCountry() { Id = "BJ", Name = "BENIN", Code = "026" });
            inicialValues.Add(new BarueriCountry() { Id = "BM", Name = "BERMUDAS", Code = "027" });
            inicialValues.Add(new BarueriCountry() { Id = "BO", Name = "BOLIVIA", Code = "028" });
            inicialValues.Add(new BarueriCountry() { Id = "BA", Name = "REPUBLICA DA BOSNIA-HERZEGOVINA", Code = "029" });
            inicialValues.Add(new BarueriCountry() { Id = "BW", Name = "BOTSUANA", Code = "030" });
            inicialValues.Add(new BarueriCountry() { Id = "BN", Name = "BRUNEI", Code = "031" });
            inicialValues.Add(new BarueriCountry() { Id = "BG", Name = "REPUBLICA DA BULGARIA", Code = "032" });
            inicialValues.Add(new BarueriCountry() { Id = "BF", Name = "BURKINA FASO", Code = "033" });
            inicialValues.Add(new BarueriCountry() { Id = "BI", Name = "BURUNDI", Code = "034" });
            inicialValues.Add(new BarueriCountry() { Id = "BT", Name = "BUTAO", Code = "035" });
            inicialValues.Add(new BarueriCountry() { Id = "CV", Name = "REPUBLICA DE CABO VERDE", Code = "036" });
            inicialValues.Add(new BarueriCountry() { Id = "CM", Name = "CAMAROES", Code = "037" });
            inicialValues.Add(new BarueriCountry() { Id = "KH", Name = "CAMBOJA", Code = "038" });
            inicialValues.Add(new BarueriCountry() { Id = "CA", Name = "CANADA", Code = "039" });
            inicialValues.Add(new BarueriCountry() { Id = "IC", Name = "ILHAS CANARIAS", Code = "040" });
            inicialValues.Add(new BarueriCountry() { Id = "QA", Name = "CATAR", Code = "041" });
            inicialValues.Add(new BarueriCountry() { Id = "KY", Name = "ILHAS CAYMAN", Code = "042" });
            inicialValues.Add(new BarueriCountry() { Id = "KZ", Name = "REPUBLICA DO CAZAQUISTAO", Code = "043" });
            inicialValues.Add(new BarueriCountry() { Id = "TD", Name = "CHADE", Code = "044" });
            inicialValues.Add(new BarueriCountry() { Id = "CL", Name = "CHILE", Code = "045" });
            inicialValues.Add(new BarueriCountry() { Id = "CN", Name = "REPUBLICA POPULAR CHINA", Code = "046" });
            inicialValues.Add(new BarueriCountry() { Id = "CY", Name = "CHIPRE", Code = "047" });
            inicialValues.Add(new BarueriCountry() { Id = "CX", Name = "ILHAS CHRISTMAS (NAVIDAD)", Code = "048" });
            inicialValues.Add(new BarueriCountry() { Id = "SG", Name = "CINGAPURA", Code = "049" });
            inicialValues.Add(new BarueriCountry() { Id = "CC", Name = "ILHAS COCOS-KEELING", Code = "050" });
            inicialValues.Add(new BarueriCountry() { Id = "CO", Name = "COLOMBIA", Code = "051" });
            inicialValues.Add(new BarueriCountry() { Id = "KM", Name = "ILHAS COMORES", Code = "052" });
            inicialValues.Add(new BarueriCountry() { Id = "CG", Name = "CONGO", Code = "053" });
            inicialValues.Add(new BarueriCountry() { Id = "CD", Name = "REPUBLICA DEMOCRATICA DO CONGO", Code = "054" });
            inicialValues.Add(new BarueriCountry() { Id = "CK", Name = "ILHAS COOK", Code = "055" });
            inicialValues.Add(new BarueriCountry() { Id = "KP", Name = "REP.POP.DEMOCRATICA COREIA", Code = "056" });
            inicialValues.Add(new BarueriCountry() { Id = "KR", Name = "REPUBLICA DA COREIA", Code = "057" });
            inicialValues.Add(new BarueriCountry() { Id = "CI", Name = "COSTA DO MARFIM", Code = "058" });
            inicialValues.Add(new BarueriCountry() { Id = "CR", Name = "COSTA RICA", Code = "059" });
            inicialValues.Add(new BarueriCountry() { Id = "CT", Name = "COVEITE", Code = "060" });
            inicialValues.Add(new BarueriCountry() { Id = "HR", Name = "REPUBLICA DA CROACIA", Code = "061" });
            inicialValues.Add(new BarueriCountry() { Id = "CU", Name = "CUBA", Code = "062" });
            // Not every Id is a conventional country code. This row uses "PP", and others such as
            // "IC", "CT", "EL" and "BX" also appear. The Id is simply a two-character key unique
            // within this list, so any new row needs an unused two-letter pair rather than one
            // assumed from a standard table.
            inicialValues.Add(new BarueriCountry() { Id = "PP", Name = "DELEGACAO ESPECIAL DA PALESTINA", Code = "063" });
            inicialValues.Add(new BarueriCountry() { Id = "DK", Name = "DINAMARCA", Code = "064" });
            inicialValues.Add(new BarueriCountry() { Id = "DJ", Name = "DJIBUTI", Code = "065" });
            inicialValues.Add(new BarueriCountry() { Id = "DM", Name = "ILHA DOMINICA", Code = "066" });
            inicialValues.Add(new BarueriCountry() { Id = "EG", Name = "EGITO", Code = "067" });
            inicialValues.Add(new BarueriCountry() { Id = "SV", Name = "EL SALVADOR", Code = "068" });
            inicialValues.Add(new BarueriCountry() { Id = "AE", Name = "EMIRADOS ARABES UNIDOS", Code = "069" });
            inicialValues.Add(new BarueriCountry() { Id = "EC", Name = "EQUADOR", Code = "070" });
            inicialValues.Add(new BarueriCountry() { Id = "ER", Name = "ERITREIA", Code = "071" });
            inicialValues.Add(new BarueriCountry() { Id = "SK", Name = "REPUBLICA ESLOVACA", Code = "072" });
            inicialValues.Add(new BarueriCountry() { Id = "SI", Name = "REPUBLICA DA ESLOVENIA", Code = "073" });
            inicialValues.Add(new BarueriCountry() { Id = "ES", Name = "ESPANHA", Code = "074" });
            inicialValues.Add(new BarueriCountry() { Id = "US", Name = "ESTADOS UNIDOS", Code = "075" });
            inicialValues.Add(new BarueriCountry() { Id = "EE", Name = "REPUBLICA DA ESTONIA", Code = "076" });
            inicialValues.Add(new BarueriCountry() { Id = "ET", Name = "ETIOPIA", Code = "077" });
            inicialValues.Add(new BarueriCountry() { Id = "FL", Name = "FALKLAND (ILHAS MALVINAS)", Code = "078" });
            inicialValues.Add(new BarueriCountry() { Id = "FO", Name = "ILHAS FEROE", Code = "079" });
            inicialValues.Add(new BarueriCountry() { Id = "FJ", Name = "FIJI", Code = "080" });
            inicialValues.Add(new BarueriCountry() { Id = "PH", Name = "FILIPINAS", Code = "081" });
            inicialValues.Add(new BarueriCountry() { Id = "FI", Name = "FINLANDIA", Code = "082" });
            inicialValues.Add(new BarueriCountry() { Id = "TW", Name = "FORMOSA (TAIWAN)", Code = "083" });
            inicialValues.Add(new BarueriCountry() { Id = "FR", Name = "FRANCA", Code = "084" });
            inicialValues.Add(new BarueriCountry() { Id = "GA", Name = "GABAO", Code = "085" });
            inicialValues.Add(new BarueriCountry() { Id = "GM", Name = "GAMBIA", Code = "086" });
            inicialValues.Add(new BarueriCountry() { Id = "GH", Name = "GANA", Code = "087" });
            inicialValues.Add(new BarueriCountry() { Id = "GE", Name = "REPUBLICA DA GEORGIA", Code = "088" });
            inicialValues.Add(new BarueriCountry() { Id = "GI", Name = "GIBRALTAR", Code = "089" });
            inicialValues.Add(new BarueriCountry() { Id = "GD", Name = "GRANADA", Code = "090" });
            inicialValues.Add(new BarueriCountry() { Id = "EL", Name = "GRECIA", Code = "091" });
            inicialValues.Add(new BarueriCountry() { Id = "GL", Name = "GROENLANDIA", Code = "092" });
            inicialValues.Add(new BarueriCountry() { Id = "GP", Name = "GUADALUPE", Code = "093" });
            inicialValues.Add(new BarueriCountry() { Id = "GU", Name = "GUAM", Code = "094" });
            inicialValues.Add(new BarueriCountry() { Id = "GT", Name = "GUATEMALA", Code = "095" });
            inicialValues.Add(new BarueriCountry() { Id = "GY", Name = "GUIANA", Code = "096" });
            inicialValues.Add(new BarueriCountry() { Id = "GF", Name = "GUIANA FRANCESA", Code = "097" });
            inicialValues.Add(new BarueriCountry() { Id = "GN", Name = "GUINE", Code = "098" });
            inicialValues.Add(new BarueriCountry() { Id = "GW", Name = "GUINE-BISSAU", Code = "099" });
            // From here on the codes use three significant digits. The hundredth entry gets "100",
            // which still fits the four-character Code field with one character to spare.
            inicialValues.Add(new BarueriCountry() { Id = "GQ", Name = "GUINE-EQUATORIAL", Code = "100" });
            inicialValues.Add(new BarueriCountry() { Id = "HT", Name = "HAITI", Code = "101" });
            inicialValues.Add(new BarueriCountry() { Id = "HN", Name = "HONDURAS", Code = "102" });
            inicialValues.Add(new BarueriCountry() { Id = "HK", Name = "HONG KONG", Code = "103" });
            inicialValues.Add(new BarueriCountry() { Id = "HU", Name = "REPUBLICA DA HUNGRIA", Code = "104" });
            inicialValues.Add(new BarueriCountry() { Id = "YE", Name = "IEMEN", Code = "105" });
            inicialValues.Add(new BarueriCountry() { Id = "IN", Name = "INDIA", Code = "106" });
            inicialValues.Add(new BarueriCountry() { Id = "ID", Name = "INDONESIA", Code = "107" });
            inicialValues.Add(new BarueriCountry() { Id = "IR", Name = "REPUBLICA ISLAMICA DO IRA", Code = "108" });
            inicialValues.Add(new BarueriCountry() { Id = "IQ", Name = "IRAQUE", Code = "109" });
            inicialValues.Add(new BarueriCountry() { Id = "IE", Name = "IRLANDA", Code = "110" });
            inicialValues.Add(new BarueriCountry() { Id = "IS", Name = "ISLANDIA", Code = "111" });
            inicialValues.Add(new BarueriCountry() { Id = "IL", Name = "ISRAEL", Code = "112" });
            inicialValues.Add(new BarueriCountry() { Id = "IT", Name = "ITALIA", Code = "113" });
            inicialValues.Add(new BarueriCountry() { Id = "JM", Name = "JAMAICA", Code = "114" });
            inicialValues.Add(new BarueriCountry() { Id = "JP", Name = "JAPAO", Code = "115" });
            inicialValues.Add(new BarueriCountry() { Id = "IJ", Name = "ILHA DO CANAL JERSEY", Code = "116" });
            inicialValues.Add(new BarueriCountry() { Id = "JN", Name = "ILHAS JOHNSTON", Code = "117" });
            inicialValues.Add(new BarueriCountry() { Id = "JO", Name = "JORDANIA", Code = "118" });
            inicialValues.Add(new BarueriCountry() { Id = "KI", Name = "KIRIBATI", Code = "119" });
            inicialValues.Add(new BarueriCountry() { Id = "LA", Name = "REP.POP.DEMOCR.DO LAOS", Code = "120" });
            inicialValues.Add(new BarueriCountry() { Id = "LE", Name = "ILHAS LEBUAN", Code = "121" });
            inicialValues.Add(new BarueriCountry() { Id = "LS", Name = "LESOTO", Code = "122" });
            inicialValues.Add(new BarueriCountry() { Id = "LO", Name = "REPUBLICA DA LETONIA", Code = "123" });
            inicialValues.Add(new BarueriCountry() { Id = "LB", Name = "LIBANO", Code = "124" });
            inicialValues.Add(new BarueriCountry() { Id = "LR", Name = "LIBERIA", Code = "125" });
            inicialValues.Add(new BarueriCountry() { Id = "LY", Name = "LIBIA", Code = "126" });
            inicialValues.Add(new BarueriCountry() { Id = "LI", Name = "LIECHTENSTEIN", Code = "127" });
            inicialValues.Add(new BarueriCountry() { Id = "LT", Name = "REPUBLICA DA LITUANIA", Code = "128" });
            inicialValues.Add(new BarueriCountry() { Id = "LU", Name = "LUXEMBURGO", Code = "129" });
            inicialValues.Add(new BarueriCountry() { Id = "MO", Name = "MACAU", Code = "130" });
            inicialValues.Add(new BarueriCountry() { Id = "MK", Name = "ANT.REP.IUGOSLAVA MACEDONIA", Code = "131" });
            inicialValues.Add(new BarueriCountry() { Id = "MG", Name = "MADAGASCAR", Code = "132" });
            inicialValues.Add(new BarueriCountry() { Id = "ME", Name = "ILHA DA MADEIRA", Code = "133" });
            inicialValues.Add(new BarueriCountry() { Id = "MY", Name = "MALASIA", Code = "134" });
            inicialValues.Add(new BarueriCountry() { Id = "MW", Name = "MALAVI", Code = "135" });
            inicialValues.Add(new BarueriCountry() { Id = "MV", Name = "MALDIVAS", Code = "136" });
            inicialValues.Add(new BarueriCountry() { Id = "ML", Name = "MALI", Code = "137" });
            inicialValues.Add(new BarueriCountry() { Id = "MT", Name = "MALTA", Code = "138" });
            inicialValues.Add(new BarueriCountry() { Id = "DA", Name = "ILHA DE MAN", Code = "139" });
            inicialValues.Add(new BarueriCountry() { Id = "TE", Name = "MARIANAS DO NORTE", Code = "140" });
            inicialValues.Add(new BarueriCountry() { Id = "MA", Name = "MARROCOS", Code = "141" });
            inicialValues.Add(new BarueriCountry() { Id = "MH", Name = "ILHAS MARSHALL", Code = "142" });
            inicialValues.Add(new BarueriCountry() { Id = "MQ", Name = "MARTINICA", Code = "143" });
            inicialValues.Add(new BarueriCountry() { Id = "MU", Name = "MAURICIO", Code = "144" });
            inicialValues.Add(new BarueriCountry() { Id = "MR", Name = "MAURITANIA", Code = "145" });
            inicialValues.Add(new BarueriCountry() { Id = "MX", Name = "MEXICO", Code = "146" });
            inicialValues.Add(new BarueriCountry() { Id = "MM", Name = "MIANMAR (BIRMANIA)", Code = "147" });
            inicialValues.Add(new BarueriCountry() { Id = "FM", Name = "MICRONESIA", Code = "148" });
            inicialValues.Add(new BarueriCountry() { Id = "MI", Name = "ILHAS MIDWAY", Code = "149" });
            inicialValues.Add(new BarueriCountry() { Id = "MZ", Name = "MOCAMBIQUE", Code = "150" });
            inicialValues.Add(new BarueriCountry() { Id = "MD", Name = "REPUBLICA DA MOLDAVIA", Code = "151" });
            inicialValues.Add(new BarueriCountry() { Id = "MC", Name = "MONACO", Code = "152" });
            inicialValues.Add(new BarueriCountry() { Id = "MN", Name = "MONGOLIA", Code = "153" });
            inicialValues.Add(new BarueriCountry() { Id = "NT", Name = "MONTENEGRO", Code = "154" });
            inicialValues.Add(new BarueriCountry() { Id = "MS", Name = "ILHAS MONTSERRAT", Code = "155" });
            inicialValues.Add(new BarueriCountry() { Id = "NA", Name = "NAMIBIA", Code = "156" });
            inicialValues.Add(new BarueriCountry() { Id = "NR", Name = "NAURU", Code = "157" });
            inicialValues.Add(new BarueriCountry() { Id = "NP", Name = "NEPAL", Code = "158" });
            inicialValues.Add(new BarueriCountry() { Id = "NI", Name = "NICARAGUA", Code = "159" });
            inicialValues.Add(new BarueriCountry() { Id = "NE", Name = "NIGER", Code = "160" });
            inicialValues.Add(new BarueriCountry() { Id = "NG", Name = "NIGERIA", Code = "161" });
            inicialValues.Add(new BarueriCountry() { Id = "IK", Name = "ILHA NIUE", Code = "162" });
            inicialValues.Add(new BarueriCountry() { Id = "NF", Name = "ILHA NORFOLK", Code = "163" });
            inicialValues.Add(new BarueriCountry() { Id = "NO", Name = "NORUEGA", Code = "164" });
            inicialValues.Add(new BarueriCountry() { Id = "NC", Name = "NOVA CALEDONIA", Code = "165" });
            inicialValues.Add(new BarueriCountry() { Id = "NZ", Name = "NOVA ZELANDIA", Code = "166" });
            inicialValues.Add(new BarueriCountry() { Id = "OM", Name = "OMA", Code = "167" });
            inicialValues.Add(new BarueriCountry() { Id = "PC", Name = "ILHAS DO PACIFICO", Code = "168" });
            inicialValues.Add(new BarueriCountry() { Id = "BX", Name = "PAISES BAIXOS (HOLANDA)", Code = "169" });
            inicialValues.Add(new BarueriCountry() { Id = "PW", Name = "PALAU", Code = "170" });
            inicialValues.Add(new BarueriCountry() { Id = "PA", Name = "PANAMA", Code = "171" });
            inicialValues.Add(new BarueriCountry() { Id = "PG", Name = "PAPUA NOVA GUINE", Code = "172" });
            inicialValues.Add(new BarueriCountry() { Id = "PK", Name = "PAQUISTAO", Code = "173" });
            inicialValues.Add(new BarueriCountry() { Id = "PY", Name = "PARAGUAI", Code = "174" });
            inicialValues.Add(new BarueriCountry() { Id = "PE", Name = "PERU", Code = "175" });
            inicialValues.Add(new BarueriCountry() { Id = "PI", Name = "ILHA DE PITCAIRN", Code = "176" });
            inicialValues.Add(new BarueriCountry() { Id = "PF", Name = "POLINESIA FRANCESA", Code = "177" });
            inicialValues.Add(new BarueriCountry() { Id = "PL", Name = "REPUBLICA DA POLONIA", Code = "178" });
            inicialValues.Add(new BarueriCountry() { Id = "PR", Name = "PORTO RICO", Code = "179" });
            inicialValues.Add(new BarueriCountry() { Id = "PT", Name = "PORTUGAL", Code = "180" });
            inicialValues.Add(new BarueriCountry() { Id = "KE", Name = "QUENIA", Code = "181" });
            inicialValues.Add(new BarueriCountry() { Id = "KG", Name = "REPUBLICA DA QUIRGUIZ", Code = "182" });
            inicialValues.Add(new BarueriCountry() { Id = "GB", Name = "REINO UNIDO", Code = "183" });
            inicialValues.Add(new BarueriCountry() { Id = "CF", Name = "REPUBLICA CENTRO-AFRICANA", Code = "184" });
            inicialValues.Add(new BarueriCountry() { Id = "DO", Name = "REPUBLICA DOMINICANA", Code = "185" });
            inicialValues.Add(new BarueriCountry() { Id = "RE", Name = "REUNIAO, ILHA", Code = "186" });
            inicialValues.Add(new BarueriCountry() { Id = "RO", Name = "ROMENIA", Code = "187" });
            inicialValues.Add(new BarueriCountry() { Id = "RW", Name = "RUANDA", Code = "188" });
            inicialValues.Add(new BarueriCountry() { Id = "RU", Name = "FEDERACAO DA RUSSIA", Code = "189" });
            inicialValues.Add(new BarueriCountry() { Id = "EH", Name = "SAARA OCIDENTAL", Code = "190" });
            inicialValues.Add(new BarueriCountry() { Id = "SB", Name = "ILHAS SALOMAO", Code = "191" });
            inicialValues.Add(new BarueriCountry() { Id = "WS", Name = "SAMOA", Code = "192" });
            inicialValues.Add(new BarueriCountry() { Id = "AS", Name = "SAMOA AMERICANA", Code = "193" });
            inicialValues.Add(new BarueriCountry() { Id = "SM", Name = "SAN MARINO", Code = "194" });
            inicialValues.Add(new BarueriCountry() { Id = "SH", Name = "SANTA HELENA", Code = "195" });
            inicialValues.Add(new BarueriCountry() { Id = "LC", Name = "SANTA LUCIA", Code = "196" });
            // This row and the next use Ids "KT" and "KN", with codes "197" and "198". Each row is
            // keyed only by its own Id, and no lookup between rows happens in this handler, so
            // both are added as independent entries.
            inicialValues.Add(new BarueriCountry() { Id = "KT", Name = "SAINT KITTS E NEVIS", Code = "197" });
            inicialValues.Add(new BarueriCountry() { Id = "KN", Name = "ILHAS SAO CRISTOVAO E NEVES", Code = "198" });
            inicialValues.Add(new BarueriCountry() { Id = "SP", Name = "SAO PEDRO E MIQUELON", Code = "199" });
            inicialValues.Add(new BarueriCountry() { Id = "ST", Name = "ILHAS SAO TOME E PRINCIPE", Code = "200" });
            inicialValues.Add(new BarueriCountry() { Id = "VC", Name = "SAO VICENTE E GRANADINAS", Code = "201" });
            inicialValues.Add(new BarueriCountry() { Id = "SN", Name = "SENEGAL", Code = "202" });
            inicialValues.Add(new BarueriCountry() { Id = "SL", Name = "SERRA LEOA", Code = "203" });
            inicialValues.Add(new BarueriCountry() { Id = "SS", Name = "SERVIA", Code = "204" });
            inicialValues.Add(new BarueriCountry() { Id = "SC", Name = "SEYCHELLES", Code = "205" });
            inicialValues.Add(new BarueriCountry() { Id = "SY", Name = "REPUBLICA ARABE DA SIRIA", Code = "206" });
            inicialValues.Add(new BarueriCountry() { Id = "SO", Name = "SOMALIA", Code = "207" });
            inicialValues.Add(new BarueriCountry() { Id = "LK", Name = "SRI LANKA", Code = "208" });
            inicialValues.Add(new BarueriCountry() { Id = "SZ", Name = "SUAZILANDIA", Code = "209" });
            inicialValues.Add(new BarueriCountry() { Id = "SD", Name = "SUDAO", Code = "210" });
            inicialValues.Add(new BarueriCountry() { Id = "SE", Name = "SUECIA", Code = "211" });
            inicialValues.Add(new BarueriCountry() { Id = "CH", Name = "SUICA", Code = "212" });
            inicialValues.Add(new BarueriCountry() { Id = "SR", Name = "SURINAME", Code = "213" });
            inicialValues.Add(new BarueriCountry() { Id = "TJ", Name = "REPUBLICA DO TADJIQUISTAO", Code = "214" });
            inicialValues.Add(new BarueriCountry() { Id = "TH", Name = "TAILANDIA", Code = "215" });
            inicialValues.Add(new BarueriCountry() { Id = "TZ", Name = "REP. UNIDA DA TANZANIA", Code = "216" });
            inicialValues.Add(new BarueriCountry() { Id = "CZ", Name = "REPUBLICA TCHECA", Code = "217" });
            inicialValues.Add(new BarueriCountry() { Id = "OC", Name = "TERRITORIO BRITANICO NO OCEANO INDICO", Code = "218" });
            inicialValues.Add(new BarueriCountry() { Id = "TP", Name = "TIMOR LESTE", Code = "219" });
            inicialValues.Add(new BarueriCountry() { Id = "TG", Name = "TOGO", Code = "220" });
            inicialValues.Add(new BarueriCountry() { Id = "TO", Name = "TONGA", Code = "221" });
            inicialValues.Add(new BarueriCountry() { Id = "TK", Name = "ILHAS TOQUELAU", Code = "222" });
            inicialValues.Add(new BarueriCountry() { Id = "TT", Name = "TRINIDAD E TOBAGO", Code = "223" });
            inicialValues.Add(new BarueriCountry() { Id = "TN", Name = "TUNISIA", Code = "224" });
            inicialValues.Add(new BarueriCountry() { Id = "TC", Name = "ILHAS TURCAS E CAICOS", Code = "225" });
            inicialValues.Add(new BarueriCountry() { Id = "TM", Name = "REPUBLICA DO TURCOMENISTAO", Code = "226" });
            inicialValues.Add(new BarueriCountry() { Id = "TR", Name = "TURQUIA", Code = "227" });
            inicialValues.Add(new BarueriCountry() { Id = "TV", Name = "TUVALU", Code = "228" });
            inicialValues.Add(new BarueriCountry() { Id = "UA", Name = "UCRANIA", Code = "229" });
            inicialValues.Add(new BarueriCountry() { Id = "UG", Name = "UGANDA", Code = "230" });
            inicialValues.Add(new BarueriCountry() { Id = "UY", Name = "URUGUAI", Code = "231" });
            inicialValues.Add(new BarueriCountry() { Id = "UZ", Name = "REPUBLICA DO UZBEQUISTAO", Code = "232" });
            inicialValues.Add(new BarueriCountry() { Id = "VU", Name = "VANUATU", Code = "233" });
            inicialValues.Add(new BarueriCountry() { Id = "VA", Name = "EST. DA CIDADE DO VATICANO", Code = "234" });
            inicialValues.Add(new BarueriCountry() { Id = "VE", Name = "VENEZUELA", Code = "235" });
            inicialValues.Add(new BarueriCountry() { Id = "VN", Name = "VIETNA", Code = "236" });
            inicialValues.Add(new BarueriCountry() { Id = "IV", Name = "ILHAS (BRITANICAS) VIRGENS", Code = "237" });
            inicialValues.Add(new BarueriCountry() { Id = "IG", Name = "ILHAS (E.U.A.) VIRGENS", Code = "238" });
            inicialValues.Add(new BarueriCountry() { Id = "IW", Name = "ILHA WAKE", Code = "239" });
            inicialValues.Add(new BarueriCountry() { Id = "FT", Name = "ILHAS WALLIS E FUTUNA", Code = "240" });
            inicialValues.Add(new BarueriCountry() { Id = "ZM", Name = "ZAMBIA", Code = "241" });
            // Last of the 242 rows, Code "242". The list size and the highest code are equal
            // because the codes run without gaps from "001". Appending a new country here with
            // "243" keeps that relation intact.
            inicialValues.Add(new BarueriCountry() { Id = "ZW", Name = "ZIMBABUE", Code = "242" });

            // Assigns the fully built list in one step, after all 242 rows have been added. The
            // handler does nothing else with the values, so any use of them, such as inserting
            // rows into the table, happens in the base through this property.
            InicialValues = inicialValues;
        }
        /// <summary>
        /// Chains to this() first, so the copy gets the table name, defaultCreation false,
        /// InicialValue true and its own event subscription before any values arrive. Only then
        /// does it take values from the source instance.
        /// </summary>
        public BarueriCountry(BarueriCountry barueriCountry) : this()
        {
            // Hands the source to the inherited generic CopyBy with BarueriCountry as the type
            // argument. This constructor does no null check of its own, so what happens with a
            // null argument depends entirely on CopyBy.
            CopyBy<BarueriCountry>(barueriCountry);
        }
        #region "propriedades"
        /// <summary>
        /// Reads and writes the primary key column through m_Id. Seed rows set it in their object
        /// initializers, and the copy constructor fills it through CopyBy.
        /// </summary>
        public string Id
        {
            get
            {
                // Returns the field's value through GetString. Whatever that method returns for an
                // unset value is what callers see, since this getter adds no default of its own.
                return m_Id.GetString();
            }
            set
            {
                // Stores the value without checking length or case. A value longer than the two
                // characters declared for m_Id reaches the field unchanged, so any size rule is
                // left to the field or the base.
                m_Id.Value = value;

            }
        }
        /// <summary>
        /// Reads and writes the Name column through m_Name, which the constructor declared with a
        /// size of 100.
        /// </summary>
        public string Name
        {
            get
            {

                // Reads the stored name through GetString, the same way as the other two getters.
                return m_Name.GetString();
            }
            set
            {

                // Assigns the value directly, without trimming or changing case. The seed names
                // are written in upper case without diacritics, and that convention is kept only
                // by the literals in the handler, not by this setter.
                m_Name.Value = value;

            }
        }
        /// <summary>
        /// Reads and writes the Code column through m_Code. Seed codes are zero-padded digit
        /// strings, but the property type is string, so leading zeros survive a round trip through
        /// this property.
        /// </summary>
        public string Code
        {
            get
            {

                // Returns the stored code through GetString. For example, the Brazil seed row
                // gives "001", not 1.
                return m_Code.GetString();
            }
            set
            {

                // Assigns the value without checking length or format. A code such as "1" would be
                // stored as is and would not match the three-digit pattern the seed rows follow.
                m_Code.Value = value;

            }
        }

        #endregion
    }
}
