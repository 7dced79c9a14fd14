/*
 * Maps one DesSantana provider record onto the table named by Definition.TableName. Each public
 * property reads and writes a TableAdapterField: strings through GetString, integers through
 * GetInt32, and setters assign the field's Value. So the field objects, not the properties, hold
 * the data. FieldsName supplies each column name and FieldsDescription each label, as the first
 * two constructor arguments of every field. The parameterless constructor binds to the table, and
 * the copying constructor fills the instance through CopyBy.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.DES.DES_Santana_SP.Dominio.Prestador
{
    public class DesSantanaRegistroPrestador : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the seven-argument form: DbType.Int32, then 11, 0 and
        /// two true flags.
        /// </summary>
        private readonly TableAdapterField _ID = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Every text field passes 255 after its name and description.
        /// </summary>
        private readonly TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 255);
        private readonly TableAdapterField _CnpjECpf = new TableAdapterField(FieldsName.CnpjECpf, FieldsDescription.CnpjECpf, 255);
        private readonly TableAdapterField _Referencia = new TableAdapterField(FieldsName.Referencia, FieldsDescription.Referencia, 255);
        private readonly TableAdapterField _NomeTomador = new TableAdapterField(FieldsName.NomeTomador, FieldsDescription.NomeTomador, 255);
        private readonly TableAdapterField _InscricaoMunicipal = new TableAdapterField(FieldsName.InscricaoMunicipal, FieldsDescription.InscricaoMunicipal, 255);
        private readonly TableAdapterField _InscricaoEstadualOuRg = new TableAdapterField(FieldsName.InscricaoEstadualOuRg, FieldsDescription.InscricaoEstadualOuRg, 255);
        private readonly TableAdapterField _Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 255);
        private readonly TableAdapterField _Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 255);
        private readonly TableAdapterField _Uf = new TableAdapterField(FieldsName.Uf, FieldsDescription.Uf, 255);
        private readonly TableAdapterField _Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 255);
        private readonly TableAdapterField _Email = new TableAdapterField(FieldsName.Email, FieldsDescription.Email, 255);
        private readonly TableAdapterField _EnderecoDeCobranca = new TableAdapterField(FieldsName.EnderecoDeCobranca, FieldsDescription.EnderecoDeCobranca, 255);
        /// <summary>
        /// The field name says Tomador, but it uses the CardCodePrestador column and label and
        /// backs the CardCodePrestador property.
        /// </summary>
        private readonly TableAdapterField _CardCodeTomador = new TableAdapterField(FieldsName.CardCodePrestador, FieldsDescription.CardCodePrestador, 255);

        /// <summary>
        /// The three integer fields pass only DbType.Int32 after name and description, with no
        /// size.
        /// </summary>
        private readonly TableAdapterField _NotaId = new TableAdapterField(FieldsName.NotaId, FieldsDescription.NotaId, DbType.Int32);
        private readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// The table name and false go to the TableAdapter base constructor.
        /// </summary>
        public DesSantanaRegistroPrestador()
            : base(Definition.TableName, false) { }

        /// <summary>
        /// Calls the base's parameterless constructor, not the table-name one, then fills this
        /// instance from the given record with CopyBy.
        /// </summary>
        public DesSantanaRegistroPrestador(DesSantanaRegistroPrestador ParceiroDeNogocio)
        {
            CopyBy(ParceiroDeNogocio);
        }

        /// <summary>
        /// Setters assign the raw value to the field; getters convert it back on each read, so
        /// properties keep no separate copy.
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
        /// <summary>
        /// The property and column are named NomeTomador, even though the record is a provider
        /// record.
        /// </summary>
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
        public string CardCodePrestador
        {
            get { return _CardCodeTomador.GetString(); }
            set { _CardCodeTomador.Value = value; }
        }
        /// <summary>
        /// NotaId, DocEntry and ObjType are stored as 32-bit integers; FieldsDescription labels
        /// DocEntry as the document number and ObjType as the document type.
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

        /// <summary>
        /// The constructor passes TableName to the base as the table this record maps to.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesSantanaSpRegistroPrestador";
        }

        /// <summary>
        /// Column names match their property names except Id against the ID property; each is the
        /// first argument of its field.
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
            public static readonly string NotaId = "NotaId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Readable labels passed as each field's second argument; several differ from the column
        /// name, such as "Referência NF" for Referencia.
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
            public static readonly string NotaId = "Nota Id";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
        }
    }
}
