/*
 * Defines a row of the DesJundiaiTomadorResidentePaisComNota table as a TableAdapter subclass.
 * Each column is spelled out in four coordinated places: a column-name constant in FieldsName, a
 * label in FieldsDescription, a readonly TableAdapterField built from those two plus a type or
 * size, and a typed property over that field. Data moves only through the properties. A setter
 * stores the value in its field's Value, and the getter reads it back through the matching typed
 * accessor such as GetInt32, GetString, GetDecimal or GetDateTime. Adding, renaming or retyping a
 * column means changing all four places together.
 */
using System;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.DES.DesJundiai.Dominio.TomadorLayoutInterface
{
    /// <summary>
    /// An instance carries one set of column values in its TableAdapterField members. All behaviour
    /// beyond construction and property access comes from the inherited TableAdapter.
    /// </summary>
    public class DesJundiaiTomadorResidentePaisComNota : TableAdapter
    {
        // Table Properties
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor by the parameterless constructor, together with
            /// false.
            /// </summary>
            public static readonly string TableName = "DesJundiaiTomadorResidentePaisComNota";
        }


        // Table Fields
        public struct FieldsName
        {
            /// <summary>
            /// Each string here is the first argument of a TableAdapterField at the matching line
            /// below. The string, not the C# member name, is what reaches the field, so editing a
            /// value changes the column name the adapter receives, while renaming a member does
            /// not.
            /// </summary>
            public static readonly string Id = "ID";
            public static readonly string LayoutId = "LayoutId";
            public static readonly string Registro = "Registro";
            public static readonly string NumeroNotaFiscalInicial = "NumeroNotaFiscalInicial";
            public static readonly string SerieNotaFiscal = "SerieNotaFiscal";
            public static readonly string DataEmissaoNotaFiscal = "DataEmissaoNotaFiscal";
            public static readonly string TipoNotaFiscal = "TipoNotaFiscal";
            public static readonly string ValorNotaFiscal = "ValorNotaFiscal";
            /// <summary>
            /// The member is named for a provided service but its value is "ServicoEmpresa", so the
            /// column name and the C# name differ.
            /// </summary>
            public static readonly string ServiçoPrestado = "ServicoEmpresa";
            public static readonly string Prestador = "Prestador";
            public static readonly string PrestadorEstabelecidoNoMunicipio = "PrestadorEstabelcidoNoMunicipio";
            public static readonly string RazaoSocialPrestador = "RazaoSocialPrestador";
            public static readonly string InscricaoMunicipalPrestador = "InscricaoMunicipalPrestador";
            /// <summary>
            /// A separate column from InscricaoMunicipalPrestador above, with its own field and
            /// property. Writing one never changes the other.
            /// </summary>
            public static readonly string InscriMunicipal = "InscriMunicipal";
            public static readonly string CnpjOuCpfPrestador = "CnpjOuCpfPrestador";
            public static readonly string PrestadorIsentoInscricaoEstadual = "PrestadorIsentoInscricaoEstadual";
            public static readonly string InscricaoEstadualPrestador = "InscricaoEstadualPrestador";
            public static readonly string CepLogradouroPrestador = "CepLogradouroPrestador";
            public static readonly string TipoLogradouroPrestador = "TipoLogradouroPrestador";
            public static readonly string TituloLogradouroPrestador = "TituloLogradouroPrestador";
            public static readonly string LogradouroPrestador = "LogradouroPrestador";
            public static readonly string ComplementoLogradouroPrestador = "ComplementoLogradouroPrestador";
            public static readonly string NumeroLogradouroPrestador = "NumeroLogradouroPrestador";
            public static readonly string BairroLogradourodoPrestador = "BairroLogradourodoPrestador";
            public static readonly string EstadoLogradouroPrestador = "EstadoLogradouroPrestador";
            public static readonly string CidadeLogradouro = "CidadeLogradouro";
            public static readonly string LocalPrestacaoServico = "LocalPrestacaoServico";
            public static readonly string PrestadorOptante = "PrestadorOptante";
            public static readonly string AliquotaSimplesNacional = "AliquotaSimplesNacional";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            public static readonly string CardCodeTomador = "CardCodeTomador";
        }

        // Fields Description
        public struct FieldsDescription
        {
            /// <summary>
            /// The labels are the second TableAdapterField argument and mostly repeat the column
            /// names with spaces. They do not have to match the names, as Id shows: name "ID",
            /// label "ID", while LayoutId becomes "Layout Id".
            /// </summary>
            public static readonly string Id = "ID";
            public static readonly string LayoutId = "Layout Id";
            public static readonly string Registro = "Registro";
            public static readonly string NumeroNotaFiscalInicial = "Numero Nota Fiscal Inicial";
            public static readonly string SerieNotaFiscal = "Serie Nota Fiscal";
            public static readonly string DataEmissaoNotaFiscal = "Data Emissao Nota Fiscal";
            public static readonly string TipoNotaFiscal = "Tipo Nota Fiscal";
            public static readonly string ValorNotaFiscal = "Valor Nota Fiscal";
            /// <summary>
            /// The label follows the stored column name "ServicoEmpresa" rather than the member
            /// name ServiçoPrestado.
            /// </summary>
            public static readonly string ServiçoPrestado = "Servico Empresa";
            public static readonly string Prestador = "Prestador";
            public static readonly string PrestadorEstabelcidoNoMunicipio = "Prestador Estabelcido No Municipio";
            public static readonly string RazaoSocialPrestador = "Razao Social Prestador";
            public static readonly string InscricaoMunicipalPrestador = "Inscricao Municipal Prestador";
            public static readonly string InscriMunicipal = "Inscricao Municipal";
            public static readonly string CnpjOuCpfPrestador = "Cnpj ou Cpf Prestador";
            public static readonly string PrestadorIsentoInscricaoEstadual = "Prestador Isento Inscricao Estadual";
            public static readonly string InscricaoEstadualPrestador = "Inscricao Estadual Prestador";
            public static readonly string CepLogradouroPrestador = "Cep Logradouro Prestador";
            public static readonly string TipoLogradouroPrestador = "Tipo Logradouro Prestador";
            public static readonly string TituloLogradouroPrestador = "Titulo Logradouro Prestador";
            public static readonly string LogradouroPrestador = "Logradouro Prestador";
            public static readonly string ComplementoLogradouroPrestador = "Complemento Logradouro Prestador";
            public static readonly string NumeroLogradouroPrestador = "Numero Logradouro Prestador";
            public static readonly string BairroLogradourodoPrestador = "Bairro Logradouro do Prestador";
            public static readonly string EstadoLogradouroPrestador = "Estado Logradouro Prestador";
            public static readonly string CidadeLogradouro = "Cidade Logradouro";
            /// <summary>
            /// This label contains accented characters, unlike the other labels and every column
            /// name. Anything that compares or encodes labels must handle non-ASCII text.
            /// </summary>
            public static readonly string LocalPrestacaoServico = "Local Prestação Servico";
            public static readonly string PrestadorOptante = "Prestador Optante";
            public static readonly string AliquotaSimplesNacional = "Aliquota Simples Nacional";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            /// <summary>
            /// Last label; every FieldsName member has a counterpart here, although
            /// PrestadorEstabelecidoNoMunicipio's counterpart is spelled differently.
            /// </summary>
            public static readonly string CardCodeTomador = "CardCode Tomador";
        }

        // Table Field Definition
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Int32 fields use the overload taking only a DbType. The matching properties read them
        /// back with GetInt32.
        /// </summary>
        private readonly TableAdapterField _LayoutId = new TableAdapterField(FieldsName.LayoutId, FieldsDescription.LayoutId, System.Data.DbType.Int32);
        /// <summary>
        /// Text fields use the overload that takes a number where the others take a DbType. Most
        /// text fields pass 255, and their properties read them with GetString.
        /// </summary>
        private readonly TableAdapterField _Registro = new TableAdapterField(FieldsName.Registro, FieldsDescription.Registro, 255);
        private readonly TableAdapterField _NumeroNotaFiscalInicial = new TableAdapterField(FieldsName.NumeroNotaFiscalInicial, FieldsDescription.NumeroNotaFiscalInicial, System.Data.DbType.Int32);
        private readonly TableAdapterField _SerieNotaFiscal = new TableAdapterField(FieldsName.SerieNotaFiscal, FieldsDescription.SerieNotaFiscal, 255);
        private readonly TableAdapterField _DataEmissaoNotaFiscal = new TableAdapterField(FieldsName.DataEmissaoNotaFiscal, FieldsDescription.DataEmissaoNotaFiscal, System.Data.DbType.DateTime);
        private readonly TableAdapterField _TipoNotaFiscal = new TableAdapterField(FieldsName.TipoNotaFiscal, FieldsDescription.TipoNotaFiscal, System.Data.DbType.Int32);
        private readonly TableAdapterField _ValorNotaFiscal = new TableAdapterField(FieldsName.ValorNotaFiscal, FieldsDescription.ValorNotaFiscal, System.Data.DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ServiçoPrestado = new TableAdapterField(FieldsName.ServiçoPrestado, FieldsDescription.ServiçoPrestado, 255);
        private readonly TableAdapterField _Prestador = new TableAdapterField(FieldsName.Prestador, FieldsDescription.Prestador, System.Data.DbType.Int32);
        /// <summary>
        /// Passes 100 where every other text field passes 255.
        /// </summary>
        private readonly TableAdapterField _PrestadorEstabelcidoNoMunicipio = new TableAdapterField(FieldsName.PrestadorEstabelecidoNoMunicipio, FieldsDescription.PrestadorEstabelcidoNoMunicipio, 100);
        private readonly TableAdapterField _RazaoSocialPrestador = new TableAdapterField(FieldsName.RazaoSocialPrestador, FieldsDescription.RazaoSocialPrestador, 255);
        private readonly TableAdapterField _InscricaoMunicipalPrestador = new TableAdapterField(FieldsName.InscricaoMunicipalPrestador, FieldsDescription.InscricaoMunicipalPrestador, 255);
        private readonly TableAdapterField _InscriMunicipal = new TableAdapterField(FieldsName.InscriMunicipal, FieldsDescription.InscriMunicipal, 255);
        private readonly TableAdapterField _CnpjOuCpfPrestador = new TableAdapterField(FieldsName.CnpjOuCpfPrestador, FieldsDescription.CnpjOuCpfPrestador, 255);
        private readonly TableAdapterField _PrestadorIsentoInscricaoEstadual = new TableAdapterField(FieldsName.PrestadorIsentoInscricaoEstadual, FieldsDescription.PrestadorIsentoInscricaoEstadual, 255);
        private readonly TableAdapterField _InscricaoEstadualPrestador = new TableAdapterField(FieldsName.InscricaoEstadualPrestador, FieldsDescription.InscricaoEstadualPrestador, 255);
        private readonly TableAdapterField _CepLogradouroPrestador = new TableAdapterField(FieldsName.CepLogradouroPrestador, FieldsDescription.CepLogradouroPrestador, 255);
        private readonly TableAdapterField _TipoLogradouroPrestador = new TableAdapterField(FieldsName.TipoLogradouroPrestador, FieldsDescription.TipoLogradouroPrestador, 255);
        private readonly TableAdapterField _TituloLogradouroPrestador = new TableAdapterField(FieldsName.TituloLogradouroPrestador, FieldsDescription.TituloLogradouroPrestador, 255);
        private readonly TableAdapterField _LogradouroPrestador = new TableAdapterField(FieldsName.LogradouroPrestador, FieldsDescription.LogradouroPrestador, 255);
        private readonly TableAdapterField _ComplementoLogradouroPrestador = new TableAdapterField(FieldsName.ComplementoLogradouroPrestador, FieldsDescription.ComplementoLogradouroPrestador, 255);
        private readonly TableAdapterField _NumeroLogradouroPrestador = new TableAdapterField(FieldsName.NumeroLogradouroPrestador, FieldsDescription.NumeroLogradouroPrestador, 255);
        private readonly TableAdapterField _BairroLogradourodoPrestador = new TableAdapterField(FieldsName.BairroLogradourodoPrestador, FieldsDescription.BairroLogradourodoPrestador, 255);
        private readonly TableAdapterField _EstadoLogradouroPrestador = new TableAdapterField(FieldsName.EstadoLogradouroPrestador, FieldsDescription.EstadoLogradouroPrestador, 255);
        private readonly TableAdapterField _CidadeLogradouro = new TableAdapterField(FieldsName.CidadeLogradouro, FieldsDescription.CidadeLogradouro, 255);
        private readonly TableAdapterField _LocalPrestacaoServico = new TableAdapterField(FieldsName.LocalPrestacaoServico, FieldsDescription.LocalPrestacaoServico, 255);
        private readonly TableAdapterField _PrestadorOptante = new TableAdapterField(FieldsName.PrestadorOptante, FieldsDescription.PrestadorOptante, 255);
        private readonly TableAdapterField _AliquotaSimplesNacional = new TableAdapterField(FieldsName.AliquotaSimplesNacional, FieldsDescription.AliquotaSimplesNacional, System.Data.DbType.Int32);
        private readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        private readonly TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
        /// <summary>
        /// Last field; together with the 31 fields above it there are 32, one for each FieldsName
        /// member.
        /// </summary>
        private readonly TableAdapterField _CardCodeTomador = new TableAdapterField(FieldsName.CardCodeTomador, FieldsDescription.CardCodeTomador, 255);

        /// <summary>
        /// Hands the table name and false to TableAdapter; the fields are already created by their
        /// initializers at this point.
        /// </summary>
        public DesJundiaiTomadorResidentePaisComNota() : base(Definition.TableName, false) { }
        /// <summary>
        /// Takes another instance of the same class and copies its state through the inherited
        /// CopyBy. This constructor chains implicitly to TableAdapter's parameterless constructor,
        /// so it does not pass Definition.TableName itself. What ends up on the new object is
        /// whatever the base constructor and CopyBy establish.
        /// </summary>
        public DesJundiaiTomadorResidentePaisComNota(DesJundiaiTomadorResidentePaisComNota desJundiaiTomadorResidentePaisComNota)
        {
            // Runs after all field initializers, so the target TableAdapterField objects exist
            // before CopyBy fills them from the source.
            CopyBy(desJundiaiTomadorResidentePaisComNota);
        }

        /// <summary>
        /// Every property follows this shape: the setter assigns the typed value into the field's
        /// Value, and the getter converts it back with an accessor matching the field's DbType. For
        /// example, setting Id to 7 stores 7 in _Id.Value, and reading Id returns _Id.GetInt32(),
        /// which yields 7.
        /// </summary>
        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public int LayoutId { get { return _LayoutId.GetInt32(); } set { _LayoutId.Value = value; } }
        public string Registro { get { return _Registro.GetString(); } set { _Registro.Value = value; } }
        public int NumeroNotaFiscalInicial { get { return _NumeroNotaFiscalInicial.GetInt32(); } set { _NumeroNotaFiscalInicial.Value = value; } }
        public string SerieNotaFiscal { get { return _SerieNotaFiscal.GetString(); } set { _SerieNotaFiscal.Value = value; } }
        /// <summary>
        /// DateTime values go through GetDateTime. What it returns for a field that was never set
        /// is decided by TableAdapterField, not here.
        /// </summary>
        public DateTime DataEmissaoNotaFiscal { get { return _DataEmissaoNotaFiscal.GetDateTime(); } set { _DataEmissaoNotaFiscal.Value = value; } }
        public int TipoNotaFiscal { get { return _TipoNotaFiscal.GetInt32(); } set { _TipoNotaFiscal.Value = value; } }
        /// <summary>
        /// Decimal round trip through _ValorNotaFiscal. For example, assigning 150.75m stores
        /// 150.75m in Value, and GetDecimal returns it.
        /// </summary>
        public decimal ValorNotaFiscal { get { return _ValorNotaFiscal.GetDecimal(); } set { _ValorNotaFiscal.Value = value; } }
        /// <summary>
        /// The public name drops the cedilla used by the field and the FieldsName member, yet still
        /// maps to the "ServicoEmpresa" column.
        /// </summary>
        public string ServicoPrestado { get { return _ServiçoPrestado.GetString(); } set { _ServiçoPrestado.Value = value; } }
        public int Prestador { get { return _Prestador.GetInt32(); } set { _Prestador.Value = value; } }
        /// <summary>
        /// Uses the "Estabelcido" spelling of the column value and description, not the
        /// "Estabelecido" spelling of the FieldsName member.
        /// </summary>
        public string PrestadorEstabelcidoNoMunicipio { get { return _PrestadorEstabelcidoNoMunicipio.GetString(); } set { _PrestadorEstabelcidoNoMunicipio.Value = value; } }
        public string RazaoSocialPrestador { get { return _RazaoSocialPrestador.GetString(); } set { _RazaoSocialPrestador.Value = value; } }
        public string InscricaoMunicipalPrestador { get { return _InscricaoMunicipalPrestador.GetString(); } set { _InscricaoMunicipalPrestador.Value = value; } }
        /// <summary>
        /// Independent of InscricaoMunicipalPrestador on the line above; each wraps its own field
        /// and column.
        /// </summary>
        public string InscriMunicipal { get { return _InscriMunicipal.GetString(); } set { _InscriMunicipal.Value = value; } }
        public string CnpjOuCpfPrestador { get { return _CnpjOuCpfPrestador.GetString(); } set { _CnpjOuCpfPrestador.Value = value; } }
        public string PrestadorIsentoInscricaoEstadual { get { return _PrestadorIsentoInscricaoEstadual.GetString(); } set { _PrestadorIsentoInscricaoEstadual.Value = value; } }
        public string InscricaoEstadualPrestador { get { return _InscricaoEstadualPrestador.GetString(); } set { _InscricaoEstadualPrestador.Value = value; } }
        public string CepLogradouroPrestador { get { return _CepLogradouroPrestador.GetString(); } set { _CepLogradouroPrestador.Value = value; } }
        public string TipoLogradouroPrestador { get { return _TipoLogradouroPrestador.GetString(); } set { _TipoLogradouroPrestador.Value = value; } }
        public string TituloLogradouroPrestador { get { return _TituloLogradouroPrestador.GetString(); } set { _TituloLogradouroPrestador.Value = value; } }
        public string LogradouroPrestador { get { return _LogradouroPrestador.GetString(); } set { _LogradouroPrestador.Value = value; } }
        public string ComplementoLogradouroPrestador { get { return _ComplementoLogradouroPrestador.GetString(); } set { _ComplementoLogradouroPrestador.Value = value; } }
        public string NumeroLogradouroPrestador { get { return _NumeroLogradouroPrestador.GetString(); } set { _NumeroLogradouroPrestador.Value = value; } }
        public string BairroLogradourodoPrestador { get { return _BairroLogradourodoPrestador.GetString(); } set { _BairroLogradourodoPrestador.Value = value; } }
        public string EstadoLogradouroPrestador { get { return _EstadoLogradouroPrestador.GetString(); } set { _EstadoLogradouroPrestador.Value = value; } }
        public string CidadeLogradouro { get { return _CidadeLogradouro.GetString(); } set { _CidadeLogradouro.Value = value; } }
        public string LocalPrestacaoServico { get { return _LocalPrestacaoServico.GetString(); } set { _LocalPrestacaoServico.Value = value; } }
        public string PrestadorOptante { get { return _PrestadorOptante.GetString(); } set { _PrestadorOptante.Value = value; } }
        /// <summary>
        /// Int32 round trip, so a rate assigned here must already be a whole number; the getter
        /// returns exactly that int through GetInt32.
        /// </summary>
        public int AliquotaSimplesNacional { get { return _AliquotaSimplesNacional.GetInt32(); } set { _AliquotaSimplesNacional.Value = value; } }
        public int DocEntry { get { return _DocEntry.GetInt32(); } set { _DocEntry.Value = value; } }
        public int ObjType { get { return _ObjType.GetInt32(); } set { _ObjType.Value = value; } }
        /// <summary>
        /// Last property; each of the 32 fields has exactly one property, and no property has logic
        /// beyond the Value assignment and the typed read.
        /// </summary>
        public string CardCodeTomador { get { return _CardCodeTomador.GetString(); } set { _CardCodeTomador.Value = value; } }
    }
}
