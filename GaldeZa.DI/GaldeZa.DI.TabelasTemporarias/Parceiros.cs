/*
 * Declares the column layout of the Parceiros temporary table: the Computador/Usuario pair
 * followed by twenty-three text columns covering a partner's type, code, name, tax registrations,
 * address, phone numbers, indicators and country name. Every column except Usuario is a string
 * with its own StringMaxLength. The class defines no properties, so it describes the table only
 * through its private TableAdapterField members and the names kept in FieldsName.
 */
using System;
using System.Data;

using Obberel.DI;


namespace GaldeZa.DI.TabelasTemporarias
{
    public class Parceiros : GaldeZaTabelaTemporaria
    {
        private readonly TableAdapterField m_Computador = new TableAdapterField(Parceiros.FieldsName.Computador, StringMaxLength: 100);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(Parceiros.FieldsName.Usuario, DbType: DbType.Int32);
        private readonly TableAdapterField m_CardType = new TableAdapterField(Parceiros.FieldsName.CardType, StringMaxLength: 1);
        /// <summary>
        /// The field is spelled m_CarCode, but it is bound to the CardCode column through
        /// FieldsName.CardCode. The string in FieldsName, not the field's identifier, determines
        /// the column.
        /// </summary>
        private readonly TableAdapterField m_CarCode = new TableAdapterField(Parceiros.FieldsName.CardCode, StringMaxLength: 30);
        private readonly TableAdapterField m_CardName = new TableAdapterField(Parceiros.FieldsName.CardName, StringMaxLength: 200);
        /// <summary>
        /// CNPJ, CPF, IE and Suframa share the same 200-character limit, far wider than the 30
        /// allowed for CardCode.
        /// </summary>
        private readonly TableAdapterField m_CNPJ = new TableAdapterField(Parceiros.FieldsName.CNPJ, StringMaxLength: 200);
        private readonly TableAdapterField m_CPF = new TableAdapterField(Parceiros.FieldsName.CPF, StringMaxLength: 200);
        private readonly TableAdapterField m_IE = new TableAdapterField(Parceiros.FieldsName.IE, StringMaxLength: 200);
        private readonly TableAdapterField m_Suframa = new TableAdapterField(Parceiros.FieldsName.Suframa, StringMaxLength: 200);
        /// <summary>
        /// Pais holds at most 10 characters, and the separate NomePais column allows up to 100.
        /// </summary>
        private readonly TableAdapterField m_Pais = new TableAdapterField(Parceiros.FieldsName.Pais, StringMaxLength: 10);
        /// <summary>
        /// UF allows six characters here, while the State column in Municipio allows two.
        /// </summary>
        private readonly TableAdapterField m_UF = new TableAdapterField(Parceiros.FieldsName.UF, StringMaxLength: 6);
        private readonly TableAdapterField m_Municipio = new TableAdapterField(Parceiros.FieldsName.Municipio, StringMaxLength: 200);
        private readonly TableAdapterField m_Bairro = new TableAdapterField(Parceiros.FieldsName.Bairro, StringMaxLength: 200);
        /// <summary>
        /// m_Cep is bound to the upper-case CEP column name.
        /// </summary>
        private readonly TableAdapterField m_Cep = new TableAdapterField(Parceiros.FieldsName.CEP, StringMaxLength: 40);
        private readonly TableAdapterField m_Endereco = new TableAdapterField(Parceiros.FieldsName.Endereco, StringMaxLength: 250);
        private readonly TableAdapterField m_Numero = new TableAdapterField(Parceiros.FieldsName.Numero, StringMaxLength: 200);
        private readonly TableAdapterField m_Compl = new TableAdapterField(Parceiros.FieldsName.Compl, StringMaxLength: 200);
        private readonly TableAdapterField m_CodIBGE = new TableAdapterField(Parceiros.FieldsName.CodIBGE, StringMaxLength: 20);
        private readonly TableAdapterField m_CodGIA = new TableAdapterField(Parceiros.FieldsName.CodGIA, StringMaxLength: 20);
        private readonly TableAdapterField m_Phone = new TableAdapterField(Parceiros.FieldsName.Phone, StringMaxLength: 60);
        private readonly TableAdapterField m_Fax = new TableAdapterField(Parceiros.FieldsName.Fax, StringMaxLength: 60);
        /// <summary>
        /// m_Indicador takes its column name from FieldsName.IndicadorNatureza, so the column is
        /// IndicadorNatureza even though the field is shorter.
        /// </summary>
        private readonly TableAdapterField m_Indicador = new TableAdapterField(Parceiros.FieldsName.IndicadorNatureza, StringMaxLength: 6);
        private readonly TableAdapterField m_ProdutorRural = new TableAdapterField(Parceiros.FieldsName.ProdutorRural, StringMaxLength: 2);
        private readonly TableAdapterField m_Participante = new TableAdapterField(Parceiros.FieldsName.Participante, StringMaxLength: 60);
        private readonly TableAdapterField m_NomePais = new TableAdapterField(Parceiros.FieldsName.NomePais, StringMaxLength: 100);

        /// <summary>
        /// Every entry's string equals its identifier. A column rename is made by editing the
        /// string, and the fields above pick it up through these names.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";


            public static readonly string CardType = "CardType";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string IE = "IE";
            public static readonly string Suframa = "Suframa";
            public static readonly string Pais = "Pais";
            public static readonly string UF = "UF";
            public static readonly string Municipio = "Municipio";
            public static readonly string Bairro = "Bairro";
            public static readonly string CEP = "CEP";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string Compl = "Compl";
            public static readonly string CodIBGE = "CodIBGE";
            public static readonly string CodGIA = "CodGIA";
            public static readonly string Phone = "Phone";
            public static readonly string Fax = "Fax";
            public static readonly string IndicadorNatureza = "IndicadorNatureza";
            public static readonly string ProdutorRural = "ProdutorRural";
            public static readonly string Participante = "Participante";
            public static readonly string NomePais = "NomePais";
        }

        public Parceiros() : base("Parceiros")
        {
        }
    }
}
