/*
 * Declares the table name, column names, display labels and typed properties of a municipality
 * service row. The row holds the municipality, UF, IBGE code, Padrao, three boolean requirement
 * flags, IdFiscal and IsInvent. Each property reads and writes its own TableAdapterField through
 * the matching typed getter, and IdFiscalEnum exposes IdFiscal through IdFiscalPrestadorEnum.
 */
using Obberel.DI;
using System.Text;
using TaxOne.Tipos;

namespace GaldeZa.DI.Nfse.NFST
{
    public partial class MunicipioServico : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "MunicipioServico";
        }

        /// <summary>
        /// Column names are kept apart from the labels in FieldsDescription, and the two can
        /// differ, as with CodigoIbge and Código do Ibge.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";

            public static readonly string Municipio = "Municipio";

            public static readonly string UF = "UF";

            public static readonly string CodigoIbge = "CodigoIbge";

            public static readonly string Padrao = "Padrao";

            public static readonly string ExigeCertificado = "ExigeCertificado";

            public static readonly string ExigeLogin = "ExigeLogin";

            public static readonly string ExigeSenha = "ExigeSenha";

            public static readonly string IdFiscal = "IdFiscal";

            public static readonly string IsInvent = "IsInvent";
        }

        /// <summary>
        /// Labels do not always repeat the column meaning: ExigeLogin is labelled only Login and
        /// ExigeSenha only Senha, while ExigeCertificado reads Certificado Obrigatório.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";

            public static readonly string Municipio = "Município";

            public static readonly string UF = "UF";

            public static readonly string CodigoIbge = "Código do Ibge";

            public static readonly string Padrao = "Padrão";

            public static readonly string ExigeCertificado = "Certificado Obrigatório";

            public static readonly string ExigeLogin = "Login";

            public static readonly string ExigeSenha = "Senha";

            public static readonly string IdFiscal = "Id Fiscal";

            public static readonly string IsInvent = "Por Invent";
        }

        /// <summary>
        /// Id is read as Int32 here, whereas Bloco, BlocoNfse and BlocoAidf use Int64 ids.
        /// </summary>
        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public string Municipio
        {
            get
            {
                return m_Municipio.GetString();
            }
            set
            {
                m_Municipio.Value = value;
            }
        }

        public string UF
        {
            get
            {
                return m_UF.GetString();
            }
            set
            {
                m_UF.Value = value;
            }
        }

        /// <summary>
        /// CodigoIbge is an Int32, so any leading zeros in a code are not kept.
        /// </summary>
        public int CodigoIbge
        {
            get
            {
                return m_CodigoIbge.GetInt32();
            }
            set
            {
                m_CodigoIbge.Value = value;
            }
        }

        public string Padrao
        {
            get
            {
                return m_Padrao.GetString();
            }
            set
            {
                m_Padrao.Value = value;
            }
        }

        /// <summary>
        /// ExigeCertificado, ExigeLogin and ExigeSenha are independent flags read with GetBool;
        /// setting one does not change the others.
        /// </summary>
        public bool ExigeCertificado
        {
            get
            {
                return m_ExigeCertificado.GetBool();
            }
            set
            {
                m_ExigeCertificado.Value = value;
            }
        }

        public bool ExigeLogin
        {
            get
            {
                return m_ExigeLogin.GetBool();
            }
            set
            {
                m_ExigeLogin.Value = value;
            }
        }

        public bool ExigeSenha
        {
            get
            {
                return m_ExigeSenha.GetBool();
            }
            set
            {
                m_ExigeSenha.Value = value;
            }
        }

        /// <summary>
        /// Stores the number of an IdFiscalPrestadorEnum member; IdFiscalEnum reads and sets it by
        /// member name.
        /// </summary>
        public int IdFiscal
        {
            get
            {
                return m_IdFiscal.GetInt32();
            }
            set
            {
                m_IdFiscal.Value = value;
            }
        }

        /// <summary>
        /// Casts without checking, so an IdFiscal value with no named member yields an unnamed
        /// IdFiscalPrestadorEnum value. The setter stores the member's number through
        /// To&lt;int&gt;.
        /// </summary>
        public IdFiscalPrestadorEnum IdFiscalEnum
        {
            get => (IdFiscalPrestadorEnum)IdFiscal;
            set => IdFiscal = value.To<int>();
        }

        public bool IsInvent
        {
            get
            {
                return m_IsInvent.GetBool();
            }
            set
            {
                m_IsInvent.Value = value;
            }
        }
    }
  
}
