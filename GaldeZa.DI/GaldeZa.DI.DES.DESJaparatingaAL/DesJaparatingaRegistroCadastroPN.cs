/*
 * Maps one row of the DesJaparatingaRegistroCadastroPN table to typed C# properties. Each private
 * TableAdapterField pairs a column name from FieldsName with a label from FieldsDescription and
 * either a DbType or a size. Each public property reads its field through GetString or GetInt32
 * and writes to it through Value. The parameterless constructor binds the base TableAdapter to
 * Definition.TableName, while the other constructor fills the object from a
 * DesSantanaRegistroTomador through the base CopyBy. Nothing here reads or writes storage
 * directly; that is left to the TableAdapter base.
 */
using Obberel.DI;
using System.Data;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio.Tomador;

namespace GaldeZa.DI.DES.DESJaparatingaAL
{
    /// <summary>
    /// Each of the 28 public properties is backed by exactly one private field below. A column name
    /// can differ from its property name: NotaId is stored as EscrituracaoId, NumeroTelefone as
    /// Fone, and Cpf and Cnpj in upper case. Check FieldsName before querying this table by column.
    /// </summary>
    public class DesJaparatingaRegistroCadastroPN : TableAdapter
    {

        /// <summary>
        /// Passes Definition.TableName to the base so the adapter is tied to its table. This class
        /// sets no field values here.
        /// </summary>
        public DesJaparatingaRegistroCadastroPN()
            : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Builds the record from a DesSantanaRegistroTomador, a type from the DES_Santana_SP
        /// domain namespace rather than this class. Because it calls the base parameterless
        /// constructor, it does not pass Definition.TableName itself and leaves the copied state to
        /// CopyBy.
        /// </summary>
        public DesJaparatingaRegistroCadastroPN(DesSantanaRegistroTomador ParceiroDeNogocio)
        {
            // C# runs the field initializers before this body, so all the fields declared below
            // already exist when CopyBy copies values in.
            base.CopyBy(ParceiroDeNogocio);
        }





        /// <summary>
        /// Id is the only field built with the long argument list: Int32, 11, 0, two true flags and
        /// a null. All other fields use the short forms.
        /// </summary>
        private readonly TableAdapterField _ID = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true, null);
        /// <summary>
        /// A field built with just a name, a label and a number is read back with GetString, so the
        /// number is the size of that text column. For example, 255 here and 10 for NumeroEndereco.
        /// </summary>
        private readonly TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 255);
        private readonly TableAdapterField _Cpf = new TableAdapterField(FieldsName.Cpf, FieldsDescription.Cpf, 200);
        private readonly TableAdapterField _Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 200);
        private readonly TableAdapterField _RazaoSocialPN = new TableAdapterField(FieldsName.RazaoSocialPN, FieldsDescription.RazaoSocialPN, 255);
        private readonly TableAdapterField _NomeFantasiaPN = new TableAdapterField(FieldsName.NomeFantasiaPN, FieldsDescription.NomeFantasiaPN, 255);
        /// <summary>
        /// A field given DbType.Int32 instead of a size is read with GetInt32. This means
        /// PrestadorServico, NotaId, DocEntry, Sexo, TipoTelefone and TipoEndereco hold integers,
        /// not text.
        /// </summary>
        private readonly TableAdapterField _PretadorServico = new TableAdapterField(FieldsName.PrestadorServico, FieldsDescription.PrestadorServico, DbType.Int32);
        private readonly TableAdapterField _InscricaoEstadual = new TableAdapterField(FieldsName.InscricaoEstadual, FieldsDescription.InscricaoEstadual, 255);
        private readonly TableAdapterField _Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 255);
        private readonly TableAdapterField _Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 255);
        private readonly TableAdapterField _Uf = new TableAdapterField(FieldsName.Uf, FieldsDescription.Uf, 255);
        private readonly TableAdapterField _Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 255);
        private readonly TableAdapterField _Email = new TableAdapterField(FieldsName.Email, FieldsDescription.Email, 255);
        /// <summary>
        /// The property is NotaId, but FieldsName.NotaId holds the column name EscrituracaoId, and
        /// the label comes from FieldsDescription.EscrituracaoId. Editing either entry changes the
        /// stored column or its label, not the property.
        /// </summary>
        private readonly TableAdapterField _NotaId = new TableAdapterField(FieldsName.NotaId, FieldsDescription.EscrituracaoId, DbType.Int32);
        private readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField _Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 200);
        private readonly TableAdapterField _NumeroEndereco = new TableAdapterField(FieldsName.NumeroEndereco, FieldsDescription.NumeroEndereco, 10);
        private readonly TableAdapterField _Sexo = new TableAdapterField(FieldsName.Sexo, FieldsDescription.Sexo, DbType.Int32);
        private readonly TableAdapterField _TipoTelefone = new TableAdapterField(FieldsName.TipoTelefone, FieldsDescription.TipoTelefone, DbType.Int32);
        private TableAdapterField _Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 200);
        private readonly TableAdapterField _NumeroTelefone = new TableAdapterField(FieldsName.NumeroTelefone, null, 200);
        /// <summary>
        /// The phone is held in four parts: CodigoDDD with size 3, the number itself in column
        /// Fone, RamalTelefone with size 10, and TipoTelefone as an integer.
        /// </summary>
        private readonly TableAdapterField _CodigoDDD = new TableAdapterField(FieldsName.CodigoDDD, FieldsDescription.CodigoDDD, 3);
        private readonly TableAdapterField _RamalTelefone = new TableAdapterField(FieldsName.RamalTelefone, FieldsDescription.RamalTelefone, 10);
        private readonly TableAdapterField _TipoEndereco = new TableAdapterField(FieldsName.TipoEndereco, FieldsDescription.TipoEndereco, DbType.Int32);
        private readonly TableAdapterField _Distrito = new TableAdapterField(FieldsName.Distrito, FieldsDescription.Distrito, 120);
        /// <summary>
        /// CodigoTipoLogradouro, Logradouro and NumeroLogradouro each take a trailing null after
        /// their size, unlike the other text fields. They have their own columns, separate from
        /// Endereco and NumeroEndereco.
        /// </summary>
        private readonly TableAdapterField _CodigoTipoLogradouro = new TableAdapterField(FieldsName.CodigoTipoLogradouro, FieldsDescription.CodigoTipoLogradouro, 20, null);
        private readonly TableAdapterField _Logradouro = new TableAdapterField(FieldsName.Logradouro, FieldsDescription.Logradouro, 120, null);
        private readonly TableAdapterField _NumeroLogradouro = new TableAdapterField(FieldsName.NumeroLogradouro, FieldsDescription.NumeroLogradouro, 20, null);
     

        /// <summary>
        /// Properties keep no state of their own. Each getter converts the field's current value
        /// with GetInt32 or GetString, and each setter stores the value as given, so a set followed
        /// by a get goes through the same TableAdapterField.
        /// </summary>
        public int ID
		{
			get { return _ID.GetInt32(); }
			set { _ID.Value = value; }
		}
		
		public string TipoRegistro
		{
			get { return _TipoRegistro.GetString(); }
			set { _TipoRegistro.Value = value; }
		}
		
		public string Cpf
		{
			get { return _Cpf.GetString(); }
			set { _Cpf.Value = value; }
		}
		
		/// <summary>
		/// Cpf and Cnpj are separate columns (CPF and CNPJ, size 200 each). Nothing in this class
		/// requires either one to be set, or prevents both from being set.
		/// </summary>
		public string Cnpj
		{
			get { return _Cnpj.GetString(); }
			set { _Cnpj.Value = value; }
		}
		
		public string RazaoSocialPN
		{
			get { return _RazaoSocialPN.GetString(); }
			set { _RazaoSocialPN.Value = value; }
		}
		
		public string NomeFantasiaPN
		{
			get { return _NomeFantasiaPN.GetString(); }
			set { _NomeFantasiaPN.Value = value; }
		}
		
		/// <summary>
		/// Backed by _PretadorServico, whose column is FieldsName.PrestadorServico and which holds
		/// an integer.
		/// </summary>
		public int PrestadorServico
		{
			get { return _PretadorServico.GetInt32(); }
			set { _PretadorServico.Value = value; }
		}
		
		public string InscricaoEstadual
		{
			get { return _InscricaoEstadual.GetString(); }
			set { _InscricaoEstadual.Value = value; }
		}
		
		public string Endereco
		{
			get { return _Endereco.GetString(); }
			set { _Endereco.Value = value; }
		}
		
		public string Municipio
		{
			get { return _Municipio.GetString(); }
			set { _Municipio.Value = value; }
		}
		
		public string Uf
		{
			get { return _Uf.GetString(); }
			set { _Uf.Value = value; }
		}
		
		public string Cep
		{
			get { return _Cep.GetString(); }
			set { _Cep.Value = value; }
		}
		
		public string Email
		{
			get { return _Email.GetString(); }
			set { _Email.Value = value; }
		}
		
		public int NotaId
		{
			get { return _NotaId.GetInt32(); }
			set { _NotaId.Value = value; }
		}

		/// <summary>
		/// DocEntry is an integer column labelled Nº Documento.
		/// </summary>
		public int DocEntry
		{
			get { return _DocEntry.GetInt32(); }
			set { _DocEntry.Value = value; }
		}
		
		public string Bairro
		{
			get { return _Bairro.GetString(); }
			set { _Bairro.Value = value; }
		}
		
		public string NumeroEndereco
		{
			get { return _NumeroEndereco.GetString(); }
			set { _NumeroEndereco.Value = value; }
		}
		
		public string Complemento
		{
			get { return _Complemento.GetString(); }
			set { _Complemento.Value = value; }
		}
		
		
		public string CodigoDDD
		{
			get { return _CodigoDDD.GetString(); }
			set { _CodigoDDD.Value = value; }
		}
		
		public string RamalTelefone
		{
			get { return _RamalTelefone.GetString(); }
			set { _RamalTelefone.Value = value; }
		}
		
		public string NumeroTelefone
		{
			get { return _NumeroTelefone.GetString(); }
			set { _NumeroTelefone.Value = value; }
		}
		
		/// <summary>
		/// Sexo, TipoTelefone and TipoEndereco are integer codes. This class does not check their
		/// values, so any int is stored as given.
		/// </summary>
		public int Sexo
		{
			get { return _Sexo.GetInt32(); }
			set { _Sexo.Value = value; }
		}
	
		public int TipoTelefone
		{
			get { return _TipoTelefone.GetInt32(); }
			set { _TipoTelefone.Value = value; }
		}
		public int TipoEndereco
		{
			get { return _TipoEndereco.GetInt32(); }
			set { _TipoEndereco.Value = value; }
		}
		
		public string Distrito
		{
			get { return _Distrito.GetString(); }
			set { _Distrito.Value = value; }
		}
		
		/// <summary>
		/// CodigoTipoLogradouro is text with size 20, not an integer like the other type codes in
		/// this class.
		/// </summary>
		public string CodigoTipoLogradouro
		{
			get { return _CodigoTipoLogradouro.GetString(); }
			set { _CodigoTipoLogradouro.Value = value; }
		}
		
		public string NumeroLogradouro
		{
			get { return _NumeroLogradouro.GetString(); }
			set { _NumeroLogradouro.Value = value; }
		}
		
		public string Logradouro
		{
			get { return _Logradouro.GetString(); }
			set { _Logradouro.Value = value; }
		}


		/// <summary>
		/// Holds the table name that the parameterless constructor passes to the base. Changing it
		/// points every instance built that way at another table.
		/// </summary>
		public struct Definition
        {
            public static readonly string TableName = "DesJaparatingaRegistroCadastroPN";
        }

        /// <summary>
        /// Holds the column names used to build each field. The string value, not the member name,
        /// is what the table uses: for example, Cpf names CPF, NumeroTelefone names Fone, and
        /// NotaId names EscrituracaoId.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string Cpf = "CPF";
            public static readonly string Cnpj = "CNPJ";
            public static readonly string RazaoSocialPN = "RazaoSocialPN";
            public static readonly string NomeFantasiaPN = "NomeFantasiaPN";
            public static readonly string PrestadorServico = "PrestadorServico";
            public static readonly string InscricaoEstadual = "InscricaoEstadual";
            public static readonly string Endereco = "Endereco";
            public static readonly string Municipio = "Municipio";
            public static readonly string Uf = "Uf";
            public static readonly string Cep = "Cep";
            public static readonly string Email = "Email";
            public static readonly string NotaId = "EscrituracaoId";
            public static readonly string DocEntry = "DocEntry"; 
            public static readonly string Bairro = "Bairro";
            public static readonly string NumeroEndereco = "NumeroEndereco";
            public static readonly string Complemento = "Complemento";
			public static readonly string Sexo = "Sexo";
            public static readonly string TipoTelefone = "TipoTelefone";
            public static readonly string NumeroTelefone = "Fone";
            public static readonly string CodigoDDD = "CodigoDDD";
            public static readonly string RamalTelefone = "RamalTelefone";
            public static readonly string TipoEndereco = "TipoEndereco";
            public static readonly string Distrito = "Distrito";
            public static readonly string CodigoTipoLogradouro = "CodigoTipoLogradouro";
            public static readonly string Logradouro = "Logradouro";
            public static readonly string NumeroLogradouro = "NumeroLogradouro";
        }

        /// <summary>
        /// Holds human-readable Portuguese labels, each passed as the second argument when a field
        /// is built. They have no effect on column names, which come only from FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string Cpf = "CPF";
            public static readonly string Cnpj = "CNPJ";
            public static readonly string RazaoSocialPN = "Razão Social";
            public static readonly string NomeFantasiaPN = "Nome Fantasia";
            public static readonly string PrestadorServico = "Prestador Serviço";
            public static readonly string InscricaoEstadual = "Inscrição Estadual";
            public static readonly string Endereco = "Endereço";
            public static readonly string Municipio = "Municipio";
            public static readonly string Uf = "Uf";
            public static readonly string Cep = "Cep";
            public static readonly string Email = "Email";
            public static readonly string EscrituracaoId = "Escrituracao Id";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string Bairro = "Bairro";
            public static readonly string NumeroEndereco = "Número Endereço";
            public static readonly string Complemento = "Complemento";
			public static readonly string Sexo = "Sexo";
            public static readonly string TipoTelefone = "Tipo Telefone";
            public static readonly string NumeroTelefone = "Fone";
            public static readonly string CodigoDDD = "Código DDD";
            public static readonly string RamalTelefone = "Ramal Telefone";
            public static readonly string TipoEndereco = "Tipo Endereço";
            public static readonly string Distrito = "Distrito";
            public static readonly string CodigoTipoLogradouro = "Código tipo Logradouro";
            public static readonly string Logradouro = "Logradouro";
            public static readonly string NumeroLogradouro = "Numero Logradouro";
        }

    }
}
