/*
 * Holds a table-backed record that pairs an IBGE code string with an integer cancellation type,
 * and supplies a fixed seed list of such pairs. The constructor sets InicialValue and subscribes a
 * handler. When the base adapter raises OnBeforeLoadValues, that handler builds 99 rows and
 * assigns them to InicialValues. Each property reads and writes through a private
 * TableAdapterField. TypeCancellation exposes the same stored integer typed as
 * TypeCancellationEnum, so both views always share one value.
 */
using Obberel.DI;
using System;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Nfse
{
    public class CountryTypeOfCancel : TableAdapter
    {
        /// <summary>
        /// Table name passed to the base constructor, reached as
        /// CountryTypeOfCancel.Definition.TableName.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CountryTypeOfCancel";
        }

        /// <summary>
        /// Column names used to declare the fields below; FieldsDescription holds the matching
        /// display labels under the same member names.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string CodIbge = "CodIbge";
            public static readonly string TipoCancelamento = "TipoCancelamento";
        }

        public struct FieldsDescription
        {
            public static readonly string CodIbge = "Código do Ibge";
            public static readonly string TipoCancelamento = "Tipo de Cancelamento";
        }

        /// <summary>
        /// Code column: string type, length 10, empty-string default. Every seeded code is seven
        /// characters, within that length.
        /// </summary>
        private readonly TableAdapterField m_CodIbge = new TableAdapterField(FieldsName.CodIbge, FieldsDescription.CodIbge, System.Data.DbType.String, 10, "", true);
        /// <summary>
        /// Integer column declared without size or default. TipoCancelamento reads it back through
        /// GetInt32.
        /// </summary>
        private readonly TableAdapterField m_TipoCancelamento = new TableAdapterField(FieldsName.TipoCancelamento, FieldsDescription.TipoCancelamento, System.Data.DbType.Int32);

        /// <summary>
        /// Setting InicialValue and subscribing here runs for every instance, including each row
        /// built inside the handler. The seed list itself is not built in the constructor; it is
        /// built only when the base class raises OnBeforeLoadValues.
        /// </summary>
        public CountryTypeOfCancel() : base(Definition.TableName)
        {
            InicialValue = true;
            OnBeforeLoadValues += ProcessStatus_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list on every raise, so the result does not depend on earlier calls. Rows
        /// are filled through the property setters, so each value is stored in that row's
        /// TableAdapterField.
        /// </summary>
        void ProcessStatus_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Typed as List<TableAdapter> so it can be assigned straight to InicialValues at the
            // end.
            var lst = new System.Collections.Generic.List<TableAdapter>();
            // Object initializers run after the parameterless constructor, so each row is fully
            // constructed before its CodIbge and TipoCancelamento are set. Across the list the
            // type values run from 1 to 4: 85 rows use 1, 6 use 2, 7 use 3, and one row uses 4.
            lst.Add(new CountryTypeOfCancel { CodIbge = "4100400", TipoCancelamento= 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3501608", TipoCancelamento = 2 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5201405", TipoCancelamento = 3 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2800308", TipoCancelamento = 1 });
            // The only row in the list whose type is 4.
            lst.Add(new CountryTypeOfCancel { CodIbge = "3502804", TipoCancelamento = 4 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3503307", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3503208", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "1501402", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3106200", TipoCancelamento = 2 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4302105", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4202305", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4202404", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4202453", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4203006", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5204508", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3509502", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4303905", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5002704", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4304606", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4104808", TipoCancelamento = 3 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3511102", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3118601", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3513009", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4204608", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5103403", TipoCancelamento = 3 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4106902", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3513801", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5003702", TipoCancelamento = 3 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3301702", TipoCancelamento = 2 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2910800", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2304400", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4108304", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3516200", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4108403", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4205704", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4108601", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3518701", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3518800", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5209705", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3301900", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4208203", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3523909", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2507507", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3136702", TipoCancelamento = 2 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3525904", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4209300", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4113700", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3302403", TipoCancelamento = 2 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2704302", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "1302603", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4114302", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3529401", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4312401", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3143302", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3303302", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4313409", TipoCancelamento = 3 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3534401", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4211900", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4118204", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4118402", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3536505", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4314407", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3538709", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4119905", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3541406", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5107040", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2611606", TipoCancelamento = 2 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3542404", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3543402", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3304557", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2927408", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3547809", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3548500", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3548708", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3548807", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3548906", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4216602", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3549706", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3549805", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3549904", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4125506", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4318705", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2111300", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4125605", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3550308", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3551009", TipoCancelamento = 3 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3305505", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3552205", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5107925", TipoCancelamento = 3 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3553302", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "5107958", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3554003", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "2211001", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4127700", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3170206", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "4128104", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "3556404", TipoCancelamento = 1 });
            lst.Add(new CountryTypeOfCancel { CodIbge = "1100304", TipoCancelamento = 1 });
            // Last entry. New codes go above the assignment below, because the list is handed over
            // only once, after all rows are added.
            lst.Add(new CountryTypeOfCancel { CodIbge = "2933307", TipoCancelamento = 1 });
            // Replaces whatever InicialValues held before. Only the rows listed above are seeded,
            // in the order they were added.
            InicialValues = lst;
        }

        /// <summary>
        /// Chaining to this() first sets InicialValue and the load handler, so CopyBy copies values
        /// into an instance that already has its normal setup.
        /// </summary>
        public CountryTypeOfCancel(CountryTypeOfCancel pCountryTypeOfCancel) : this()
        {
            CopyBy(pCountryTypeOfCancel);
        }

        /// <summary>
        /// Backed by m_CodIbge, whose declared length is 10 and whose default is an empty string.
        /// </summary>
        public string CodIbge
        {
            get { return m_CodIbge.GetString(); }
            set { m_CodIbge.Value = value; }
        }

        /// <summary>
        /// Stored in m_TipoCancelamento and read back through GetInt32. This is the same value that
        /// TypeCancellation exposes as an enum.
        /// </summary>
        public int TipoCancelamento
        {
            get { return m_TipoCancelamento.GetInt32(); }
            set { m_TipoCancelamento.Value = value; }
        }

        /// <summary>
        /// Enum view of TipoCancelamento. The getter casts the stored integer, so a seeded 2 reads
        /// back as the TypeCancellationEnum value 2. An integer with no matching member is still
        /// returned as an unnamed enum value, because C# enum casts do not check membership. The
        /// setter converts through To&lt;int&gt;() and writes the same field, so the two properties
        /// can never disagree.
        /// </summary>
        public TypeCancellationEnum TypeCancellation
        {
            get { return (TypeCancellationEnum)TipoCancelamento; }
            set { TipoCancelamento = value.To<int>(); }
        }
    }
}
