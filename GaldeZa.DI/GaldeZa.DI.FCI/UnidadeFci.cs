/*
 * Table adapter for the UnidadeFci table, with four columns: Id, Abreviatura, Simbolos and
 * UnidadeSap. Each property reads or writes through its TableAdapterField, so the field objects
 * hold the row's values. Before values load, a handler fills InicialValues with a fixed list of
 * units, but only when the table has no rows yet. Nested structs hold the table name, the column
 * names and the column captions used to build the fields.
 */
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.FCI
{
    public class UnidadeFci : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with a DbType and the extra flags; the other three pass just
        /// name, caption and a length: 6 for Abreviatura, 240 for Simbolos, 50 for UnidadeSap.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_Abreviatura = new TableAdapterField(FieldsName.Abreviatura, FieldsDescription.Abreviatura, 6);
        private readonly TableAdapterField m_Simbolos = new TableAdapterField(FieldsName.Simbolos, FieldsDescription.Simbolos, 240);
        private readonly TableAdapterField m_UnidadeSap = new TableAdapterField(FieldsName.UnidadeSap, FieldsDescription.UnidadeSap, 50);

        /// <summary>
        /// Every constructor path runs this one, so each instance, including the seed rows created
        /// in the handler and copies, subscribes its own handler.
        /// </summary>
        public UnidadeFci() : base(Definition.TableName, false)
        {
            // InicialValue is switched on here; the seed list itself is assigned only by the
            // handler.
            InicialValue = true;
            // The handler runs on every OnBeforeLoadValues event, so the emptiness check is
            // repeated on each load.
            OnBeforeLoadValues += FCIUnidadeOnOnBeforeLoadValues;
        }

        private void FCIUnidadeOnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Seeding happens only for an empty table: a single existing row leaves InicialValues
            // as it was.
            if (DBTaxOne.GetAll<UnidadeFci>().Count != 0) return;

            // Seed rows set only Abreviatura and Simbolos, leaving Id and UnidadeSap at their
            // field defaults; the longest abbreviation has 4 characters, within the length of 6,
            // and every Simbolos text is well under 240.
            InicialValues = new List<TableAdapter>()
            {
                new UnidadeFci() {Abreviatura = "A", Simbolos = "ampère(s)"},
                new UnidadeFci() {Abreviatura = "Ah", Simbolos = "ampère(s)hora"},
                new UnidadeFci() {Abreviatura = "ASTM", Simbolos = "American Society for Testing Materials (Sociedade Americana de Ensaio de Materiais)"},
                new UnidadeFci() {Abreviatura = "Bq", Simbolos = "becquerel"},
                new UnidadeFci() {Abreviatura = "°C", Simbolos = "grau(s) Celsius"},
                new UnidadeFci() {Abreviatura = "CCD", Simbolos = "Charge Coupled Device (Dispositivo de Cargas Acopladas)"},
                new UnidadeFci() {Abreviatura = "cg", Simbolos = "centigrama(s)"},
                new UnidadeFci() {Abreviatura = "cm", Simbolos = "centímetro(s)"},
                new UnidadeFci() {Abreviatura = "cm2", Simbolos = "centímetro(s) quadrado(s)"},
                new UnidadeFci() {Abreviatura = "cm3", Simbolos = "centímetro(s) cúbico(s)"},
                new UnidadeFci() {Abreviatura = "cN", Simbolos = "centinewton(s)"},
                new UnidadeFci() {Abreviatura = "cSt", Simbolos = "centistokes"},
                new UnidadeFci() {Abreviatura = "DCI", Simbolos = "Denominação Comum Internacional"},
                new UnidadeFci() {Abreviatura = "g", Simbolos = "grama(s)"},
                new UnidadeFci() {Abreviatura = "Gbit", Simbolos = "gigabit(s)"},
                new UnidadeFci() {Abreviatura = "GHz", Simbolos = "gigahertz"},
                new UnidadeFci() {Abreviatura = "h", Simbolos = "hora(s)"},
                new UnidadeFci() {Abreviatura = "HP", Simbolos = "horse-power (cavalo-vapor)"},
                new UnidadeFci() {Abreviatura = "HRC", Simbolos = "rockwell       C"},
                new UnidadeFci() {Abreviatura = "Hz", Simbolos = "hertz"},
                new UnidadeFci() {Abreviatura = "ISO", Simbolos = "Organização Internacional de Normalização"},
                new UnidadeFci() {Abreviatura = "IV", Simbolos = "infravermelho"},
                new UnidadeFci() {Abreviatura = "kbit", Simbolos = "quilobit(s)"},
                new UnidadeFci() {Abreviatura = "kcal", Simbolos = "quilocaloria(s)"},
                new UnidadeFci() {Abreviatura = "kg", Simbolos = "quilograma(s)"},
                new UnidadeFci() {Abreviatura = "kgf", Simbolos = "quilograma(s)-força"},
                new UnidadeFci() {Abreviatura = "kHz", Simbolos = "quilohertz"},
                new UnidadeFci() {Abreviatura = "kN", Simbolos = "quilonewton(s)"},
                new UnidadeFci() {Abreviatura = "kPa", Simbolos = "quilopascal(is)"},
                new UnidadeFci() {Abreviatura = "kV", Simbolos = "quilovolt(s)"},
                new UnidadeFci() {Abreviatura = "kVA", Simbolos = "quilovolt(s)-ampere(s)"},
                new UnidadeFci() {Abreviatura = "kvar", Simbolos = "quilovolt(s)-ampere(s) reativo(s)"},
                new UnidadeFci() {Abreviatura = "kW", Simbolos = "quilowatt(s)"},
                new UnidadeFci() {Abreviatura = "l", Simbolos = "litro(s)"},
                new UnidadeFci() {Abreviatura = "m", Simbolos = "metro(s)"},
                new UnidadeFci() {Abreviatura = "m-", Simbolos = "meta-"},
                new UnidadeFci() {Abreviatura = "m2", Simbolos = "metro(s) quadrado(s)"},
                new UnidadeFci() {Abreviatura = "m3", Simbolos = "metro(s) cúbico(s)"},
                new UnidadeFci() {Abreviatura = "mbar", Simbolos = "milibar(es)"},
                new UnidadeFci() {Abreviatura = "Mbit", Simbolos = "megabit(s)"},
                new UnidadeFci() {Abreviatura = "µCi", Simbolos = "microcurie(s)"},
                new UnidadeFci() {Abreviatura = "mg", Simbolos = "miligrama(s)"},
                new UnidadeFci() {Abreviatura = "MHz", Simbolos = "megahertz"},
                new UnidadeFci() {Abreviatura = "min", Simbolos = "minuto(s)"},
                new UnidadeFci() {Abreviatura = "mm", Simbolos = "milímetro(s)"},
                new UnidadeFci() {Abreviatura = "mN", Simbolos = "milinewton(s)"},
                new UnidadeFci() {Abreviatura = "MPa", Simbolos = "megapascal(is)"},
                new UnidadeFci() {Abreviatura = "MW", Simbolos = "megawatt(s)"},
                new UnidadeFci() {Abreviatura = "N", Simbolos = "newton(s)"},
                new UnidadeFci() {Abreviatura = "n°", Simbolos = "número"},
                new UnidadeFci() {Abreviatura = "nm", Simbolos = "nanometro(s)"},
                new UnidadeFci() {Abreviatura = "Nm", Simbolos = "newton(s)metro"},
                new UnidadeFci() {Abreviatura = "ns", Simbolos = "nanosegundo(s)"},
                new UnidadeFci() {Abreviatura = "o-", Simbolos = "orto-"},
                new UnidadeFci() {Abreviatura = "p-", Simbolos = "para-"},
                new UnidadeFci() {Abreviatura = "pH", Simbolos = "potencial hidrogeniônico"},
                new UnidadeFci() {Abreviatura = "s", Simbolos = "segundo(s)"},
                new UnidadeFci() {Abreviatura = "t", Simbolos = "tonelada(s)"},
                new UnidadeFci() {Abreviatura = "UV", Simbolos = "ultravioleta"},
                new UnidadeFci() {Abreviatura = "V", Simbolos = "volt(s)"},
                new UnidadeFci() {Abreviatura = "vol", Simbolos = "volume"},
                new UnidadeFci() {Abreviatura = "W", Simbolos = "watt(s)"},
                new UnidadeFci() {Abreviatura = "x°", Simbolos = "x grau(s)"},
                new UnidadeFci() {Abreviatura = "%", Simbolos = "por cento"},
                new UnidadeFci() {Abreviatura = "pç", Simbolos = "peça"},
                new UnidadeFci() {Abreviatura = "unid", Simbolos = "unidade"},
                new UnidadeFci() {Abreviatura = "99", Simbolos = "Outras unidades"},
             };
        }
        /// <summary>
        /// Runs the default constructor first, so the copy gets its own fields and handler, and
        /// then CopyBy fills them from pUnidadeFci.
        /// </summary>
        public UnidadeFci(UnidadeFci pUnidadeFci) : this () { CopyBy(pUnidadeFci); }

        /// <summary>
        /// Getters read the field through a typed accessor, GetInt32 for Id and GetString for the
        /// other three, while setters store the value on the field as given.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public string Abreviatura
        {
            get { return m_Abreviatura.GetString(); }
            set { m_Abreviatura.Value = value; }
        }

        public string Simbolos
        {
            get { return m_Simbolos.GetString(); }
            set { m_Simbolos.Value = value; }
        }

        public string UnidadeSap
        {
            get { return m_UnidadeSap.GetString(); }
            set { m_UnidadeSap.Value = value; }
        }


        /// <summary>
        /// TableName is the name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "UnidadeFci";
        }

        /// <summary>
        /// These are the names passed as the first argument of each TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Abreviatura = "Abreviatura";
            public static readonly string Simbolos = "Simbolos";
            public static readonly string UnidadeSap = "UnidadeSap";
        }

        /// <summary>
        /// These captions are passed as the second argument of each TableAdapterField, next to the
        /// matching column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string Abreviatura = "Abreviatura";
            public static readonly string Simbolos = "Símbolos";
            public static readonly string UnidadeSap = "Unidade Sap";
        }
    }
}
