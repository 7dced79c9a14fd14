/*
 * Maps the MunicipioEntidade table, where each row pairs an entity with a municipality and the
 * settings kept for it: UF, IBGE code, Padrao, the prestador identification mode, the Login and
 * Certificado flags, Usuario and Senha, IM and IsInvent. Each column is a private
 * TableAdapterField built from a FieldsName entry and its FieldsDescription label. Each public
 * property reads through that field's typed getter and writes straight to its Value. Both
 * constructors run the parameterless one, so ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao is
 * called for every new instance, copies included.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Documents;
using System.Data;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.LogTables;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Nfse.NFST
{
    public class MunicipioEntidade : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "MunicipioEntidade";
        }

        /// <summary>
        /// Column names come from nameof, so each one equals its property's name; for example,
        /// FieldsName.UF is "UF". Renaming a property therefore renames its column too.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string Municipio = nameof(Municipio);
            public static readonly string UF = nameof(UF);
            public static readonly string CodigoIbge = nameof(CodigoIbge);
            public static readonly string Padrao = nameof(Padrao);
            public static readonly string IdFiscal = nameof(IdFiscal);
            public static readonly string Login = nameof(Login);
            public static readonly string Usuario = nameof(Usuario);
            public static readonly string Senha = nameof(Senha);
            public static readonly string Certificado = nameof(Certificado);
            public static readonly string Im = nameof(Im);
            public static readonly string IsInvent = nameof(IsInvent);
        }

        /// <summary>
        /// These are the labels passed as the second TableAdapterField argument. Unlike FieldsName
        /// they are free text, so EntidadeId is labelled "Entidade" and IdFiscal "Id Prestador".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Municipio = "Município";
            public static readonly string UF = "UF";
            public static readonly string CodigoIbge = "IBGE";
            public static readonly string Padrao = "Padrão";
            public static readonly string IdFiscal = "Id Prestador";
            public static readonly string Login = "Login";
            public static readonly string Usuario = "Usuário";
            public static readonly string Senha = "Senha";
            public static readonly string Certificado = "Certificado";
            public static readonly string Im = "IM";
            public static readonly string IsInvent = "Por Invent";
        }

        /// <summary>
        /// Id is the only field built with the extra arguments (11, 0, true, true). The others pass
        /// either a DbType alone or a string length, such as 200 for Municipio and Padrao, 100 for
        /// Usuario and Senha, and 20 for Im.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 200);
        private readonly TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 10);
        private readonly TableAdapterField m_CodigoIbge = new TableAdapterField(FieldsName.CodigoIbge, FieldsDescription.CodigoIbge, System.Data.DbType.Int32);
        private readonly TableAdapterField m_Padrao = new TableAdapterField(FieldsName.Padrao, FieldsDescription.Padrao, 200);
        private readonly TableAdapterField m_IdFiscal = new TableAdapterField(FieldsName.IdFiscal, FieldsDescription.IdFiscal, System.Data.DbType.Int32);
        private readonly TableAdapterField m_Login = new TableAdapterField(FieldsName.Login, FieldsDescription.Login, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, 100);
        private readonly TableAdapterField m_Senha = new TableAdapterField(FieldsName.Senha, FieldsDescription.Senha, 100);
        private readonly TableAdapterField m_Certificado = new TableAdapterField(FieldsName.Certificado, FieldsDescription.Certificado, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_Im = new TableAdapterField(FieldsName.Im, FieldsDescription.Im, 20);
        private readonly TableAdapterField m_IsInvent = new TableAdapterField(FieldsName.IsInvent, FieldsDescription.IsInvent, System.Data.DbType.Boolean);

        public MunicipioEntidade() : base(Definition.TableName, false)
        {
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// CopyBy runs only after this() has finished, so the copy starts as a fully constructed
        /// instance and then takes on the values of municipioEntidade.
        /// </summary>
        public MunicipioEntidade(MunicipioEntidade municipioEntidade) : this()
        {
            this.CopyBy(municipioEntidade);
        }

        #region Propriedades    

        /// <summary>
        /// Each getter matches its field's DbType: GetInt32 for the Int32 columns, GetString for
        /// the length-sized text columns and GetBool for the Boolean ones.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }

        /// <summary>
        /// Codigo da Entidade.
        /// </summary>
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }

        /// <summary>
        /// Municipio
        /// </summary>
        public string Municipio { get => m_Municipio.GetString(); set => m_Municipio.Value = value; }

        /// <summary>
        /// UF do Municipio.
        /// </summary>
        public string UF { get => m_UF.GetString(); set => m_UF.Value = value; }

        /// <summary>
        /// Codigo IBGE do Municipio.
        /// </summary>
        public int CodigoIbge { get => m_CodigoIbge.GetInt32(); set => m_CodigoIbge.Value = value; }

        public string Padrao { get => m_Padrao.GetString(); set => m_Padrao.Value = value; }

        /// <summary>
        /// IdFiscal holds the raw integer of an IdFiscalPrestadorEnum. InfPrestadorEnum below is a
        /// typed view of the same m_IdFiscal field, not a separate column.
        /// </summary>
        public int IdFiscal { get => m_IdFiscal.GetInt32(); set => m_IdFiscal.Value = value; }

        public bool Login { get => m_Login.GetBool(); set => m_Login.Value = value; }

        /// <summary>
        /// Reading casts the stored integer straight to the enum, so an integer that matches no
        /// member comes back as an undefined enum value instead of failing. Writing converts with
        /// To&lt;int&gt;() and goes through IdFiscal, so setting CnpjIm stores CnpjIm's numeric
        /// value in m_IdFiscal, and both properties always read the same field.
        /// </summary>
        public IdFiscalPrestadorEnum InfPrestadorEnum { get => (IdFiscalPrestadorEnum)this.IdFiscal; set => IdFiscal = value.To<int>(); }

        public string Usuario { get => m_Usuario.GetString(); set => m_Usuario.Value = value; }

        public string Senha { get => m_Senha.GetString(); set => m_Senha.Value = value; }

        /// <summary>
        /// Certificado and Login are separate Boolean columns; nothing in this class ties either of
        /// them to Usuario, Senha or InfPrestadorEnum.
        /// </summary>
        public bool Certificado { get => m_Certificado.GetBool(); set => m_Certificado.Value = value; }

        public string Im { get => m_Im.GetString(); set => m_Im.Value = value; }

        /// <summary>
        /// IsInvent is the last Boolean column, labelled "Por Invent", and like the others it reads
        /// through GetBool.
        /// </summary>
        public bool IsInvent { get => m_IsInvent.GetBool(); set => m_IsInvent.Value = value; }

        #endregion

    }
}
