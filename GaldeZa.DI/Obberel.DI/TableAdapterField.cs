/*
 * Holds one column of a TableAdapter: its definition (name, DbType, size, precision, scale, key,
 * identity, nullability, default) and the value in the current record. Most constructors chain
 * into the (name, description, dbType) one, which fills in defaults based on the type, and then
 * overwrite size, precision or flags. Writing through Value notifies the owning TableAdapter
 * before and after the change, which can move a record read from the database into the update
 * state; LoadValue writes silently instead. The typed getters read the stored object back,
 * treating null, DBNull and empty text as zero, false or DateTime.MinValue, and parsing numeric
 * text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;

namespace Obberel.DI
{
    /// <summary>
    /// Campo (coluna) de um TableAdapter: definição da coluna na tabela e o valor do registro corrente.
    /// Também serve de parâmetro dos comandos gerados pelos dialetos.
    /// </summary>
    public class TableAdapterField : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for Value. LoadValue and the copy constructor write it directly, so
        /// neither one notifies anyone.
        /// </summary>
        private object m_Value;

        public TableAdapterField()
        {
            DbType = DbType.String;
        }

        /// <summary>
        /// Type-based defaults: Decimal, Currency and Single get precision 19 and scale 6; the four
        /// string types get Size and Precision 254; every other type leaves all three at 0.
        /// </summary>
        public TableAdapterField(string name, string description, DbType dbType = DbType.String)
        {
            Name = name;
            Description = description;
            DbType = dbType;
            switch (dbType)
            {
                case DbType.Decimal:
                case DbType.Currency:
                case DbType.Single:
                    Precision = 19;
                    Scale = 6;
                    break;
                case DbType.String:
                case DbType.AnsiString:
                case DbType.StringFixedLength:
                case DbType.AnsiStringFixedLength:
                    Size = Precision = 254;
                    break;
            }
        }

        /// <summary>
        /// The given size replaces the 254 default for both Size and Precision.
        /// </summary>
        public TableAdapterField(string name, string description, int size)
            : this(name, description, DbType.String)
        {
            Size = Precision = size;
        }

        /// <summary>Campo decimal com precisão e escala.</summary>
        public TableAdapterField(string name, string description, int precision, int scale)
            : this(name, description, DbType.Decimal, precision, scale)
        { }

        /// <summary>Campo texto com valor padrão.</summary>
        public TableAdapterField(string name, string description, int size, object defaultValue)
            : this(name, description, size)
        {
            DefaultValue = defaultValue;
        }

        public TableAdapterField(string name, string description, DbType dbType, int size, int scale)
            : this(name, description, dbType)
        {
            // Size and Precision are both set to size. For example, (precision 10, scale 2) on a
            // decimal ends with Precision 10, Scale 2 and also Size 10.
            Size = Precision = size;
            Scale = scale;
        }

        /// <param name="notNull">a coluna não aceita nulo (também requiredField); nulo vale falso</param>
        /// <param name="DefaultOnCreate">se o valor padrão é gravado na inclusão do registro</param>
        public TableAdapterField(string name, string description, DbType dbType, int size, object defaultValue = null, bool primaryKey = false, bool autoIncrement = false,
            bool? notNull = false, bool requiredField = false, bool isUnique = false, bool PrimaryKey = false, bool DefaultOnCreate = true)
            : this(name, description, dbType)
        {
            // Size replaces the type defaults, but Scale is not touched, so a Decimal built here
            // keeps scale 6.
            Size = Precision = size;
            // With DefaultOnCreate false, the default is dropped, so Add on the record has nothing
            // to fill this field with.
            DefaultValue = DefaultOnCreate ? defaultValue : null;
            // Either key flag marks the field as key. NotNull is set when notNull is true or
            // requiredField is true, so a null notNull counts as false.
            Key = primaryKey || PrimaryKey;
            Identity = autoIncrement;
            NotNull = notNull == true || requiredField;
            Unique = isUnique;
        }

        /// <summary>Cópia da definição e do valor de outro campo, sem o registro a que ele pertence.</summary>
        public TableAdapterField(TableAdapterField field)
        {
            // Owner, TableAlias, Alias and LockNotify are not copied. The value is copied as a
            // reference, so a mutable value object is shared with the original.
            Name = field.Name;
            Description = field.Description;
            DbType = field.DbType;
            Size = field.Size;
            Precision = field.Precision;
            Scale = field.Scale;
            Key = field.Key;
            Identity = field.Identity;
            NotNull = field.NotNull;
            Unique = field.Unique;
            DefaultValue = field.DefaultValue;
            FieldType = field.FieldType;
            m_Value = field.m_Value;
        }

        public TableAdapterField(string name, int StringMaxLength)
            : this(name, null, StringMaxLength)
        { }

        public TableAdapterField(string name, DbType DbType, int Precision = 0, int Scale = 0)
            : this(name, null, DbType)
        {
            // A precision of 0 keeps the type defaults, and Scale is only applied together with a
            // positive Precision. For example, (name, Decimal) gives 19/6, while (name, Decimal,
            // 10) gives 10/0.
            if (Precision > 0)
            {
                this.Precision = Precision;
                this.Scale = Scale;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Registro a que o campo pertence: recebe o aviso de alteração do valor.</summary>
        internal TableAdapter Owner { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        public DbType DbType { get; set; }
        public int Size { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        public bool Key { get; set; }
        public bool Identity { get; set; }
        public bool NotNull { get; set; }
        public bool Unique { get; set; }
        public object DefaultValue { get; set; }
        public eFieldType FieldType { get; set; }
        public string TableAlias { get; set; }
        public string Alias { get; set; }

        /// <summary>Enquanto marcado, a mudança do valor não é avisada ao registro.</summary>
        public bool LockNotify { get; set; }

        public object Value
        {
            get { return m_Value; }
            set
            {
                // object.Equals is used here, so a boxed 1 and a boxed 1L count as different and
                // still raise notifications.
                if (Equals(m_Value, value)) return;
                // The owner is told before the assignment and again after it. The after call moves
                // a record in the database state to the update state unless the owner's own
                // LockNotify is set. This field's LockNotify skips both calls and PropertyChanged.
                if (!LockNotify) Owner?.FieldChanging(this);
                m_Value = value;
                if (LockNotify) return;
                Owner?.FieldChanged(this);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        /// <summary>Grava o valor lido do banco, sem mudar o estado do registro.</summary>
        internal void LoadValue(object value)
        {
            // DBNull from a DataRow is stored as null. No notification is raised, so the record's
            // state is left to its caller (LoadFrom sets it afterwards).
            m_Value = value is DBNull ? null : value;
        }

        /// <summary>
        /// DBNull is checked as well, because Value can still be given DBNull directly.
        /// </summary>
        public bool IsNull => m_Value == null || m_Value is DBNull;

        /// <summary>
        /// Empty text counts as empty for the numeric and date getters, so "" reads as 0 or
        /// DateTime.MinValue.
        /// </summary>
        private bool Vazio => IsNull || m_Value as string == "";

        public bool DbTypeIsNumeric()
        {
            switch (DbType)
            {
                case DbType.Byte:
                case DbType.SByte:
                case DbType.Int16:
                case DbType.Int32:
                case DbType.Int64:
                case DbType.UInt16:
                case DbType.UInt32:
                case DbType.UInt64:
                case DbType.Decimal:
                case DbType.Double:
                case DbType.Single:
                case DbType.Currency:
                case DbType.VarNumeric:
                // Boolean is counted as numeric, matching Numero storing a bool as 1 or 0.
                case DbType.Boolean:
                    return true;
                default:
                    return false;
            }
        }

        public string GetString()
        {
            if (IsNull) return string.Empty;
            // Dates and other values are formatted with the current culture, so the text depends
            // on the machine's regional settings.
            if (m_Value is DateTime data) return data.ToString(CultureInfo.CurrentCulture);
            return Convert.ToString(m_Value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The raw value is normalized by Numero and then converted with the invariant culture;
        /// converting a decimal to an integer rounds half to even. For example, "12,5" becomes
        /// 12.5m, and GetInt32 returns 12.
        /// </summary>
        public int GetInt32() => Vazio ? 0 : Convert.ToInt32(Numero(), CultureInfo.InvariantCulture);
        public short GetInt16() => Vazio ? (short)0 : Convert.ToInt16(Numero(), CultureInfo.InvariantCulture);
        public long GetInt64() => Vazio ? 0L : Convert.ToInt64(Numero(), CultureInfo.InvariantCulture);
        public decimal GetDecimal() => Vazio ? 0m : Convert.ToDecimal(Numero(), CultureInfo.InvariantCulture);
        public double GetDouble() => Vazio ? 0d : Convert.ToDouble(Numero(), CultureInfo.InvariantCulture);

        public DateTime GetDateTime()
        {
            // Text is parsed with the current culture, while any other value goes through Convert.
            if (Vazio) return DateTime.MinValue;
            if (m_Value is string texto) return DateTime.Parse(texto, CultureInfo.CurrentCulture);
            return Convert.ToDateTime(m_Value, CultureInfo.InvariantCulture);
        }

        public bool GetBoolean()
        {
            if (IsNull) return false;
            switch (m_Value)
            {
                case bool b:
                    return b;
                case string s:
                    // After trimming and upper-casing, only Y, S, 1, TRUE and SIM are true. Any
                    // other text, including "N", "0" and "", reads as false.
                    s = s.Trim().ToUpperInvariant();
                    return s == "Y" || s == "S" || s == "1" || s == "TRUE" || s == "SIM";
                default:
                    // Any value that is neither bool nor string is true when it converts to a
                    // nonzero decimal.
                    return Convert.ToDecimal(m_Value, CultureInfo.InvariantCulture) != 0;
            }
        }

        public bool GetBool() => GetBoolean();

        /// <summary>Valores enumerados e booleanos são guardados como número.</summary>
        private object Numero()
        {
            // Enums become their long value and bools become 1 or 0. Text containing a comma is
            // parsed as pt-BR (comma decimal, dot thousands), and anything else is parsed
            // invariantly: "1.234,56" gives 1234.56, while "1.234" gives 1.234.
            if (m_Value is Enum) return Convert.ToInt64(m_Value, CultureInfo.InvariantCulture);
            if (m_Value is bool b) return b ? 1 : 0;
            if (m_Value is string s) return decimal.Parse(s.Trim(), NumberStyles.Any, s.Contains(",") ? CultureInfo.GetCultureInfo("pt-BR") : CultureInfo.InvariantCulture);
            return m_Value;
        }

        /// <summary>
        /// Produces "Name = value", with the value formatted by GetString.
        /// </summary>
        public override string ToString() => Name + " = " + GetString();
    }
}
