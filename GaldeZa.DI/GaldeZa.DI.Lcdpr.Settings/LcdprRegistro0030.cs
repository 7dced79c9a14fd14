/*
 * Maps the 0030 child row of an LCDPR period, which holds address and contact data: street,
 * number, complement, district, state code, municipality code, postal code, phone and email. Like
 * the other child records it carries LcprPeriodoId. The owning LcdprRegistro0000 uses that column
 * both to load its list of these rows and to stamp its own ID onto them before saving.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprRegistro0030 : TableAdapter
    {
        /// <summary>
        /// Binds the adapter to the table named in Definition.TableName. Unlike the header class,
        /// it attaches no event handlers here.
        /// </summary>
        public LcdprRegistro0030() : base(Definition.TableName, false) { }

        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Link to the header. LcdprRegistro0000 sets it after the header is added or updated and
        /// uses it as the filter when it loads this list.
        /// </summary>
        TableAdapterField m_LcprPeriodoId = new TableAdapterField(FieldsName.LcprPeriodoId, FieldsDescription.LcprPeriodoId, DbType.Int32);
        /// <summary>
        /// Text fields pass a number after the description in place of a DbType, and the number
        /// varies by column, for example 2 for UF and 150 for Endereco.
        /// </summary>
        TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 150);
        TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 6);
        TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 50);
        TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 50);
        TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        /// <summary>
        /// CodigoMunicipio is kept as text, not as an integer, and is read back with GetString.
        /// </summary>
        TableAdapterField m_CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 15);
        TableAdapterField m_CEP = new TableAdapterField(FieldsName.CEP, FieldsDescription.CEP, 10);
        TableAdapterField m_Telefone = new TableAdapterField(FieldsName.Telefone, FieldsDescription.Telefone, 20);
        TableAdapterField m_Email = new TableAdapterField(FieldsName.Email, FieldsDescription.Email, 115);
        /// <summary>
        /// All eleven properties delegate to their TableAdapterField, and none of them validates or
        /// formats its value before passing it to the field.
        /// </summary>
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int LcprPeriodoId { get { return m_LcprPeriodoId.GetInt32(); } set { m_LcprPeriodoId.Value = value; } }
        public string Endereco { get { return m_Endereco.GetString(); } set { m_Endereco.Value = value; } }
        public string Numero { get { return m_Numero.GetString(); } set { m_Numero.Value = value; } }
        public string Complemento { get { return m_Complemento.GetString(); } set { m_Complemento.Value = value; } }
        public string Bairro { get { return m_Bairro.GetString(); } set { m_Bairro.Value = value; } }
        public string UF { get { return m_UF.GetString(); } set { m_UF.Value = value; } }
        public string CodigoMunicipio { get { return m_CodigoMunicipio.GetString(); } set { m_CodigoMunicipio.Value = value; } }
        public string CEP { get { return m_CEP.GetString(); } set { m_CEP.Value = value; } }
        public string Telefone { get { return m_Telefone.GetString(); } set { m_Telefone.Value = value; } }
        public string Email { get { return m_Email.GetString(); } set { m_Email.Value = value; } }
        public struct Definition
        {
            public static readonly string TableName = "LcdprRegistro0030";
        }

        /// <summary>
        /// The fields are built from these column names, and LcdprRegistro0000 also reads
        /// LcprPeriodoId as its load filter.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro";
            public static readonly string UF = "UF";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
            public static readonly string CEP = "CEP";
            public static readonly string Telefone = "Telefone";
            public static readonly string Email = "Email";
        }

        /// <summary>
        /// Display labels. Several of them carry Portuguese accents (Endereço, Número) or longer
        /// wording (Bairro/Distrito) than the column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string Endereco = "Endereço";
            public static readonly string Numero = "Número";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro/Distrito";
            public static readonly string UF = "UF";
            public static readonly string CodigoMunicipio = "Código do Município";
            public static readonly string CEP = "CEP";
            public static readonly string Telefone = "Telefone";
            public static readonly string Email = "Email";
        }
    }
}
