/*
 * Maps one row of the DesSantanaSpRegistroTomador table through the Obberel.DI.TableAdapter base.
 * Each column is a TableAdapterField built from a FieldsName entry (the column name) and the
 * matching FieldsDescription entry (a display label). Each public property reads its field with a
 * typed getter and writes it through Value. Rows are tied to a parent DesSantanaRegistroTomadorNf
 * by NotaId: the parent copies its Id into that property before saving its lines, and uses it
 * again to load them back.
 */
using System;
using System.Text;

namespace GaldeZa.DI.DES.DES_Santana_SP.Dominio.Tomador
{
    /// <summary>
    /// Holds no values of its own: every property delegates to a readonly TableAdapterField, so
    /// those field objects are the row's only storage.
    /// </summary>
    public class DesSantanaRegistroTomador : Obberel.DI.TableAdapter

    {

        #region ATRIBUTOS


        /// <summary>
        /// The parameterless constructor passes TableName to the base constructor; the copy
        /// constructor does not.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesSantanaSpRegistroTomador";
        }
        /// <summary>
        /// Column names used by the field definitions below.
        /// DesSantanaRegistroTomadorNf.PreencherLinhas also passes FieldsName.NotaId to its lookup,
        /// so renaming an entry changes both the column mapping and that query.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string CnpjECpf = "CnpjECpf";
            public static readonly string Referencia = "Referencia";
            public static readonly string NomeTomador = "NomeTomador";
            public static readonly string InscricaoMunicipal = "InscricaoMunicipal";
            public static readonly string InscricaoEstadualOuRg = "InscricaoEstadualOuRg";
            public static readonly string Endereco = "Endereco";
            public static readonly string Municipio = "Municipio";
            public static readonly string Uf = "Uf";
            public static readonly string Cep = "Cep";
            public static readonly string Email = "Email";
            public static readonly string EnderecoDeCobranca = "EnderecoDeCobranca";
            public static readonly string CardCodePrestador = "CardCodePrestador";
            /// <summary>
            /// The NotaId entry holds the column name EscrituracaoId, so the NotaId property is
            /// stored in a column called EscrituracaoId, not NotaId.
            /// </summary>
            public static readonly string NotaId = "EscrituracaoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }
        /// <summary>
        /// Labels for each column, passed as the second argument of each TableAdapterField; they
        /// are never used as column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string CnpjECpf = "CnpjECpf";
            public static readonly string Referencia = "Referência NF";
            public static readonly string NomeTomador = "Nome Tomador";
            public static readonly string InscricaoMunicipal = "Inscricao Municipal";
            public static readonly string InscricaoEstadualOuRg = "Inscricao Estadual Ou Rg";
            public static readonly string Endereco = "Endereço";
            public static readonly string Municipio = "Municipio";
            public static readonly string Uf = "Uf";
            public static readonly string Cep = "Cep";
            public static readonly string Email = "Email";
            public static readonly string EnderecoDeCobranca = "Endereco De Cobranca";
            public static readonly string CardCodePrestador = "Codigo do Prestador de Serviço";
            /// <summary>
            /// Used as the label of the _NotaId field, matching the EscrituracaoId column name that
            /// field is stored under.
            /// </summary>
            public static readonly string EscrituracaoId = "Escrituracao Id";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
        }

        /// <summary>
        /// Id is the only field built with the seven-argument constructor (Int32, 11, 0 and two
        /// true flags). The other fields pass a name, a label, and either a length of 255 for text
        /// or a DbType on its own.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _ID =
            new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Every text column in this class uses the three-argument overload with 255, and its
        /// property reads it through GetString.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _TipoRegistro =
            new Obberel.DI.TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 255);

        private readonly Obberel.DI.TableAdapterField _CnpjECpf =
            new Obberel.DI.TableAdapterField(FieldsName.CnpjECpf, FieldsDescription.CnpjECpf, 255);

        private readonly Obberel.DI.TableAdapterField _Referencia =
            new Obberel.DI.TableAdapterField(FieldsName.Referencia, FieldsDescription.Referencia, 255);

        private readonly Obberel.DI.TableAdapterField _NomeTomador =
            new Obberel.DI.TableAdapterField(FieldsName.NomeTomador, FieldsDescription.NomeTomador, 255);

        private readonly Obberel.DI.TableAdapterField _InscricaoMunicipal =
            new Obberel.DI.TableAdapterField(FieldsName.InscricaoMunicipal, FieldsDescription.InscricaoMunicipal, 255);

        private readonly Obberel.DI.TableAdapterField _InscricaoEstadualOuRg =
            new Obberel.DI.TableAdapterField(FieldsName.InscricaoEstadualOuRg, FieldsDescription.InscricaoEstadualOuRg, 255);

        private readonly Obberel.DI.TableAdapterField _Endereco =
            new Obberel.DI.TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 255);

        private readonly Obberel.DI.TableAdapterField _Municipio =
            new Obberel.DI.TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 255);
        private readonly Obberel.DI.TableAdapterField _Uf =
            new Obberel.DI.TableAdapterField(FieldsName.Uf, FieldsDescription.Uf, 255);
        private readonly Obberel.DI.TableAdapterField _Cep =
            new Obberel.DI.TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 255);
        private readonly Obberel.DI.TableAdapterField _Email =
            new Obberel.DI.TableAdapterField(FieldsName.Email, FieldsDescription.Email, 255);
        private readonly Obberel.DI.TableAdapterField _EnderecoDeCobranca =
            new Obberel.DI.TableAdapterField(FieldsName.EnderecoDeCobranca, FieldsDescription.EnderecoDeCobranca, 255);
        /// <summary>
        /// The field is named _CardCodeTomador but is bound to the CardCodePrestador column and
        /// exposed as the CardCodePrestador property. Keep all three in step when renaming any of
        /// them.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _CardCodeTomador =
            new Obberel.DI.TableAdapterField(FieldsName.CardCodePrestador, FieldsDescription.CardCodePrestador, 255);
        /// <summary>
        /// NotaId, DocEntry and ObjType are Int32 fields declared without a length argument. NotaId
        /// is the link to the parent DesSantanaRegistroTomadorNf row.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _NotaId =
            new Obberel.DI.TableAdapterField(FieldsName.NotaId, FieldsDescription.EscrituracaoId, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _DocEntry =
            new Obberel.DI.TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _ObjType =
            new Obberel.DI.TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);

        #endregion

        /// <summary>
        /// Binds the adapter to Definition.TableName; the false argument is passed to the base
        /// unchanged.
        /// </summary>
        public DesSantanaRegistroTomador() : base(Definition.TableName, false)


        {

        }


        /// <summary>
        /// Starts from the base's parameterless constructor, then takes the values of the given
        /// instance through CopyBy. No table name is passed on this path.
        /// </summary>
        public DesSantanaRegistroTomador(DesSantanaRegistroTomador ParceiroDeNogocio) : base()
        {
            this.CopyBy(ParceiroDeNogocio);
        }

        #region GETTERS_SETTERS

        /// <summary>
        /// An Int32 column read through GetInt32; NotaId, DocEntry and ObjType follow the same
        /// pattern.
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

        public string CnpjECpf
        {
            get { return _CnpjECpf.GetString(); }
            set { _CnpjECpf.Value = value; }
        }

        public string Referencia
        {
            get { return _Referencia.GetString(); }
            set { _Referencia.Value = value; }
        }

        public string NomeTomador
        {
            get { return _NomeTomador.GetString(); }
            set { _NomeTomador.Value = value; }
        }

        public string InscricaoMunicipal
        {
            get { return _InscricaoMunicipal.GetString(); }
            set { _InscricaoMunicipal.Value = value; }
        }

        public string InscricaoEstadualOuRg
        {
            get { return _InscricaoEstadualOuRg.GetString(); }
            set { _InscricaoEstadualOuRg.Value = value; }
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
        public string EnderecoDeCobranca
        {
            get { return _EnderecoDeCobranca.GetString(); }
            set { _EnderecoDeCobranca.Value = value; }
        }
        /// <summary>
        /// Reads and writes _CardCodeTomador, the field bound to the CardCodePrestador column.
        /// </summary>
        public string CardCodePrestador
        {
            get { return _CardCodeTomador.GetString(); }
            set { _CardCodeTomador.Value = value; }
        }
        /// <summary>
        /// DesSantanaRegistroTomadorNf assigns this in its after-add and after-update handler. A
        /// value set here before the parent is saved is therefore replaced with the parent's Id,
        /// for example 42 if the parent's Id is 42.
        /// </summary>
        public int NotaId
        {
            get { return _NotaId.GetInt32(); }
            set { _NotaId.Value = value; }
        }
        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }
        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }

        #endregion
    }
}
