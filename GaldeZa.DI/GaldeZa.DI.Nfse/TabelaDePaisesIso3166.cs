/*
 * Describes a table of country codes and names, and supplies the rows it starts with. The class
 * derives from TableAdapter and declares one TableAdapterField per column. Each column is also a
 * public property whose getter and setter go straight to that field object, so an instance keeps
 * its data in those six field objects and not in the properties. Column names and Portuguese
 * labels come from the nested FieldsName and FieldsDescription structs, and the table name comes
 * from Definition; all three are read while the fields and the base class are set up. The
 * parameterless constructor attaches LoadDefaultValues to the base class's OnBeforeLoadValues
 * event. When that event is raised, the handler builds one instance per country, numbers them by
 * their place in the list and passes them to InicialValues.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    /// <summary>
    /// An instance stands for one row, and the same class also serves as the table description and
    /// as the element type of the seed list built in LoadDefaultValues. The six private
    /// TableAdapterField members hold a row's column values, and the properties at the end of the
    /// class are the only public way to reach them. Every row object runs the same parameterless
    /// constructor, seed rows included. So each one carries the same table name and the
    /// InicialValue flag, and each has its own LoadDefaultValues subscription on its own event.
    /// </summary>
    public class TabelaDePaisesIso3166 : TableAdapter
    {
        /// <summary>
        /// Holds only the static table name and has no instance members. Nothing here creates a
        /// Definition value; only its static field is read, by the base call of the parameterless
        /// constructor.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// This is the first argument to the TableAdapter base constructor. It is static and
            /// readonly and is set by its initializer, so every instance of this class, seed rows
            /// and copies alike, gives the base class this same name. Changing the string changes
            /// the name for all instances at once. No instance can carry a different table name,
            /// because the only base call in this class reads this field.
            /// </summary>
            public static readonly string TableName = "TabelaDePaisesIso3166";
        }

        /// <summary>
        /// Column names, one for each property, each spelled exactly like the property it backs.
        /// Each is the first argument to one TableAdapterField below. Renaming one of these strings
        /// changes the column name given to that field, but it does not change the C# property
        /// name, so the two can drift apart if only one side is edited.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Like the other five fields, it has no initializer and gets its value only in the
            /// static constructor below. It is read in the initializer of m_Id.
            /// </summary>
            public static readonly string Id;
            /// <summary>
            /// Names the two-letter code column, whose field is created with the length argument 2.
            /// </summary>
            public static readonly string CodeAlpha2;
            public static readonly string CodeAlpha3;
            /// <summary>
            /// Names the column whose values the property exposes as int. A code such as
            /// Afghanistan's 4 is therefore held as the number 4, with no leading zeros.
            /// </summary>
            public static readonly string CodeNumeric;
            /// <summary>
            /// This and CountryNamePortuguese name the two free-text columns, and both fields for
            /// them are created with the argument 255.
            /// </summary>
            public static readonly string CountryNameEnglish;
            public static readonly string CountryNamePortuguese;

            /// <summary>
            /// C# runs this static constructor once, before the first access to any static member
            /// of FieldsName. The first field initializer that reads FieldsName.Id therefore
            /// triggers it, and every string is set before any TableAdapterField receives it. Code
            /// outside cannot read one of these fields before they are assigned, because that read
            /// itself runs this constructor first. If the constructor throws, the type cannot be
            /// used for the rest of the process, so the assignments should stay plain literals.
            /// </summary>
            static FieldsName()
            {
                // Each value equals the name of its field, so FieldsName.Id gives the same text as
                // nameof(Id). Any new column added here needs a matching assignment, or its field
                // stays null when it is passed to a TableAdapterField.
                FieldsName.Id = "Id";
                FieldsName.CodeAlpha2 = "CodeAlpha2";
                FieldsName.CodeAlpha3 = "CodeAlpha3";
                FieldsName.CodeNumeric = "CodeNumeric";
                FieldsName.CountryNameEnglish = "CountryNameEnglish";
                FieldsName.CountryNamePortuguese = "CountryNamePortuguese";
            }
        }

        /// <summary>
        /// Portuguese labels, one for each column, passed as the second argument of each
        /// TableAdapterField. Only Id has the same text here as in FieldsName; the other five
        /// differ, and several contain accented characters and spaces. Code that needs a column
        /// name must read FieldsName, not this struct.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id;
            public static readonly string CodeAlpha2;
            public static readonly string CodeAlpha3;
            public static readonly string CodeNumeric;
            public static readonly string CountryNameEnglish;
            public static readonly string CountryNamePortuguese;

            /// <summary>
            /// Runs once on first access, as FieldsName's does. The two structs are set up
            /// independently, and each field initializer below reads both, so both static
            /// constructors have finished before the first field object is built. A field added to
            /// this struct without an assignment here is passed to its TableAdapterField as null.
            /// </summary>
            static FieldsDescription()
            {
                FieldsDescription.Id = "Id";
                // The Alfa-2 and Alfa-3 labels tell the two letter-code columns apart in their
                // descriptions, even though the two values in each seed entry are linked, such as
                // "DE" and "DEU".
                FieldsDescription.CodeAlpha2 = "Código Alfa-2";
                FieldsDescription.CodeAlpha3 = "Código Alfa-3";
                FieldsDescription.CodeNumeric = "Código Numérico";
                FieldsDescription.CountryNameEnglish = "Nome do País em Inglês";
                FieldsDescription.CountryNamePortuguese = "Nome do País em Português";
            }
        }

        /// <summary>
        /// Backs the Id property. It is the only field built with an explicit DbType.Int32 followed
        /// by 11, 0 and two boolean flags. The other fields use shorter overloads, so whatever the
        /// base types do with those extra arguments applies to Id alone. Seed rows get their values
        /// from the counter in LoadDefaultValues, not from their initializers, because no list
        /// entry sets Id.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, false);
        /// <summary>
        /// Uses the overload that takes a single integer after the description. The 2 matches the
        /// two-letter codes in the seed list, such as "BR", and m_CodeAlpha3 below passes 3 for
        /// three-letter codes such as "BRA". If a longer code is ever added, this argument is the
        /// only place in this class that states the width.
        /// </summary>
        private readonly TableAdapterField m_CodeAlpha2 = new TableAdapterField(FieldsName.CodeAlpha2, FieldsDescription.CodeAlpha2, 2);
        /// <summary>
        /// Three-character partner of m_CodeAlpha2. Every seed entry sets both values, for example
        /// "ZA" with "ZAF", so a row can be found by either code.
        /// </summary>
        private readonly TableAdapterField m_CodeAlpha3 = new TableAdapterField(FieldsName.CodeAlpha3, FieldsDescription.CodeAlpha3, 3);
        /// <summary>
        /// Passes a DbType instead of a length, which matches the int type of the CodeNumeric
        /// property. The seed values are plain integers such as 76 for Brazil and 840 for the
        /// United States. A zero-padded form such as "076" is never stored here and would have to
        /// be produced when the value is read.
        /// </summary>
        private readonly TableAdapterField m_CodeNumeric = new TableAdapterField(FieldsName.CodeNumeric, FieldsDescription.CodeNumeric, System.Data.DbType.Int32);
        /// <summary>
        /// Shares the argument 255 with m_CountryNamePortuguese. The longest English seed names,
        /// such as "Saint Helena, Ascension and Tristan da Cunha", are well under that.
        /// </summary>
        private readonly TableAdapterField m_CountryNameEnglish = new TableAdapterField(FieldsName.CountryNameEnglish, FieldsDescription.CountryNameEnglish, 255);
        /// <summary>
        /// The Portuguese names contain characters such as "ã", "é" and "ç". Whatever stores this
        /// column has to keep non-ASCII text for these seed values to come back unchanged.
        /// </summary>
        private readonly TableAdapterField m_CountryNamePortuguese = new TableAdapterField(FieldsName.CountryNamePortuguese, FieldsDescription.CountryNamePortuguese, 255);

        /// <summary>
        /// C# runs instance field initializers such as m_Id before this base call, so all six field
        /// objects exist by the time the TableAdapter constructor runs. The first of those
        /// initializers also triggers the static constructors of FieldsName and FieldsDescription.
        /// The second base argument is false for every instance, because this is the only base call
        /// in the class; the copy constructor chains here too.
        /// </summary>
        public TabelaDePaisesIso3166() : base(Definition.TableName, false)
        {
            // Every instance gets this setting, including each seed row built in LoadDefaultValues
            // and each copy. It is assigned before the handler below is attached, so the flag is
            // already set by the time OnBeforeLoadValues can reach LoadDefaultValues on this
            // instance.
            InicialValue = true;
            // This only subscribes; nothing in this constructor raises the event.
            // LoadDefaultValues runs later, only when the base class raises OnBeforeLoadValues on
            // this same instance. This constructor adds the handler once per instance, and the
            // seed entries built inside the handler each get their own subscription, which stays
            // idle unless the event is raised on that entry.
            this.OnBeforeLoadValues += new TableAdapterEventHandler(LoadDefaultValues);
        }

        /// <summary>
        /// Ignores sender and e, so every call gives the same rows, whatever the table already
        /// holds. It builds the list in source order, numbers the entries with consecutive Ids
        /// starting at 1, and then passes the whole list to InicialValues. Because an Id comes from
        /// its entry's place in the list, inserting, removing or moving an entry changes the Id of
        /// every entry after it. Any data that stores these Ids would then point to different
        /// countries.
        /// </summary>
        private void LoadDefaultValues(object sender, TableAdapterEventArgs e)
        {
            // Each entry sets five of the six properties through their setters; Id is left out and
            // is filled in by the loop below. Every entry is a full instance, so building this
            // list runs the parameterless constructor once per country, along with its field
            // initializers and its InicialValue assignment. The order is mostly alphabetical by
            // English name, with exceptions such as North Macedonia among the M entries. That
            // order, not CodeNumeric or CodeAlpha2, decides each Id.
            var tabelaDePaisesIso3166s = new List<TabelaDePaisesIso3166>
            {
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AF", CodeAlpha3 = "AFG", CodeNumeric = 4, CountryNameEnglish = "Afghanistan", CountryNamePortuguese = "Afeganistão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AL", CodeAlpha3 = "ALB", CodeNumeric = 8, CountryNameEnglish = "Albania", CountryNamePortuguese = "Albânia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "DZ", CodeAlpha3 = "DZA", CodeNumeric = 12, CountryNameEnglish = "Algeria", CountryNamePortuguese = "Argélia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AS", CodeAlpha3 = "ASM", CodeNumeric = 16, CountryNameEnglish = "American Samoa", CountryNamePortuguese = "Samoa Americana" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AD", CodeAlpha3 = "AND", CodeNumeric = 20, CountryNameEnglish = "Andorra", CountryNamePortuguese = "Andorra" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AO", CodeAlpha3 = "AGO", CodeNumeric = 24, CountryNameEnglish = "Angola", CountryNamePortuguese = "Angola" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AI", CodeAlpha3 = "AIA", CodeNumeric = 660, CountryNameEnglish = "Anguilla", CountryNamePortuguese = "Anguilla" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AQ", CodeAlpha3 = "ATA", CodeNumeric = 10, CountryNameEnglish = "Antarctica", CountryNamePortuguese = "Antárctida" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AG", CodeAlpha3 = "ATG", CodeNumeric = 28, CountryNameEnglish = "Antigua and Barbuda", CountryNamePortuguese = "Antígua e Barbuda" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AR", CodeAlpha3 = "ARG", CodeNumeric = 32, CountryNameEnglish = "Argentina", CountryNamePortuguese = "Argentina" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AM", CodeAlpha3 = "ARM", CodeNumeric = 51, CountryNameEnglish = "Armenia", CountryNamePortuguese = "Armênia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AW", CodeAlpha3 = "ABW", CodeNumeric = 533, CountryNameEnglish = "Aruba", CountryNamePortuguese = "Aruba" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AU", CodeAlpha3 = "AUS", CodeNumeric = 36, CountryNameEnglish = "Australia", CountryNamePortuguese = "Austrália" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AT", CodeAlpha3 = "AUT", CodeNumeric = 40, CountryNameEnglish = "Austria", CountryNamePortuguese = "Áustria" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AZ", CodeAlpha3 = "AZE", CodeNumeric = 31, CountryNameEnglish = "Azerbaijan", CountryNamePortuguese = "Azerbaijão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BS", CodeAlpha3 = "BHS", CodeNumeric = 44, CountryNameEnglish = "Bahamas", CountryNamePortuguese = "Bahamas" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BH", CodeAlpha3 = "BHR", CodeNumeric = 48, CountryNameEnglish = "Bahrain", CountryNamePortuguese = "Barém" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BD", CodeAlpha3 = "BGD", CodeNumeric = 50, CountryNameEnglish = "Bangladesh", CountryNamePortuguese = "Bangladesh" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BB", CodeAlpha3 = "BRB", CodeNumeric = 52, CountryNameEnglish = "Barbados", CountryNamePortuguese = "Barbados" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BY", CodeAlpha3 = "BLR", CodeNumeric = 112, CountryNameEnglish = "Belarus", CountryNamePortuguese = "Bielorrússia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BE", CodeAlpha3 = "BEL", CodeNumeric = 56, CountryNameEnglish = "Belgium", CountryNamePortuguese = "Bélgica" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BZ", CodeAlpha3 = "BLZ", CodeNumeric = 84, CountryNameEnglish = "Belize", CountryNamePortuguese = "Belize" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BJ", CodeAlpha3 = "BEN", CodeNumeric = 204, CountryNameEnglish = "Benin", CountryNamePortuguese = "Benim" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BM", CodeAlpha3 = "BMU", CodeNumeric = 60, CountryNameEnglish = "Bermuda", CountryNamePortuguese = "Bermudas" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BT", CodeAlpha3 = "BTN", CodeNumeric = 64, CountryNameEnglish = "Bhutan", CountryNamePortuguese = "Butão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BO", CodeAlpha3 = "BOL", CodeNumeric = 68, CountryNameEnglish = "Bolivia", CountryNamePortuguese = "Bolívia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BA", CodeAlpha3 = "BIH", CodeNumeric = 70, CountryNameEnglish = "Bosnia and Herzegovina", CountryNamePortuguese = "Bósnia-Herzegóvina" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BW", CodeAlpha3 = "BWA", CodeNumeric = 72, CountryNameEnglish = "Botswana", CountryNamePortuguese = "Botsuana" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BV", CodeAlpha3 = "BVT", CodeNumeric = 74, CountryNameEnglish = "Bouvet Island", CountryNamePortuguese = "Ilha Bouvet" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BR", CodeAlpha3 = "BRA", CodeNumeric = 76, CountryNameEnglish = "Brazil", CountryNamePortuguese = "Brasil" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "IO", CodeAlpha3 = "IOT", CodeNumeric = 86, CountryNameEnglish = "British Indian Ocean Territory", CountryNamePortuguese = "Território Britânico do Oceano Índico" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BN", CodeAlpha3 = "BRN", CodeNumeric = 96, CountryNameEnglish = "Brunei Darussalam", CountryNamePortuguese = "Brunei" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BG", CodeAlpha3 = "BGR", CodeNumeric = 100, CountryNameEnglish = "Bulgaria", CountryNamePortuguese = "Bulgária" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BF", CodeAlpha3 = "BFA", CodeNumeric = 854, CountryNameEnglish = "Burkina Faso", CountryNamePortuguese = "Burquina Faso" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BI", CodeAlpha3 = "BDI", CodeNumeric = 108, CountryNameEnglish = "Burundi", CountryNamePortuguese = "Burundi" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KH", CodeAlpha3 = "KHM", CodeNumeric = 116, CountryNameEnglish = "Cambodia", CountryNamePortuguese = "Camboja" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CM", CodeAlpha3 = "CMR", CodeNumeric = 120, CountryNameEnglish = "Cameroon", CountryNamePortuguese = "Camarões" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CA", CodeAlpha3 = "CAN", CodeNumeric = 124, CountryNameEnglish = "Canada", CountryNamePortuguese = "Canadá" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CV", CodeAlpha3 = "CPV", CodeNumeric = 132, CountryNameEnglish = "Cape Verde", CountryNamePortuguese = "Cabo Verde" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KY", CodeAlpha3 = "CYM", CodeNumeric = 136, CountryNameEnglish = "Cayman Islands", CountryNamePortuguese = "Ilhas Cayman" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CF", CodeAlpha3 = "CAF", CodeNumeric = 140, CountryNameEnglish = "Central African Republic", CountryNamePortuguese = "República Centro-Africana" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TD", CodeAlpha3 = "TCD", CodeNumeric = 148, CountryNameEnglish = "Chad", CountryNamePortuguese = "Chade" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CL", CodeAlpha3 = "CHL", CodeNumeric = 152, CountryNameEnglish = "Chile", CountryNamePortuguese = "Chile" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CN", CodeAlpha3 = "CHN", CodeNumeric = 156, CountryNameEnglish = "China", CountryNamePortuguese = "China" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CX", CodeAlpha3 = "CXR", CodeNumeric = 162, CountryNameEnglish = "Christmas Island", CountryNamePortuguese = "Ilha Christmas" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CC", CodeAlpha3 = "CCK", CodeNumeric = 166, CountryNameEnglish = "Cocos (Keeling) Islands", CountryNamePortuguese = "Ilhas Cocos (Keeling)" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CO", CodeAlpha3 = "COL", CodeNumeric = 170, CountryNameEnglish = "Colombia", CountryNamePortuguese = "Colômbia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KM", CodeAlpha3 = "COM", CodeNumeric = 174, CountryNameEnglish = "Comoros", CountryNamePortuguese = "Comores" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CG", CodeAlpha3 = "COG", CodeNumeric = 178, CountryNameEnglish = "Congo", CountryNamePortuguese = "Congo" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CD", CodeAlpha3 = "COD", CodeNumeric = 180, CountryNameEnglish = "Congo, The Democratic Republic of the", CountryNamePortuguese = "Congo, República Democrática do" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CK", CodeAlpha3 = "COK", CodeNumeric = 184, CountryNameEnglish = "Cook Islands", CountryNamePortuguese = "Ilhas Cook" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CR", CodeAlpha3 = "CRI", CodeNumeric = 188, CountryNameEnglish = "Costa Rica", CountryNamePortuguese = "Costa Rica" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CI", CodeAlpha3 = "CIV", CodeNumeric = 384, CountryNameEnglish = "Côte d'Ivoire", CountryNamePortuguese = "Costa do Marfim" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "HR", CodeAlpha3 = "HRV", CodeNumeric = 191, CountryNameEnglish = "Croatia", CountryNamePortuguese = "Croácia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CU", CodeAlpha3 = "CUB", CodeNumeric = 192, CountryNameEnglish = "Cuba", CountryNamePortuguese = "Cuba" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CW", CodeAlpha3 = "CUW", CodeNumeric = 531, CountryNameEnglish = "Curaçao", CountryNamePortuguese = "Curaçao" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CY", CodeAlpha3 = "CYP", CodeNumeric = 196, CountryNameEnglish = "Cyprus", CountryNamePortuguese = "Chipre" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CZ", CodeAlpha3 = "CZE", CodeNumeric = 203, CountryNameEnglish = "Czech Republic", CountryNamePortuguese = "República Checa" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "DK", CodeAlpha3 = "DNK", CodeNumeric = 208, CountryNameEnglish = "Denmark", CountryNamePortuguese = "Dinamarca" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "DJ", CodeAlpha3 = "DJI", CodeNumeric = 262, CountryNameEnglish = "Djibouti", CountryNamePortuguese = "Jibuti" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "DM", CodeAlpha3 = "DMA", CodeNumeric = 212, CountryNameEnglish = "Dominica", CountryNamePortuguese = "Domínica" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "DO", CodeAlpha3 = "DOM", CodeNumeric = 214, CountryNameEnglish = "Dominican Republic", CountryNamePortuguese = "República Dominicana" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "EC", CodeAlpha3 = "ECU", CodeNumeric = 218, CountryNameEnglish = "Ecuador", CountryNamePortuguese = "Equador" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "EG", CodeAlpha3 = "EGY", CodeNumeric = 818, CountryNameEnglish = "Egypt", CountryNamePortuguese = "Egito" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SV", CodeAlpha3 = "SLV", CodeNumeric = 222, CountryNameEnglish = "El Salvador", CountryNamePortuguese = "El Salvador" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GQ", CodeAlpha3 = "GNQ", CodeNumeric = 226, CountryNameEnglish = "Equatorial Guinea", CountryNamePortuguese = "Guiné Equatorial" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ER", CodeAlpha3 = "ERI", CodeNumeric = 232, CountryNameEnglish = "Eritrea", CountryNamePortuguese = "Eritreia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "EE", CodeAlpha3 = "EST", CodeNumeric = 233, CountryNameEnglish = "Estonia", CountryNamePortuguese = "Estónia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ET", CodeAlpha3 = "ETH", CodeNumeric = 231, CountryNameEnglish = "Ethiopia", CountryNamePortuguese = "Etiópia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "FK", CodeAlpha3 = "FLK", CodeNumeric = 234, CountryNameEnglish = "Falkland Islands (Malvinas)", CountryNamePortuguese = "Ilhas Falkland (Malvinas)" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "FO", CodeAlpha3 = "FRO", CodeNumeric = 238, CountryNameEnglish = "Faroe Islands", CountryNamePortuguese = "Ilhas Faroé" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "FJ", CodeAlpha3 = "FJI", CodeNumeric = 242, CountryNameEnglish = "Fiji", CountryNamePortuguese = "Fiji" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "FI", CodeAlpha3 = "FIN", CodeNumeric = 246, CountryNameEnglish = "Finland", CountryNamePortuguese = "Finlândia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "FR", CodeAlpha3 = "FRA", CodeNumeric = 250, CountryNameEnglish = "France", CountryNamePortuguese = "França" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GF", CodeAlpha3 = "GUF", CodeNumeric = 254, CountryNameEnglish = "French Guiana", CountryNamePortuguese = "Guiana Francesa" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PF", CodeAlpha3 = "PYF", CodeNumeric = 258, CountryNameEnglish = "French Polynesia", CountryNamePortuguese = "Polinésia Francesa" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TF", CodeAlpha3 = "ATF", CodeNumeric = 260, CountryNameEnglish = "French Southern Territories", CountryNamePortuguese = "Territórios Franceses do Sul" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GA", CodeAlpha3 = "GAB", CodeNumeric = 266, CountryNameEnglish = "Gabon", CountryNamePortuguese = "Gabão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GM", CodeAlpha3 = "GMB", CodeNumeric = 270, CountryNameEnglish = "Gambia", CountryNamePortuguese = "Gâmbia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GE", CodeAlpha3 = "GEO", CodeNumeric = 268, CountryNameEnglish = "Georgia", CountryNamePortuguese = "Geórgia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "DE", CodeAlpha3 = "DEU", CodeNumeric = 276, CountryNameEnglish = "Germany", CountryNamePortuguese = "Alemanha" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GH", CodeAlpha3 = "GHA", CodeNumeric = 288, CountryNameEnglish = "Ghana", CountryNamePortuguese = "Gana" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GI", CodeAlpha3 = "GIB", CodeNumeric = 292, CountryNameEnglish = "Gibraltar", CountryNamePortuguese = "Gibraltar" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GR", CodeAlpha3 = "GRC", CodeNumeric = 300, CountryNameEnglish = "Greece", CountryNamePortuguese = "Grécia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GL", CodeAlpha3 = "GRL", CodeNumeric = 304, CountryNameEnglish = "Greenland", CountryNamePortuguese = "Groenlândia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GD", CodeAlpha3 = "GRD", CodeNumeric = 308, CountryNameEnglish = "Grenada", CountryNamePortuguese = "Granada" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GP", CodeAlpha3 = "GLP", CodeNumeric = 312, CountryNameEnglish = "Guadeloupe", CountryNamePortuguese = "Guadalupe" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GU", CodeAlpha3 = "GUM", CodeNumeric = 316, CountryNameEnglish = "Guam", CountryNamePortuguese = "Guame" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GT", CodeAlpha3 = "GTM", CodeNumeric = 320, CountryNameEnglish = "Guatemala", CountryNamePortuguese = "Guatemala" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GG", CodeAlpha3 = "GGY", CodeNumeric = 831, CountryNameEnglish = "Guernsey", CountryNamePortuguese = "Guernsey" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GN", CodeAlpha3 = "GIN", CodeNumeric = 324, CountryNameEnglish = "Guinea", CountryNamePortuguese = "Guiné" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GW", CodeAlpha3 = "GNB", CodeNumeric = 624, CountryNameEnglish = "Guinea-Bissau", CountryNamePortuguese = "Guiné-Bissau" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GY", CodeAlpha3 = "GUY", CodeNumeric = 328, CountryNameEnglish = "Guyana", CountryNamePortuguese = "Guiana" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "HT", CodeAlpha3 = "HTI", CodeNumeric = 332, CountryNameEnglish = "Haiti", CountryNamePortuguese = "Haiti" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "HM", CodeAlpha3 = "HMD", CodeNumeric = 334, CountryNameEnglish = "Heard Island and McDonald Islands", CountryNamePortuguese = "Ilha Heard e Ilhas McDonald" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "VA", CodeAlpha3 = "VAT", CodeNumeric = 336, CountryNameEnglish = "Holy See (Vatican City State)", CountryNamePortuguese = "Santa Sé (Cidade Estado do Vaticano)" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "HN", CodeAlpha3 = "HND", CodeNumeric = 340, CountryNameEnglish = "Honduras", CountryNamePortuguese = "Honduras" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "HK", CodeAlpha3 = "HKG", CodeNumeric = 344, CountryNameEnglish = "Hong Kong", CountryNamePortuguese = "Hong Kong" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "HU", CodeAlpha3 = "HUN", CodeNumeric = 348, CountryNameEnglish = "Hungary", CountryNamePortuguese = "Hungria" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "IS", CodeAlpha3 = "ISL", CodeNumeric = 352, CountryNameEnglish = "Iceland", CountryNamePortuguese = "Islândia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "IN", CodeAlpha3 = "IND", CodeNumeric = 356, CountryNameEnglish = "India", CountryNamePortuguese = "Índia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ID", CodeAlpha3 = "IDN", CodeNumeric = 360, CountryNameEnglish = "Indonesia", CountryNamePortuguese = "Indonésia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "IR", CodeAlpha3 = "IRN", CodeNumeric = 364, CountryNameEnglish = "Iran, Islamic Republic of", CountryNamePortuguese = "Irã, República Islâmica do" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "IQ", CodeAlpha3 = "IRQ", CodeNumeric = 368, CountryNameEnglish = "Iraq", CountryNamePortuguese = "Iraque" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "IE", CodeAlpha3 = "IRL", CodeNumeric = 372, CountryNameEnglish = "Ireland", CountryNamePortuguese = "Irlanda" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "IM", CodeAlpha3 = "IMN", CodeNumeric = 833, CountryNameEnglish = "Isle of Man", CountryNamePortuguese = "Ilha de Man" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "IL", CodeAlpha3 = "ISR", CodeNumeric = 376, CountryNameEnglish = "Israel", CountryNamePortuguese = "Israel" }
                ,new TabelaDePaisesIso3166 { CodeAlpha2 = "IT", CodeAlpha3 = "ITA", CodeNumeric = 380, CountryNameEnglish = "Italy", CountryNamePortuguese = "Itália" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "JM", CodeAlpha3 = "JAM", CodeNumeric = 388, CountryNameEnglish = "Jamaica", CountryNamePortuguese = "Jamaica" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "JP", CodeAlpha3 = "JPN", CodeNumeric = 392, CountryNameEnglish = "Japan", CountryNamePortuguese = "Japão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "JE", CodeAlpha3 = "JEY", CodeNumeric = 832, CountryNameEnglish = "Jersey", CountryNamePortuguese = "Jersey" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "JO", CodeAlpha3 = "JOR", CodeNumeric = 400, CountryNameEnglish = "Jordan", CountryNamePortuguese = "Jordânia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KZ", CodeAlpha3 = "KAZ", CodeNumeric = 398, CountryNameEnglish = "Kazakhstan", CountryNamePortuguese = "Cazaquistão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KE", CodeAlpha3 = "KEN", CodeNumeric = 404, CountryNameEnglish = "Kenya", CountryNamePortuguese = "Quénia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KI", CodeAlpha3 = "KIR", CodeNumeric = 296, CountryNameEnglish = "Kiribati", CountryNamePortuguese = "Kiribati" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KP", CodeAlpha3 = "PRK", CodeNumeric = 408, CountryNameEnglish = "Korea, Democratic People's Republic of", CountryNamePortuguese = "Coreia do Norte" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KR", CodeAlpha3 = "KOR", CodeNumeric = 410, CountryNameEnglish = "Korea, Republic of", CountryNamePortuguese = "Coreia do Sul" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KW", CodeAlpha3 = "KWT", CodeNumeric = 414, CountryNameEnglish = "Kuwait", CountryNamePortuguese = "Kuwait" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KG", CodeAlpha3 = "KGZ", CodeNumeric = 417, CountryNameEnglish = "Kyrgyzstan", CountryNamePortuguese = "Quirguistão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LA", CodeAlpha3 = "LAO", CodeNumeric = 418, CountryNameEnglish = "Lao People's Democratic Republic", CountryNamePortuguese = "Laos" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LV", CodeAlpha3 = "LVA", CodeNumeric = 428, CountryNameEnglish = "Latvia", CountryNamePortuguese = "Letónia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LB", CodeAlpha3 = "LBN", CodeNumeric = 422, CountryNameEnglish = "Lebanon", CountryNamePortuguese = "Líbano" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LS", CodeAlpha3 = "LSO", CodeNumeric = 426, CountryNameEnglish = "Lesotho", CountryNamePortuguese = "Lesoto" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LR", CodeAlpha3 = "LBR", CodeNumeric = 430, CountryNameEnglish = "Liberia", CountryNamePortuguese = "Libéria" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LY", CodeAlpha3 = "LBY", CodeNumeric = 434, CountryNameEnglish = "Libya", CountryNamePortuguese = "Líbia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LI", CodeAlpha3 = "LIE", CodeNumeric = 438, CountryNameEnglish = "Liechtenstein", CountryNamePortuguese = "Listenstaine" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LT", CodeAlpha3 = "LTU", CodeNumeric = 440, CountryNameEnglish = "Lithuania", CountryNamePortuguese = "Lituânia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LU", CodeAlpha3 = "LUX", CodeNumeric = 442, CountryNameEnglish = "Luxembourg", CountryNamePortuguese = "Luxemburgo" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MO", CodeAlpha3 = "MAC", CodeNumeric = 446, CountryNameEnglish = "Macao", CountryNamePortuguese = "Macau" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MK", CodeAlpha3 = "MKD", CodeNumeric = 807, CountryNameEnglish = "North Macedonia", CountryNamePortuguese = "Macedônia do Norte" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MG", CodeAlpha3 = "MDG", CodeNumeric = 450, CountryNameEnglish = "Madagascar", CountryNamePortuguese = "Madagáscar" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MW", CodeAlpha3 = "MWI", CodeNumeric = 454, CountryNameEnglish = "Malawi", CountryNamePortuguese = "Malaui" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MY", CodeAlpha3 = "MYS", CodeNumeric = 458, CountryNameEnglish = "Malaysia", CountryNamePortuguese = "Malásia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MV", CodeAlpha3 = "MDV", CodeNumeric = 462, CountryNameEnglish = "Maldives", CountryNamePortuguese = "Maldivas" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ML", CodeAlpha3 = "MLI", CodeNumeric = 466, CountryNameEnglish = "Mali", CountryNamePortuguese = "Mali" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MT", CodeAlpha3 = "MLT", CodeNumeric = 470, CountryNameEnglish = "Malta", CountryNamePortuguese = "Malta" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MH", CodeAlpha3 = "MHL", CodeNumeric = 584, CountryNameEnglish = "Marshall Islands", CountryNamePortuguese = "Ilhas Marshall" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MQ", CodeAlpha3 = "MTQ", CodeNumeric = 474, CountryNameEnglish = "Martinique", CountryNamePortuguese = "Martinica" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MR", CodeAlpha3 = "MRT", CodeNumeric = 478, CountryNameEnglish = "Mauritania", CountryNamePortuguese = "Mauritânia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MU", CodeAlpha3 = "MUS", CodeNumeric = 480, CountryNameEnglish = "Mauritius", CountryNamePortuguese = "Maurícias" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "YT", CodeAlpha3 = "MYT", CodeNumeric = 175, CountryNameEnglish = "Mayotte", CountryNamePortuguese = "Mayotte" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MX", CodeAlpha3 = "MEX", CodeNumeric = 484, CountryNameEnglish = "Mexico", CountryNamePortuguese = "México" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "FM", CodeAlpha3 = "FSM", CodeNumeric = 583, CountryNameEnglish = "Micronesia, Federated States of", CountryNamePortuguese = "Micronésia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MD", CodeAlpha3 = "MDA", CodeNumeric = 498, CountryNameEnglish = "Moldova, Republic of", CountryNamePortuguese = "Moldávia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MC", CodeAlpha3 = "MCO", CodeNumeric = 492, CountryNameEnglish = "Monaco", CountryNamePortuguese = "Mônaco" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MN", CodeAlpha3 = "MNG", CodeNumeric = 496, CountryNameEnglish = "Mongolia", CountryNamePortuguese = "Mongólia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ME", CodeAlpha3 = "MNE", CodeNumeric = 499, CountryNameEnglish = "Montenegro", CountryNamePortuguese = "Montenegro" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MS", CodeAlpha3 = "MSR", CodeNumeric = 500, CountryNameEnglish = "Montserrat", CountryNamePortuguese = "Monserrate" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MA", CodeAlpha3 = "MAR", CodeNumeric = 504, CountryNameEnglish = "Morocco", CountryNamePortuguese = "Marrocos" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MZ", CodeAlpha3 = "MOZ", CodeNumeric = 508, CountryNameEnglish = "Mozambique", CountryNamePortuguese = "Moçambique" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MM", CodeAlpha3 = "MMR", CodeNumeric = 104, CountryNameEnglish = "Myanmar", CountryNamePortuguese = "Mianmar" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NA", CodeAlpha3 = "NAM", CodeNumeric = 516, CountryNameEnglish = "Namibia", CountryNamePortuguese = "Namíbia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NR", CodeAlpha3 = "NRU", CodeNumeric = 520, CountryNameEnglish = "Nauru", CountryNamePortuguese = "Nauru" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NP", CodeAlpha3 = "NPL", CodeNumeric = 524, CountryNameEnglish = "Nepal", CountryNamePortuguese = "Nepal" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NL", CodeAlpha3 = "NLD", CodeNumeric = 528, CountryNameEnglish = "Netherlands", CountryNamePortuguese = "Países Baixos" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NC", CodeAlpha3 = "NCL", CodeNumeric = 540, CountryNameEnglish = "New Caledonia", CountryNamePortuguese = "Nova Caledônia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NZ", CodeAlpha3 = "NZL", CodeNumeric = 554, CountryNameEnglish = "New Zealand", CountryNamePortuguese = "Nova Zelândia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NI", CodeAlpha3 = "NIC", CodeNumeric = 558, CountryNameEnglish = "Nicaragua", CountryNamePortuguese = "Nicarágua" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NE", CodeAlpha3 = "NER", CodeNumeric = 562, CountryNameEnglish = "Niger", CountryNamePortuguese = "Níger" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NG", CodeAlpha3 = "NGA", CodeNumeric = 566, CountryNameEnglish = "Nigeria", CountryNamePortuguese = "Nigéria" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NU", CodeAlpha3 = "NIU", CodeNumeric = 570, CountryNameEnglish = "Niue", CountryNamePortuguese = "Niue" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NF", CodeAlpha3 = "NFK", CodeNumeric = 574, CountryNameEnglish = "Norfolk Island", CountryNamePortuguese = "Ilha Norfolk" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MP", CodeAlpha3 = "MNP", CodeNumeric = 580, CountryNameEnglish = "Northern Mariana Islands", CountryNamePortuguese = "Ilhas Marianas do Norte" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "NO", CodeAlpha3 = "NOR", CodeNumeric = 578, CountryNameEnglish = "Norway", CountryNamePortuguese = "Noruega" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "OM", CodeAlpha3 = "OMN", CodeNumeric = 512, CountryNameEnglish = "Oman", CountryNamePortuguese = "Omã" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PK", CodeAlpha3 = "PAK", CodeNumeric = 586, CountryNameEnglish = "Pakistan", CountryNamePortuguese = "Paquistão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PW", CodeAlpha3 = "PLW", CodeNumeric = 585, CountryNameEnglish = "Palau", CountryNamePortuguese = "Palau" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PS", CodeAlpha3 = "PSE", CodeNumeric = 275, CountryNameEnglish = "Palestinian Territory, Occupied", CountryNamePortuguese = "Território Palestino, Ocupado" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PA", CodeAlpha3 = "PAN", CodeNumeric = 591, CountryNameEnglish = "Panama", CountryNamePortuguese = "Panamá" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PG", CodeAlpha3 = "PNG", CodeNumeric = 598, CountryNameEnglish = "Papua New Guinea", CountryNamePortuguese = "Papua Nova Guiné" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PY", CodeAlpha3 = "PRY", CodeNumeric = 600, CountryNameEnglish = "Paraguay", CountryNamePortuguese = "Paraguai" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PE", CodeAlpha3 = "PER", CodeNumeric = 604, CountryNameEnglish = "Peru", CountryNamePortuguese = "Peru" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PH", CodeAlpha3 = "PHL", CodeNumeric = 608, CountryNameEnglish = "Philippines", CountryNamePortuguese = "Filipinas" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PN", CodeAlpha3 = "PCN", CodeNumeric = 612, CountryNameEnglish = "Pitcairn", CountryNamePortuguese = "Pitcairn" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PL", CodeAlpha3 = "POL", CodeNumeric = 616, CountryNameEnglish = "Poland", CountryNamePortuguese = "Polônia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PT", CodeAlpha3 = "PRT", CodeNumeric = 620, CountryNameEnglish = "Portugal", CountryNamePortuguese = "Portugal" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PR", CodeAlpha3 = "PRI", CodeNumeric = 630, CountryNameEnglish = "Puerto Rico", CountryNamePortuguese = "Porto Rico" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "QA", CodeAlpha3 = "QAT", CodeNumeric = 634, CountryNameEnglish = "Qatar", CountryNamePortuguese = "Catar" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "RE", CodeAlpha3 = "REU", CodeNumeric = 638, CountryNameEnglish = "Reunion", CountryNamePortuguese = "Reunião" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "RO", CodeAlpha3 = "ROU", CodeNumeric = 642, CountryNameEnglish = "Romania", CountryNamePortuguese = "Romênia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "RU", CodeAlpha3 = "RUS", CodeNumeric = 643, CountryNameEnglish = "Russian Federation", CountryNamePortuguese = "Federação Russa" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "RW", CodeAlpha3 = "RWA", CodeNumeric = 646, CountryNameEnglish = "Rwanda", CountryNamePortuguese = "Ruanda" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "BL", CodeAlpha3 = "BLM", CodeNumeric = 652, CountryNameEnglish = "Saint Barthélemy", CountryNamePortuguese = "São Bartolomeu" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SH", CodeAlpha3 = "SHN", CodeNumeric = 654, CountryNameEnglish = "Saint Helena, Ascension and Tristan da Cunha", CountryNamePortuguese = "Santa Helena, Ascensão e Tristão da Cunha" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "KN", CodeAlpha3 = "KNA", CodeNumeric = 659, CountryNameEnglish = "Saint Kitts and Nevis", CountryNamePortuguese = "São Cristóvão e Névis" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LC", CodeAlpha3 = "LCA", CodeNumeric = 662, CountryNameEnglish = "Saint Lucia", CountryNamePortuguese = "Santa Lúcia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "MF", CodeAlpha3 = "MAF", CodeNumeric = 663, CountryNameEnglish = "Saint Martin (French part)", CountryNamePortuguese = "São Martinho (parte francesa)" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "PM", CodeAlpha3 = "SPM", CodeNumeric = 666, CountryNameEnglish = "Saint Pierre and Miquelon", CountryNamePortuguese = "São Pedro e Miquelon" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "VC", CodeAlpha3 = "VCT", CodeNumeric = 670, CountryNameEnglish = "Saint Vincent and the Grenadines", CountryNamePortuguese = "São Vicente e Granadinas" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "WS", CodeAlpha3 = "WSM", CodeNumeric = 882, CountryNameEnglish = "Samoa", CountryNamePortuguese = "Samoa" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SM", CodeAlpha3 = "SMR", CodeNumeric = 674, CountryNameEnglish = "San Marino", CountryNamePortuguese = "San Marino" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ST", CodeAlpha3 = "STP", CodeNumeric = 678, CountryNameEnglish = "Sao Tome and Principe", CountryNamePortuguese = "São Tomé e Príncipe" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SA", CodeAlpha3 = "SAU", CodeNumeric = 682, CountryNameEnglish = "Saudi Arabia", CountryNamePortuguese = "Arábia Saudita" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SN", CodeAlpha3 = "SEN", CodeNumeric = 686, CountryNameEnglish = "Senegal", CountryNamePortuguese = "Senegal" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "RS", CodeAlpha3 = "SRB", CodeNumeric = 688, CountryNameEnglish = "Serbia", CountryNamePortuguese = "Sérvia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SC", CodeAlpha3 = "SYC", CodeNumeric = 690, CountryNameEnglish = "Seychelles", CountryNamePortuguese = "Seicheles" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SL", CodeAlpha3 = "SLE", CodeNumeric = 694, CountryNameEnglish = "Sierra Leone", CountryNamePortuguese = "Serra Leoa" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SG", CodeAlpha3 = "SGP", CodeNumeric = 702, CountryNameEnglish = "Singapore", CountryNamePortuguese = "Singapura" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SX", CodeAlpha3 = "SXM", CodeNumeric = 534, CountryNameEnglish = "Sint Maarten (Dutch part)", CountryNamePortuguese = "São Martim (parte holandesa)" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SK", CodeAlpha3 = "SVK", CodeNumeric = 703, CountryNameEnglish = "Slovakia", CountryNamePortuguese = "Eslováquia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SI", CodeAlpha3 = "SVN", CodeNumeric = 705, CountryNameEnglish = "Slovenia", CountryNamePortuguese = "Eslovénia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SB", CodeAlpha3 = "SLB", CodeNumeric = 90, CountryNameEnglish = "Solomon Islands", CountryNamePortuguese = "Ilhas Salomão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SO", CodeAlpha3 = "SOM", CodeNumeric = 706, CountryNameEnglish = "Somalia", CountryNamePortuguese = "Somália" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ZA", CodeAlpha3 = "ZAF", CodeNumeric = 710, CountryNameEnglish = "South Africa", CountryNamePortuguese = "África do Sul" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GS", CodeAlpha3 = "SGS", CodeNumeric = 239, CountryNameEnglish = "South Georgia and the South Sandwich Islands", CountryNamePortuguese = "Geórgia do Sul e Ilhas Sandwich do Sul" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SS", CodeAlpha3 = "SSD", CodeNumeric = 728, CountryNameEnglish = "South Sudan", CountryNamePortuguese = "Sudão do Sul" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ES", CodeAlpha3 = "ESP", CodeNumeric = 724, CountryNameEnglish = "Spain", CountryNamePortuguese = "Espanha" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "LK", CodeAlpha3 = "LKA", CodeNumeric = 144, CountryNameEnglish = "Sri Lanka", CountryNamePortuguese = "Sri Lanka" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SD", CodeAlpha3 = "SDN", CodeNumeric = 729, CountryNameEnglish = "Sudan", CountryNamePortuguese = "Sudão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SR", CodeAlpha3 = "SUR", CodeNumeric = 740, CountryNameEnglish = "Suriname", CountryNamePortuguese = "Suriname" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SJ", CodeAlpha3 = "SJM", CodeNumeric = 744, CountryNameEnglish = "Svalbard and Jan Mayen", CountryNamePortuguese = "Svalbard e Jan Mayen" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SZ", CodeAlpha3 = "SWZ", CodeNumeric = 748, CountryNameEnglish = "Swaziland", CountryNamePortuguese = "Suazilândia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SE", CodeAlpha3 = "SWE", CodeNumeric = 752, CountryNameEnglish = "Sweden", CountryNamePortuguese = "Suécia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "CH", CodeAlpha3 = "CHE", CodeNumeric = 756, CountryNameEnglish = "Switzerland", CountryNamePortuguese = "Suíça" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "SY", CodeAlpha3 = "SYR", CodeNumeric = 760, CountryNameEnglish = "Syrian Arab Republic", CountryNamePortuguese = "Síria" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TW", CodeAlpha3 = "TWN", CodeNumeric = 158, CountryNameEnglish = "Taiwan, Province of China", CountryNamePortuguese = "Taiwan" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TJ", CodeAlpha3 = "TJK", CodeNumeric = 762, CountryNameEnglish = "Tajikistan", CountryNamePortuguese = "Tadjiquistão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TZ", CodeAlpha3 = "TZA", CodeNumeric = 834, CountryNameEnglish = "Tanzania, United Republic of", CountryNamePortuguese = "Tanzânia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TH", CodeAlpha3 = "THA", CodeNumeric = 764, CountryNameEnglish = "Thailand", CountryNamePortuguese = "Tailândia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TL", CodeAlpha3 = "TLS", CodeNumeric = 626, CountryNameEnglish = "Timor-Leste", CountryNamePortuguese = "Timor-Leste" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TG", CodeAlpha3 = "TGO", CodeNumeric = 768, CountryNameEnglish = "Togo", CountryNamePortuguese = "Togo" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TK", CodeAlpha3 = "TKL", CodeNumeric = 772, CountryNameEnglish = "Tokelau", CountryNamePortuguese = "Tokelau" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TO", CodeAlpha3 = "TON", CodeNumeric = 776, CountryNameEnglish = "Tonga", CountryNamePortuguese = "Tonga" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TT", CodeAlpha3 = "TTO", CodeNumeric = 780, CountryNameEnglish = "Trinidad and Tobago", CountryNamePortuguese = "Trindade e Tobago" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TN", CodeAlpha3 = "TUN", CodeNumeric = 788, CountryNameEnglish = "Tunisia", CountryNamePortuguese = "Tunísia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TR", CodeAlpha3 = "TUR", CodeNumeric = 792, CountryNameEnglish = "Turkey", CountryNamePortuguese = "Turquia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TM", CodeAlpha3 = "TKM", CodeNumeric = 795, CountryNameEnglish = "Turkmenistan", CountryNamePortuguese = "Turquemenistão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TC", CodeAlpha3 = "TCA", CodeNumeric = 796, CountryNameEnglish = "Turks and Caicos Islands", CountryNamePortuguese = "Ilhas Turks e Caicos" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "TV", CodeAlpha3 = "TUV", CodeNumeric = 798, CountryNameEnglish = "Tuvalu", CountryNamePortuguese = "Tuvalu" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "UG", CodeAlpha3 = "UGA", CodeNumeric = 800, CountryNameEnglish = "Uganda", CountryNamePortuguese = "Uganda" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "UA", CodeAlpha3 = "UKR", CodeNumeric = 804, CountryNameEnglish = "Ukraine", CountryNamePortuguese = "Ucrânia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "AE", CodeAlpha3 = "ARE", CodeNumeric = 784, CountryNameEnglish = "United Arab Emirates", CountryNamePortuguese = "Emirados Árabes Unidos" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "GB", CodeAlpha3 = "GBR", CodeNumeric = 826, CountryNameEnglish = "United Kingdom", CountryNamePortuguese = "Reino Unido" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "US", CodeAlpha3 = "USA", CodeNumeric = 840, CountryNameEnglish = "United States", CountryNamePortuguese = "Estados Unidos" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "UM", CodeAlpha3 = "UMI", CodeNumeric = 581, CountryNameEnglish = "United States Minor Outlying Islands", CountryNamePortuguese = "Ilhas Menores Distantes dos Estados Unidos" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "UY", CodeAlpha3 = "URY", CodeNumeric = 858, CountryNameEnglish = "Uruguay", CountryNamePortuguese = "Uruguai" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "UZ", CodeAlpha3 = "UZB", CodeNumeric = 860, CountryNameEnglish = "Uzbekistan", CountryNamePortuguese = "Uzbequistão" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "VU", CodeAlpha3 = "VUT", CodeNumeric = 548, CountryNameEnglish = "Vanuatu", CountryNamePortuguese = "Vanuatu" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "VE", CodeAlpha3 = "VEN", CodeNumeric = 862, CountryNameEnglish = "Venezuela", CountryNamePortuguese = "Venezuela" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "VN", CodeAlpha3 = "VNM", CodeNumeric = 704, CountryNameEnglish = "Viet Nam", CountryNamePortuguese = "Vietnã" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "VG", CodeAlpha3 = "VGB", CodeNumeric = 92, CountryNameEnglish = "Virgin Islands, British", CountryNamePortuguese = "Ilhas Virgens, Britânicas" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "VI", CodeAlpha3 = "VIR", CodeNumeric = 850, CountryNameEnglish = "Virgin Islands, U.S.", CountryNamePortuguese = "Ilhas Virgens, dos EUA" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "WF", CodeAlpha3 = "WLF", CodeNumeric = 876, CountryNameEnglish = "Wallis and Futuna", CountryNamePortuguese = "Wallis e Futuna" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "EH", CodeAlpha3 = "ESH", CodeNumeric = 732, CountryNameEnglish = "Western Sahara", CountryNamePortuguese = "Saara Ocidental" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "YE", CodeAlpha3 = "YEM", CodeNumeric = 887, CountryNameEnglish = "Yemen", CountryNamePortuguese = "Iémen" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ZM", CodeAlpha3 = "ZMB", CodeNumeric = 894, CountryNameEnglish = "Zambia", CountryNamePortuguese = "Zâmbia" },
                new TabelaDePaisesIso3166 { CodeAlpha2 = "ZW", CodeAlpha3 = "ZWE", CodeNumeric = 716, CountryNameEnglish = "Zimbabwe", CountryNamePortuguese = "Zimbábue" },
            };

            // Starts at 0 so that the pre-increment on the next line gives the first entry 1, not
            // 0.
            int id = 0;

            // List<T>.ForEach visits entries in index order, and ++id increases the captured
            // counter before assigning it. So Afghanistan gets 1, Albania 2 and Algeria 3,
            // Anguilla gets 7 although its CodeNumeric is 660, and Brazil gets 30 against a
            // CodeNumeric of 76. Id and CodeNumeric are therefore unrelated numbers, and a lookup
            // by ISO numeric code has to use CodeNumeric. Each assignment goes through the Id
            // setter and so into m_Id.Value.
            tabelaDePaisesIso3166s.ForEach(i => i.Id = ++id);

            // Runs only after every entry has its Id, so InicialValues receives the rows fully
            // numbered and in list order. This method does not clear InicialValues first. What a
            // second call leaves in it depends on how InicialValues handles AddRange, not on this
            // handler.
            InicialValues.AddRange(tabelaDePaisesIso3166s);
        }

        /// <summary>
        /// Chains to the parameterless constructor first. The copy therefore gets its own six field
        /// objects, the InicialValue setting and its own LoadDefaultValues subscription before
        /// CopyBy runs. Anything CopyBy writes lands on top of that freshly built state. A null
        /// country is passed to CopyBy as it is; this constructor does no check of its own.
        /// </summary>
        public TabelaDePaisesIso3166(TabelaDePaisesIso3166 country) : this()
        {
            // CopyBy is not declared in this class, so it is inherited. This constructor does
            // nothing after it, so the copy's column values are exactly what CopyBy leaves in the
            // six fields.
            CopyBy(country);
        }

        /// <summary>
        /// Has no storage of its own: it reads m_Id through GetInt32 and writes m_Id.Value. Seed
        /// rows receive it only from the counter in LoadDefaultValues, never from their object
        /// initializers.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            // Writes go straight to the field object, so setting Id on a copy changes only that
            // copy's m_Id and not the instance it was copied from, since each instance builds its
            // own fields.
            set => m_Id.Value = value;
        }

        /// <summary>
        /// Reads and writes m_CodeAlpha2. The setter accepts any string without checking its length
        /// or case. The argument 2 given when the field was created is the only size information in
        /// this class.
        /// </summary>
        public string CodeAlpha2
        {
            get => m_CodeAlpha2.GetString();
            // Seed entries reach the field through this setter when their initializer assigns
            // values such as "AF".
            set => m_CodeAlpha2.Value = value;
        }

        /// <summary>
        /// Reads and writes m_CodeAlpha3, created with the argument 3. Like CodeAlpha2, the
        /// property itself does no checking. Each seed entry sets it with the three-letter partner
        /// of its CodeAlpha2, such as "AFG" with "AF".
        /// </summary>
        public string CodeAlpha3
        {
            get => m_CodeAlpha3.GetString();
            set => m_CodeAlpha3.Value = value;
        }

        /// <summary>
        /// An int, so ISO numeric codes lose their leading zeros: Afghanistan's code is held and
        /// returned as 4. Callers that need the three-digit form have to format it themselves, for
        /// example with ToString("D3"), which turns 4 back into "004".
        /// </summary>
        public int CodeNumeric
        {
            get => m_CodeNumeric.GetInt32();
            // Seed entries assign int literals here. The field was created with DbType.Int32 to
            // match, so no text form of the code is ever stored.
            set => m_CodeNumeric.Value = value;
        }

        /// <summary>
        /// Reads and writes m_CountryNameEnglish. Some seed values keep the inverted ISO form, such
        /// as "Korea, Republic of". Sorting or searching by this text is therefore not the same as
        /// going by the names used in everyday speech.
        /// </summary>
        public string CountryNameEnglish
        {
            get => m_CountryNameEnglish.GetString();
            set => m_CountryNameEnglish.Value = value;
        }

        /// <summary>
        /// Reads and writes m_CountryNamePortuguese, the column with accented text. Some Portuguese
        /// seed values are shorter than their English ones, for example "Coreia do Sul" against
        /// "Korea, Republic of", so the two name columns cannot be matched by pattern.
        /// </summary>
        public string CountryNamePortuguese
        {
            get => m_CountryNamePortuguese.GetString();
            // Like every other setter here, it only assigns the field's Value, and the getter
            // reads the text back through GetString.
            set => m_CountryNamePortuguese.Value = value;
        }
    }
}
